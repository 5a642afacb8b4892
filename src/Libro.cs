/*
 * Builds a book with a random even page count and keeps the page-number text and the two side
 * stacks in step with the current page. CreaLibro fills bookPages with cover, blank and printed
 * sprites. AA vibrates, plays a turn sound and updates the text and stacks; it runs once at start.
 */
using UnityEngine;
using UnityEngine.UI;
public class Libro : MonoBehaviour
{
    public Book book;
    public Text testo;
    public AudioClip[] suoni;
    public RectTransform posSotto;
    public RectTransform posSopra;

    public RectTransform sottoSX, sottoDX;

    public Sprite copertina, pagSXvuota, pagDXvuota;
    public Sprite pagSX, pagDX;
    public Sprite copertinaBack;
    private void Start()
    {
        Input.multiTouchEnabled = false;
        CreaLibro();
        AA();
    }
    public void CreaLibro()
    {
        int pagine = Random.Range(100, 200);
        // The integer Range excludes its maximum, so counts run 100 to 199, and this step makes
        // them even, 100 to 200.
        if (pagine % 2 != 0) pagine++;
        book.bookPages = new Sprite[pagine];

        book.bookPages[0] = copertina;
        book.bookPages[1] = pagSXvuota;
        book.bookPages[2] = pagDX;

        book.bookPages[pagine - 1] = copertinaBack;
        book.bookPages[pagine - 2] = pagDXvuota;

        // Starts at index 3 because indices 0 to 2 and the last two are fixed. Even indices get
        // right-hand sprites and odd ones left-hand, each printed with an 80% chance.
        for (int i = 3; i < pagine - 2; i++)
        {
            if (i % 2 == 0)
            {
                if (Random.value < 0.8)
                {
                    book.bookPages[i] = pagDX;
                }
                else
                {
                    book.bookPages[i] = pagDXvuota;
                }
            }
            else
            {
                if (Random.value < 0.8)
                {
                    book.bookPages[i] = pagSX;
                }
                else
                {
                    book.bookPages[i] = pagSXvuota;
                }

            }
        }
    }
    public void AA()
    {
        Singleton<Controller>.Instance.Vibra(6);
        // Two pages show per spread, so currentPage 4 displays as 3.
        testo.text = (book.currentPage / 2 + 1) + "";
        if (book.currentPage != 0) Singleton<GestoreSuoni>.Instance.Play(suoni[Random.Range(0, suoni.Length)], 1f, 0.1f);

        if (book.currentPage == 0 || book.currentPage == 2)
        {
            sottoSX.gameObject.SetActive(false);
        }
        else if (!sottoSX.gameObject.activeSelf)
        {
            sottoSX.gameObject.SetActive(true);
        }

        if (book.currentPage == book.bookPages.Length || book.currentPage == book.bookPages.Length - 2)
        {
            sottoDX.gameObject.SetActive(false);
        }
        else if (!sottoDX.gameObject.activeSelf)
        {
            sottoDX.gameObject.SetActive(true);
        }

        // The stacks slide in opposite directions by the fraction read; page 50 of 100 puts both
        // halfway between posSopra and posSotto.
        sottoSX.anchoredPosition = new Vector2(sottoSX.anchoredPosition.x, Mathf.Lerp(posSopra.anchoredPosition.y, posSotto.anchoredPosition.y, (float)book.currentPage / book.bookPages.Length));
        sottoDX.anchoredPosition = new Vector2(sottoDX.anchoredPosition.x, Mathf.Lerp(posSotto.anchoredPosition.y, posSopra.anchoredPosition.y, (float)book.currentPage / book.bookPages.Length));
    }

}
