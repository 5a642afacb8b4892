/*
 * Throws a dart at a board from a quick single-finger flick. Update tracks one touch and starts a
 * flick only when the touch-down ray hits layerMask. On a release within 0.5 s it turns the swipe
 * into deltaLancio. Lancio maps that delta to a target point, resets the dart and tweens it there
 * along curvaY. AttivaOmbra then shows the shadow and plays applause for a hit inside the central
 * box.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Classe del gioco "Freccette"
/// </summary>
public class Freccette : MonoBehaviour
{
    public float velocita;
    public GameObject freccetta;
    public Transform target;

    public AnimationCurve curvaY;
    public GameObject ombra;

    public Transform centro;
    public Transform sinistra;
    public Transform destra;
    public Transform sopra;
    public Transform sotto;

    private Vector3 posizioneIniziale;
    private Quaternion rotazioneIniziale;

    Vector3 posToccoIniziale;
    Vector3 posToccoFinale;

    Vector2 deltaLancio;

    int numTocchi = 0;
    bool inputGiu = false;
    bool inputSu = false;
    bool inputOn = false;

    Vector3 inputPosition;
    public Camera teleCamera;

    public LayerMask layerMask;

    float timerTocco;

    bool toccato;

    bool isLaunching = false;

    public AudioClip applausi;
    public AudioClip lancio;
    public AudioClip conficcato;

    public TrailRenderer scia;

    // Start is called before the first frame update
    void Start()
    {
        posizioneIniziale = freccetta.transform.position;
        rotazioneIniziale = freccetta.transform.rotation;

    }

    // Update is called once per frame
    void Update()
    {
        // Update Input

        if (Input.touchCount == 1)
        {

            Touch schermo = Input.GetTouch(0);

            // Began and Ended each hold for a single frame, so a press and a release are each seen
            // once.
            inputGiu = (schermo.phase == TouchPhase.Began);
            inputOn = true;
            inputSu = (schermo.phase == TouchPhase.Ended);
            inputPosition = new Vector3(schermo.position.x, schermo.position.y, teleCamera.transform.position.z);
            
        }
        else
        {
            inputOn = false;
        }



        if (inputGiu)
        {
            Ray raggio = teleCamera.ScreenPointToRay(inputPosition);
            RaycastHit hit;

            // Only touches whose ray hits layerMask within 100 units start a flick.
            if(Physics.Raycast(raggio,out hit, 100, layerMask))
            {
                // Fa un ray per vedere se hai toccato l'area di lancio, se lo hai toccato allora fa il resto del codice

                posToccoIniziale = teleCamera.ScreenToWorldPoint(inputPosition);
                posToccoIniziale.z = 0;
                timerTocco = 0;
                this.toccato = true;

            }

            
        }



        if (inputOn && toccato)
        {
            timerTocco += Time.deltaTime;
        }

        if (inputSu)
        {

            // A release counts only if no throw is in flight and the finger was down for under
            // half a second.
            if (!isLaunching && timerTocco < 0.5f && toccato)
            {

                posToccoFinale = teleCamera.ScreenToWorldPoint(inputPosition);
                posToccoFinale.z = 0;

                deltaLancio = (posToccoFinale - posToccoIniziale);
                // After negation deltaLancio is start minus end, and the Vector3-to-Vector2
                // conversion drops z. The throw needs at least one world unit along y.
                deltaLancio *= -1;
                if (deltaLancio.y >= 1)
                {
                    StartCoroutine(Lancio());
                }
            }
            toccato = false;
        }


    }


  

    IEnumerator Lancio()
    {

        scia.emitting = false;
        Singleton<GestoreSuoni>.Instance.Play(lancio, 1f, 0.05f, 1f, 0, false);

        isLaunching = true;

        // Calcolo posiziona obiettivo

        deltaLancio.y = Mathf.Clamp(deltaLancio.y, 1, 6);
        deltaLancio.x = Mathf.Clamp(deltaLancio.x, -3, 3);
        // y now lies in 0 to 5 and x in -3 to 3.
        deltaLancio.y -= 1;


        float devLat = (destra.position.x - sinistra.position.x) / 6;
        
        // x is measured from world 0 in sixths of the board width, and y runs from sotto to sopra.
        // E.g. a delta of (1.5, 3.5) becomes (1.5, 2.5), landing a quarter width right and halfway
        // up.
        Vector2 posizioneArrivo = new Vector2(deltaLancio.x * devLat, Mathf.Lerp(sotto.position.y, sopra.position.y, deltaLancio.y / 5));


        target.position = new Vector3(posizioneArrivo.x, posizioneArrivo.y, target.position.z);


        // Higher targets shrink scala and lengthen the flight. y = 2.17 gives 1, and y = 3.875
        // gives 0.5, the clamp floor, which doubles the duration.
        float scala = 1 - (target.position.y - 2.17f) / 3.41f;
        scala = Mathf.Clamp(scala, 0.5f, 1);
        
        ombra.SetActive(false);
        freccetta.transform.position = posizioneIniziale;
        freccetta.transform.rotation = rotazioneIniziale;

        // Two frames pass with the trail off so the jump back to the start is not drawn.
        yield return null;
        yield return null;
        scia.emitting = true;
        

        // Lancio projectile
        freccetta.transform.rotation = Quaternion.FromToRotation(Vector3.forward, target.position - freccetta.transform.position);

        LeanTween.rotateX(freccetta, 0, velocita / scala);
        LeanTween.moveZ(freccetta, target.position.z, velocita / scala);
        LeanTween.moveX(freccetta, target.position.x, velocita/ scala);
        // curvaY eases only the y move, which gives the arc; arrival calls AttivaOmbra.
        LeanTween.moveY(freccetta, target.position.y, velocita/ scala).setEase(curvaY).setOnComplete(AttivaOmbra);

        // isLaunching clears 0.1 s after the flight ends, blocking new throws until then.
        yield return new WaitForSeconds(velocita / scala + 0.1f);
        isLaunching = false;

    }


    void AttivaOmbra ()
    {
        Singleton<GestoreSuoni>.Instance.Play(conficcato, 1f, 0.05f, 1f, 0, false);
        ombra.SetActive(true);

        // Applause needs x within ±0.18 and y between 1.96 and 2.31.
        if(target.position.x >=-0.18f && target.position.x <= 0.18f && target.position.y <= 2.31f)
        {
            if(target.position.y >= 1.96f)
            {
                Singleton<GestoreSuoni>.Instance.Play(applausi, 1f, 0f, 1f, 1, false);
            }
        }
    }
}
