/*
 * Turns up to two touches into lasting trails. A touch whose ray misses the layerMaskRastrello
 * layers spawns prefabScia, parented to a per-finger ditaObj Transform that follows the finger
 * until it lifts. The trail is then reparented to this object and left in place. Any rastrello
 * motion or finger drag pushes the shared offset incremento further along negative z, and
 * rastrello, struttura and the followers are placed relative to it. Cancella, reached through the
 * layerMaskBottoneCancellaOnda layers or the B key, animates onda and sassi with LeanTween and
 * clears every trail tagged ScieSabbiose. isAnimating prevents overlapping runs.
 */
using UnityEngine;
using System.Collections;
public class ZenGarden : MonoBehaviour {

    public Transform rastrello;
    public Transform struttura;
    public Transform ondaTrans;
    public SpriteRenderer onda;
    public SpriteRenderer[] sassi;
    public Transform ondaAlto;
    public Transform ondaBasso;
    public Transform[] ditaObj;
    public LayerMask layerMaskRastrello;
    public LayerMask layerMaskBottoneCancellaOnda;
    public AnimationCurve ondaEntra;
    public AnimationCurve ondaEsci;
    public float tempoOndaEntra;
    public float tempoOndaEsci;
    public float tempoSu;

    public GameObject prefabScia;
    GameObject nuovaScia;
    GameObject nuovaScia1;

    bool isAnimating;

    bool tocco1isDown;
    bool tocco2isDown;

    /// <summary>
    /// Accumulated z offset that only ever decreases, so later trails, rastrello and struttura sit
    /// at ever more negative z.
    /// </summary>
    Vector3 incremento;

    /// <summary>
    /// Last rastrello position written by this script; a difference in Update means something else
    /// moved it.
    /// </summary>
    Vector3 posizioneOld;

    Camera teleCamera;

    bool audioIsPlaying;

    Vector3 rastrelloStartPosition;
    Vector3 strutturaStartPosition;

    public AudioClip suonoSabbia;
    public AudioClip suonoOnda;

    // Use this for initialization
    void Start()
    {
        posizioneOld = rastrello.position;
        rastrelloStartPosition = rastrello.position;
        strutturaStartPosition = struttura.position;

        teleCamera = Camera.main;
        
    }

    // Update is called once per frame
    void Update () {

        // Catches rastrello moves made outside the touch handling below, since that handling
        // updates posizioneOld itself.
        if (rastrello.position != posizioneOld)
        {
            AumentaIncremento();
            rastrello.position = new Vector3(rastrello.position.x, rastrello.position.y, rastrelloStartPosition.z + incremento.z);
            struttura.position = new Vector3(struttura.position.x, struttura.position.y, strutturaStartPosition.z + incremento.z);
            posizioneOld = rastrello.position;
        }

        if (Input.touchCount > 0)
        {
            Touch touch1 = Input.GetTouch(0);
            if (touch1.phase == TouchPhase.Began)
            {
                Vector3 touchPos = teleCamera.ScreenToWorldPoint(touch1.position);
                Vector2 touchPos2d = new Vector2(touchPos.x, touchPos.y);
                // A hit on the rastrello mask blocks drawing, and only then is the erase-button
                // mask tested, so the button is reachable only if it also answers to the rastrello
                // mask.
                RaycastHit2D hit2d = Physics2D.Raycast(touchPos2d, teleCamera.transform.forward, 100, layerMaskRastrello);
                if (hit2d == false)
                {
                    tocco1isDown = true;
                    ditaObj[0].position = teleCamera.ScreenToWorldPoint(new Vector3(touch1.position.x, touch1.position.y, 0));
                    // The screen-to-world z is discarded and replaced by the current offset, so
                    // the new trail starts at the present depth.
                    ditaObj[0].position = new Vector3(ditaObj[0].position.x, ditaObj[0].position.y, incremento.z);
                    nuovaScia = Instantiate(prefabScia, ditaObj[0].position, Quaternion.identity);

                    // Parenting to the follower makes the trail record the finger's path as
                    // ditaObj[0] moves.
                    nuovaScia.transform.SetParent(ditaObj[0]);
                }
                else
                {
                    hit2d = Physics2D.Raycast(touchPos2d, teleCamera.transform.forward, 100, layerMaskBottoneCancellaOnda);
                    if (hit2d)
                    {
                        Cancella();
                    }
                }               
            }

            if (touch1.phase == TouchPhase.Moved && tocco1isDown == true)
            {
                // Each drag frame deepens the offset; with both fingers moving, it advances twice
                // in one frame.
                AumentaIncremento();
                rastrello.position = new Vector3(rastrello.position.x, rastrello.position.y, rastrelloStartPosition.z + incremento.z);
                struttura.position = new Vector3(struttura.position.x, struttura.position.y, strutturaStartPosition.z + incremento.z);
                posizioneOld = rastrello.position;
                ditaObj[0].position = teleCamera.ScreenToWorldPoint(new Vector3(touch1.position.x, touch1.position.y, 0));
                ditaObj[0].position = new Vector3(ditaObj[0].position.x, ditaObj[0].position.y, incremento.z);
            }

            if ((touch1.phase == TouchPhase.Ended || touch1.phase == TouchPhase.Canceled) && tocco1isDown == true)
            {
                // Detaching leaves the finished trail where it is; the next touch instantiates a
                // fresh one.
                nuovaScia.transform.SetParent(transform);
                tocco1isDown = false;
            }
            // After the first finger has lifted, the second one is the only touch, at index 0.
            else if ((touch1.phase == TouchPhase.Ended || touch1.phase == TouchPhase.Canceled) && tocco2isDown == true && Input.touchCount == 1)
            {
                nuovaScia1.transform.SetParent(transform);
                tocco2isDown = false;
            }
        }

        if (Input.touchCount > 1)
        {
            // Index 1 refers to the second finger only while the first is still down.
            Touch touch2 = Input.GetTouch(1);
            if (touch2.phase == TouchPhase.Began)
            {

                Vector3 touchPos = teleCamera.ScreenToWorldPoint(touch2.position);
                Vector2 touchPos2d = new Vector2(touchPos.x, touchPos.y);
                RaycastHit2D hit2d = Physics2D.Raycast(touchPos2d, teleCamera.transform.forward, 100, layerMaskRastrello);
                if (hit2d == false)
                {
                    tocco2isDown = true;
                    ditaObj[1].position = teleCamera.ScreenToWorldPoint(new Vector3(touch2.position.x, touch2.position.y, 0));
                    ditaObj[1].position = new Vector3(ditaObj[1].position.x, ditaObj[1].position.y, incremento.z);

                    nuovaScia1 = Instantiate(prefabScia, ditaObj[1].position, Quaternion.identity);

                    nuovaScia1.transform.SetParent(ditaObj[1]);
                }
            }

            if (touch2.phase == TouchPhase.Moved && tocco2isDown == true)
            {
                AumentaIncremento();
                rastrello.position = new Vector3(rastrello.position.x, rastrello.position.y, rastrelloStartPosition.z + incremento.z);
                struttura.position = new Vector3(struttura.position.x, struttura.position.y, strutturaStartPosition.z + incremento.z);
                posizioneOld = rastrello.position;
                ditaObj[1].position = teleCamera.ScreenToWorldPoint(new Vector3(touch2.position.x, touch2.position.y, 0));
                ditaObj[1].position = new Vector3(ditaObj[1].position.x, ditaObj[1].position.y, incremento.z);
            }

            if ((touch2.phase == TouchPhase.Ended || touch2.phase == TouchPhase.Canceled) && tocco2isDown == true)
            {
                nuovaScia1.transform.SetParent(transform);
                tocco2isDown = false;
            }
        }

        if (Input.GetKeyDown(KeyCode.B))
        {
            Cancella();
        }
    }

