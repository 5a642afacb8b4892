/*
 * Sets up a maze. The ball goes back to its start with zero velocity, every top and bottom piece
 * is deactivated, and then one random piece from each array is activated. This runs at start and
 * from the context menu.
 */
using UnityEngine;

public class Labirinto : MonoBehaviour
{
    public GameObject[] pezziSopra;
    public GameObject[] pezziSotto;
    public GameObject pallina;
    public Transform partenzaPallina;

    void Start()
    {
        GeneraPuzzle();
    }

    [ContextMenu("s")]
    public void GeneraPuzzle()
    {
        pallina.transform.position = partenzaPallina.position;
        pallina.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        TogliPezzi();
        // Nothing excludes the previous choice, so the same layout can come up twice in a row.
        int indiceSopra = Random.Range(0, pezziSopra.Length);
        int indiceSotto = Random.Range(0, pezziSotto.Length);
        pezziSopra[indiceSopra].SetActive(true);
        pezziSotto[indiceSotto].SetActive(true);
    }
    private void TogliPezzi()
    {
        for (int i = 0; i < pezziSopra.Length; i++)
        {
            if (pezziSopra[i].activeSelf) pezziSopra[i].SetActive(false);
        }
        for (int i = 0; i < pezziSotto.Length; i++)
        {
            if (pezziSotto[i].activeSelf) pezziSotto[i].SetActive(false);
        }
    }
}
