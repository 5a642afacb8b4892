using UnityEngine;

/// <summary>
/// Rotates the spinner by dragging one finger around its centre, then lets it coast with inertia
/// that decays linearly and drives the audio volume.
/// </summary>
public class Spinner : MonoBehaviour
{
    private int numTocchi = 0;
    private bool inputGiu = false;
    private bool inputSu = false;
    private bool inputOn = false;
    private Vector3 inputPosition;
    private Camera teleCamera;
    public LayerMask layerMask;
    private Vector3 posToccoStart;
    private Vector3 posizioneDragger;
    private float angoloIniziale; //angolo relativo dove è stata toccata la wheel
    private float angoloCorrente; //angolo relativo al centro della wheel
    private float angoloLastFrame;
    private float deltaAngolo;
    private float timerToccato = 0;
    public float sogliaToccato;
    public float clampInerzia;
    public float modificatoreInerzia;
    public float coefficenteFrenata;
    [HideInInspector]
    public float angoloInerzia;
    public Transform spinner;
    private bool premuto = false;
    private bool toccato = false; //quando tocchi, ma non ruoti ancora
    public AudioSource myAudio;

    void Start()
    {
        teleCamera = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount == 1)
        {
            Touch tocco = Input.GetTouch(0);
            // Began and Ended are recomputed every frame from the single touch, so each flag lasts
            // exactly one frame.
            inputGiu = tocco.phase == TouchPhase.Began;
            inputOn = true;
            inputSu = tocco.phase == TouchPhase.Ended;
            inputPosition = new Vector3(tocco.position.x, tocco.position.y, 0);
        }
        else
        {
            // With zero or two or more touches the drag stops, but a release is only seen when the
            // last frame still had exactly one touch.
            inputOn = false;
        }

        if(inputGiu)
        {
            Ray ray = teleCamera.ScreenPointToRay(inputPosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 100, layerMask))
            {
                // A touch on a wheel still spinning faster than 10 degrees per frame only arms a
                // hold timer; the wheel keeps coasting until the hold exceeds sogliaToccato.
                if (Mathf.Abs(angoloInerzia) > 10)
                {
                    toccato = true;
                    posToccoStart = hit.point; //questo è il punto del piano XY dove è stata premuto l'utente
                    posToccoStart.z = 0;

                    // Angle of the touch around the spinner in 0..360, measured from up and
                    // growing towards right, used as the drag reference.
                    angoloIniziale = Angle360(Vector3.up, posToccoStart - spinner.position, Vector3.right);
                    angoloLastFrame = angoloIniziale;
                    angoloCorrente = angoloIniziale;
                }
                else
                {
                    premuto = true;
                    posToccoStart = hit.point; //questo è il punto del piano XY dove è stata premuto l'utente
                    posToccoStart.z = 0;

                    angoloIniziale = Angle360(Vector3.up, posToccoStart - spinner.position, Vector3.right);
                    angoloLastFrame = angoloIniziale;
                    // A touch on a slow wheel stops it at once and starts dragging.
                    angoloInerzia = 0;
                }
            }
        }

        if (inputOn)
        {
            if(toccato)
            {
                timerToccato += Time.deltaTime;
                // Holding past the threshold turns the tap into a drag and kills the remaining
                // inertia.
                if (timerToccato > sogliaToccato)
                {
                    premuto = true;
                    toccato = false;
                    timerToccato = 0;
                    angoloInerzia = 0;
                }
            }

            if (premuto)
            {
                posizioneDragger = teleCamera.ScreenToWorldPoint(inputPosition); //questa è la posizione del dito dell'utente
                posizioneDragger.z = 0;
                angoloCorrente = Angle360(Vector3.up, posizioneDragger - spinner.position, Vector3.right);

                // Crossing the 0/360 seam gives a jump near ±360 in one frame; the matching
                // rotation is a full turn, but if released then the inertia gets clamped by
                // clampInerzia.
                deltaAngolo = angoloCorrente - angoloLastFrame;
                // Negative forward axis so a clockwise screen angle turns the wheel clockwise.
                spinner.Rotate(-Vector3.forward * deltaAngolo);
            }
        }

        // A tap let go before the hold threshold does not carry over to the next touch.
        if (inputSu)
        {
            toccato = false;
            timerToccato = 0;
        }

        if(inputSu && premuto)
        { 
            premuto = false;
            Debug.Log(deltaAngolo);
           
            // Only the last frame's delta becomes the fling; e.g. 8 degrees with
            // modificatoreInerzia 2 gives 16, then clamped.
            angoloInerzia = deltaAngolo;
            angoloInerzia *= modificatoreInerzia;
            angoloInerzia = Mathf.Clamp(angoloInerzia, -clampInerzia, clampInerzia);
        }

        if(angoloInerzia != 0)
        {
            spinner.Rotate(-Vector3.forward * angoloInerzia);
            // Below 0.1 the step would overshoot zero and oscillate, so it snaps to 0.
            if(Mathf.Abs(angoloInerzia) > 0.1f)
            {
                if (angoloInerzia > 0)
                {
                    angoloInerzia -= Time.deltaTime * coefficenteFrenata;
                }
                else
                {
                    angoloInerzia += Time.deltaTime * coefficenteFrenata;
                }
            }
            else
            {
                angoloInerzia = 0;
            }
        }

        // Stored after any drag so the next frame's delta is measured from here; while not
        // dragging it keeps the last dragged or touched angle.
        angoloLastFrame = angoloCorrente;

        // Volume is 1 at the clamp speed and falls to 0 as the wheel stops; clampInerzia must be
        // nonzero.
        myAudio.volume = Mathf.Abs(angoloInerzia) / clampInerzia;
    }

    /// <summary>
    /// Unsigned Vector3.Angle folded to 0..360 using which side of the right axis the vector lies
    /// on.
    /// </summary>
    private float Angle360(Vector3 from, Vector3 to, Vector3 right)
    {
        float angle = Vector3.Angle(from, to);
        return (Vector3.Angle(right, to) > 90f) ? 360f - angle : angle;
    }
}