    void AumentaIncremento()
    {
        // Moves -0.2 units along z per second of movement; at 60 fps that is about -0.0033 per
        // call.
        incremento += Vector3.forward * -0.2f * Time.deltaTime;
        // The coroutine's flag limits suonoSabbia to one start every two seconds, however often
        // this runs.
        if(!audioIsPlaying) { StartCoroutine(SuonoSabbia()); }

    }

    IEnumerator SuonoSabbia()
    {
        audioIsPlaying = true;
        Singleton<GestoreSuoni>.Instance.Play(suonoSabbia, 1f, 0.2f);
        yield return new WaitForSeconds(2);

        audioIsPlaying = false;
    }
    public void Cancella()
    {
        if(!isAnimating)
        {
            Singleton<GestoreSuoni>.Instance.Play(suonoOnda, 1, 0.1f);
            // Restores onda's full opacity before animating, since the previous run faded it to
            // zero.
            onda.color = new Color(onda.color.r, onda.color.g, onda.color.b, 1);
            StartCoroutine(CancellaCoroutine());
        }
        
    }

    IEnumerator CancellaCoroutine()
    {
        // Timeline with tempoOndaEntra 1 and tempoSu 0.5: sassi start fading in at 0.75 s and
        // trails clear at 1.5 s. Onda then exits, and the flag resets after tempoOndaEsci more.
        isAnimating = true;
        LeanTween.moveLocalY(ondaTrans.gameObject, ondaAlto.position.y, tempoOndaEntra).setEase(ondaEntra);
        yield return new WaitForSeconds(tempoOndaEntra/2 + tempoSu/2);

        LeanTween.alpha(sassi[0].gameObject, 1, tempoOndaEntra/2);
        LeanTween.alpha(sassi[1].gameObject, 1, tempoOndaEntra/2);

        yield return new WaitForSeconds(tempoOndaEntra/2 + tempoSu/2);
        // Clears the points of every trail with this tag, including any still attached to a
        // finger, without destroying the objects.
        GameObject[] scieSabbia = GameObject.FindGameObjectsWithTag("ScieSabbiose");
        for (int i = 0; i < scieSabbia.Length; i++)
        {
            scieSabbia[i].GetComponent<TrailRenderer>().Clear();
        }
        LeanTween.moveLocalY(ondaTrans.gameObject, ondaBasso.position.y, tempoOndaEsci).setEase(ondaEsci);
        LeanTween.alpha(onda.gameObject, 0, tempoOndaEsci);
        // Sassi fade out in half the exit time, finishing before onda does.
        LeanTween.alpha(sassi[0].gameObject, 0, tempoOndaEsci / 2);
        LeanTween.alpha(sassi[1].gameObject, 0, tempoOndaEsci / 2);

        yield return new WaitForSeconds(tempoOndaEsci);
        isAnimating = false;
    }
}
