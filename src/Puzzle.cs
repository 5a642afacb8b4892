/*
 * Runs a sliding picture puzzle whose pieces are dragged back into their own slots. Inizializza
 * applies one of four sprite sets and a matching rotation to the grid and the pieces.
 * RiordinaCoroutine then shows the pieces in their slots, and MescolaCoroutine shuffles them
 * before input opens. PezzoSelezionato, OnDrag and OnRelease share isPezzoPreso and
 * pezzoSelezionato, and a release near a piece's own slot marks it placed. Once every piece is
 * placed, PuzzleFinitoCoroutine plays the win sound and calls Flash, and Ripeti moves on to the
 * next puzzle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Puzzle : MonoBehaviour
{
    public int numPuzzle = 0;
    public int pezzoSelezionato;
    public float sogliaIncastro;
    public AnimationCurve curvaIncastro;

    [Header("References")]
    public Transform[] pezzi;
    public Transform[] incavi;
    public bool[] pezziMessi;
    public GameObject triggerOverlay;
    public Vector3[] posizioniCasuali;

    public AudioClip suonoPezzoMesso, suonoVittoria, suonoOtturatore;


    private void Start()
    {
        // The integer Range excludes its upper bound, so the value is 0 to 3, matching the four
        // cases below.
        numPuzzle = UnityEngine.Random.Range(0, 4);
        Inizializza();
    }

    private void Inizializza()
    {
        // This activates triggerOverlay, which stays on until MescolaCoroutine calls
        // SetInput(true) after the shuffle.
        SetInput(false);
        // Allocation happens only on the first call, and the sizes come from pezzi.Length, so the
        // pieces array must keep its length across rounds.
        if (primaVolta)
        {
            pezziMessi = new bool[pezzi.Length];
            pezziCollider = new MeshCollider[pezzi.Length];
            posizioniCasuali = new Vector3[pezzi.Length];
        }
        
        // For numPuzzle 0 to 3 this array is replaced by the chosen sprite set. Each set is
        // indexed by piece below, so it needs at least pezzi.Length entries.
        Sprite[] sprites = new Sprite[pezzi.Length];
        switch (numPuzzle)
        {
           
            case 0:
                sprites = spritePuzzle_1;
                griglia.localEulerAngles = new Vector3(0, 0, 0);
                break;
            case 1:
                sprites = spritePuzzle_2;
                griglia.localEulerAngles = new Vector3(0, 0, 270);
                break;
            case 2:
                sprites = spritePuzzle_3;
                griglia.localEulerAngles = new Vector3(0, 0, 90);
                break;
            case 3:
                sprites = spritePuzzle_4;
                griglia.localEulerAngles = new Vector3(0, 0, 180);
                break;
        }

        for (int i = 0; i < pezziCollider.Length; i++)
        {
            if (primaVolta)
            {
                pezziCollider[i] = pezzi[i].gameObject.GetComponent<MeshCollider>();
                // These positions are captured before RiordinaCoroutine moves anything. They
                // become the pool of start positions that MescolaCoroutine hands out.
                posizioniCasuali[i] = pezzi[i].position;
            }
            pezzi[i].gameObject.GetComponent<SpriteRenderer>().sprite = sprites[i];

            // Pieces get the same z rotation as the grid. For example, numPuzzle 1 turns both the
            // grid and every piece to 270 degrees.
            if (numPuzzle == 0)
            {
                pezzi[i].localEulerAngles = new Vector3(0, 0, 0);
            }
            if (numPuzzle == 1)
            {
                pezzi[i].localEulerAngles = new Vector3(0, 0, 270);
            }
            if (numPuzzle == 2)
            {
                pezzi[i].localEulerAngles = new Vector3(0, 0, 90);
            }
            if (numPuzzle == 3)
            {
                pezzi[i].localEulerAngles = new Vector3(0, 0, 180);
            }
        }

        // Later calls from Ripeti skip the allocation and the position capture, so the shuffle
        // keeps drawing from the scene's original positions.
        primaVolta = false;

        StartCoroutine(RiordinaCoroutine());


    }



    /// <summary>
    /// Each piece sits on its own slot for one second before the shuffle starts.
    /// </summary>
    IEnumerator RiordinaCoroutine()
    {
        for (int i = 0; i < pezzi.Length; i++)
        {
            pezzi[i].position = incavi[i].position;

        }
        yield return new WaitForSeconds(1);

        StartCoroutine(MescolaCoroutine());
    }

    IEnumerator MescolaCoroutine()
    {
        yield return new WaitForSeconds(1);
        // denyList marks positions already taken, so the pieces receive a permutation. With 4
        // pieces, the last draw retries until it hits the one free index.
        bool[] denyList = new bool[pezzi.Length];
        for (int i = 0; i < pezzi.Length; i++)
        {
            int casuale = UnityEngine.Random.Range(0, pezzi.Length);
            while (denyList[casuale])
            {
                casuale = UnityEngine.Random.Range(0, pezzi.Length);
            }
            LeanTween.move(pezzi[i].gameObject, posizioniCasuali[casuale], 0.3f);
            denyList[casuale] = true;

        }
        // This waits for the 0.3 second move tweens to finish before input and colliders are
        // enabled.
        yield return new WaitForSeconds(0.3f);
        SetInput(true);
        AttivaCollider();

    }


    public void PezzoSelezionato(int pezzo)
    {
        // Pieces that are already placed cannot be picked up again.
        if (pezziMessi[pezzo]) { return; }
        pezzoSelezionato = pezzo;
        Transform pezzoTrans = pezzi[pezzoSelezionato];

        // A running tween is cancelled so it does not fight the drag.
        if (LeanTween.isTweening(pezzoTrans.gameObject))
        {
            LeanTween.cancel(pezzoTrans.gameObject);
        }

        // Every collider goes off while a piece is held, so no other piece can be selected in the
        // middle of a drag.
        DisattivaCollider();
        isPezzoPreso = true;
        // Each grab gets a higher sorting order, so the held piece draws above all the others. The
        // counter returns to 0 after the puzzle is solved.
        currentSortingOrder++;
        pezzoTrans.GetComponent<SpriteRenderer>().sortingOrder = currentSortingOrder;
        LeanTween.scale(pezzoTrans.gameObject, Vector3.one * 1.1f, 0.1f);

    }

    public void OnBeginDrag(Tocco tocco)
    {

    }



    bool isPezzoPreso;
    public void OnDrag(Tocco tocco)
    {
        if (isPezzoPreso)
        {
            // The lerp factor is deltaTime times 20. At 60 fps the piece covers about a third of
            // the remaining gap each frame.
            pezzi[pezzoSelezionato].position = Vector3.Lerp(pezzi[pezzoSelezionato].position, GarvedexFramework.AzzeraAsse(tocco.posizioneWorld, Asse.z), Time.deltaTime * 20);
        }

    }

    public void OnRelease(Tocco tocco)
    {
        // Only the piece's own slot, the one with the same index, counts for snapping.
        if (!isPezzoPreso) { return; }
        //Controllo posizione


        if (Vector3.Distance(GarvedexFramework.AzzeraAsse(pezzi[pezzoSelezionato].position, Asse.z), GarvedexFramework.AzzeraAsse(incavi[pezzoSelezionato].position, Asse.z)) < sogliaIncastro)
        {
            //Incastrato!
            LeanTween.move(pezzi[pezzoSelezionato].gameObject, incavi[pezzoSelezionato].position, 0.1f).setEase(curvaIncastro);
            // A placed piece keeps its collider off, because AttivaCollider skips entries marked
            // true.
            pezziMessi[pezzoSelezionato] = true;
            pezzi[pezzoSelezionato].gameObject.GetComponent<SpriteRenderer>().sortingOrder = 0;
            Singleton<GestoreSuoni>.Instance.Play(suonoPezzoMesso, 1, 0, 0.5f);
        }

        // The piece scales back from 1.1 whether or not it snapped.
        LeanTween.scale(pezzi[pezzoSelezionato].gameObject, Vector3.one, 0.1f);
        isPezzoPreso = false;

        AttivaCollider();

        CheckPezzi();
    }
    MeshCollider[] pezziCollider;

    void CheckPezzi()
    {
        int contatore = 0;
        for (int i = 0; i < pezziMessi.Length; i++)
        {
            if (pezziMessi[i])
            {
                contatore++;
            }
        }

        // All entries must be true. With an empty array the count is 0, which equals the length.
        if (contatore == pezziMessi.Length)
        {

            PuzzleFinito();

        }
    }

    void PuzzleFinito()
    {
       StartCoroutine(PuzzleFinitoCoroutine());
    }

    IEnumerator PuzzleFinitoCoroutine()
    {
        // The 0.6 second wait lets the 0.1 second snap tween end first.
        yield return new WaitForSeconds(0.6f);
        Debug.Log("Bravo!");
        Singleton<GestoreSuoni>.Instance.Play(suonoVittoria, 1, 0, 1f);
        yield return new WaitForSeconds(1);
        // The order is reset before Flash, so the flash gets sortingOrder 1, above the placed
        // pieces at order 0.
        currentSortingOrder = 0;
        Flash();
        Ripeti();
    }
    int currentSortingOrder;

    /// <summary>
    /// This also turns off colliders of pieces that are already placed.
    /// </summary>
    void DisattivaCollider()
    {
        for (int i = 0; i < pezziCollider.Length; i++)
        {

            pezziCollider[i].enabled = false;
        }
    }
    void AttivaCollider()
    {
        for (int i = 0; i < pezziCollider.Length; i++)
        {
            if (!pezziMessi[i])
                pezziCollider[i].enabled = true;
        }
    }

    /// <summary>
    /// The context menu entry labelled Ripeti runs Flash.
    /// </summary>
    [ContextMenu("Ripeti")]
    public void Flash()
    {


        // Placed flags are cleared here rather than in Inizializza, so the next round starts with
        // no piece placed.
        for (int i = 0; i < pezziMessi.Length; i++)
        {
            pezziMessi[i] = false;
        }
        flash.sortingOrder = currentSortingOrder + 1;
        Singleton<GestoreSuoni>.Instance.Play(suonoOtturatore, 1, 0, 0.4f);
        flash.color = Color.white;
        // The flash begins fully white and fades to transparent over one second.
        LeanTween.alpha(flash.gameObject, 0, 1);
    }

    void SetInput(bool val)
    {
        triggerOverlay.SetActive(!val);
    }

    public Sprite[] spritePuzzle_1;
    public Sprite[] spritePuzzle_2;
    public Sprite[] spritePuzzle_3;
    public Sprite[] spritePuzzle_4;
    public Transform griglia;
    public SpriteRenderer flash;
    public Transform posizionePreso;
    public Transform posizioneAppoggiato;
    public bool primaVolta = true;

    /// <summary>
    /// numPuzzle cycles 0, 1, 2, 3, then back to 0.
    /// </summary>
    public void Ripeti()
    {
        numPuzzle++;
        if (numPuzzle > 3)
        {
            numPuzzle = 0;
        }
        Inizializza();
    }
}
