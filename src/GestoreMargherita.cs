/*
 * Manages a flower whose petals are pulled off. At start it colours all petals with one random
 * entry from colori and records each petal's position and rotation. Every frame it checks the
 * visibili flags; once all are false it restores the petals, recolours them and scales their
 * container up from zero. This class only ever sets the flags to true. Strappa counts a pull and
 * plays a sound.
 */
using UnityEngine;

public class GestoreMargherita : MonoBehaviour
{
    public AudioClip suono;
    public Color[] colori;
    public GameObject[] petali;

    public GameObject containerPetali;

    public int strappati;

    private Vector3[] posizioniIniziali;
    private Quaternion[] rotazioniIniziali;

    public bool[] visibili;
    private bool tuttiNascosti;
    // Start is called before the first frame update
    void Start()
    {
        Colora();
        visibili = new bool[petali.Length];
        for (int i = 0; i < visibili.Length; i++) visibili[i] = true;
        posizioniIniziali = new Vector3[petali.Length];
        rotazioniIniziali = new Quaternion[petali.Length];
        for (int i = 0; i < petali.Length; i++)
        {
            posizioniIniziali[i] = petali[i].transform.position;
            rotazioniIniziali[i] = petali[i].transform.rotation;
        }
    }

    public void ResetPetali()
    {
        Colora();
        for (int i = 0; i < visibili.Length; i++) visibili[i] = true;
        tuttiNascosti = false;
        strappati = 0;
        for (int i = 0; i < petali.Length; i++)
        {
            // Each petal goes back under this object to restore its pose, then moves to the
            // container with its world pose kept. The container's zero scale below therefore
            // shrinks every petal before the tween grows them back over 0.5 s.
            petali[i].transform.SetParent(transform, true);
            petali[i].transform.position = posizioniIniziali[i];
            petali[i].transform.rotation = rotazioniIniziali[i];
            petali[i].GetComponent<Rigidbody2D>().gravityScale = 0f;
            petali[i].GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            // A random sorting order of 1 or 2 per petal varies which petals draw on top.
            if (Random.value < 0.5f)
            {
                petali[i].GetComponent<SpriteRenderer>().sortingOrder = 2;

            }
            else
            {
                petali[i].GetComponent<SpriteRenderer>().sortingOrder = 1;
            }
            petali[i].transform.SetParent(containerPetali.transform, true);
        }
        containerPetali.transform.localScale = Vector3.zero;
        LeanTween.scale(containerPetali, Vector3.one, 0.5f);
    }

    public void Strappa()
    {
        strappati++;
        Singleton<GestoreSuoni>.Instance.Play(suono, 1f, 0.1f, 1f);
    }
    private void Colora()
    {
        Color c = colori[Random.Range(0, colori.Length)];
        for (int i = 0; i < petali.Length; i++)
        {
            petali[i].GetComponent<SpriteRenderer>().color = c;
        }
    }
    // Update is called once per frame
    void Update()
    {
        tuttiNascosti = true;
        for (int i = 0; i < visibili.Length; i++)
        {
            if (visibili[i]) tuttiNascosti = false;
        }

        if (tuttiNascosti)
        {
            ResetPetali();
            Debug.Log("SS");
        }
    }
}
