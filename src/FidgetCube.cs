/*
 * Drives the touch-operated parts of a fidget cube: buttons, a ball, a switch, gears, a joystick,
 * a dial and a breathe area. Each part has public handlers that animate or rotate its Transform,
 * play a clip through GestoreSuoni and pulse vibration via Vibra. The joystick, dial and breathe
 * parts share one pattern. An Entra method sets a flag, and Keep sets a looping AudioSource's
 * volume from finger speed while that flag is set. Lascia silences the source and clears the flag.
 * Start tints the plastic material with a random colour.
 */
using UnityEngine;




/// <summary>
/// Classe del gioco "Fidget Cube"
/// </summary>
public class FidgetCube : MonoBehaviour
{
    public Color[] coloriCasuali;
    public Material materialePlastica;

    [Header("Bottoni")]

    public Transform[] bottoni;
    public AudioClip suonoBottone;
    public float velocitaBottoni = 10f;
    public float rientranzaBottoni = 0.2f;

    /// <summary>
    /// One flag per button index, so indexes passed to PremiBottone must stay below 5.
    /// </summary>
    private bool[] isBottoneAnimating = new bool[5];

    [Header("Sfera")]

    public Transform sfera;
    public Transform sferaY;
    public float velocitaRotazioneSferaY;
    public float velocitaRotazioneSferaX;
    public AudioClip suonoSfera;
    private bool canGiraSfera = false;

    [Header("Interruttore")]

    public Transform interruttore;
    public float velocitaInterruttore;
    /// <summary>
    /// Starts on, so the first AzionaInterruttore call turns the switch off.
    /// </summary>
    private bool interruttoreAcceso = true;
    public AudioClip suonoInterrutore;
    public BoxCollider boxColliderInterruttoreSu;
    public BoxCollider boxColliderInterruttoreGiu;

    [Header("Ingranaggi")]

    public Transform[] ingranaggi;
    private int ingranaggioAttivo;
    public float velocitaIngranaggio;
    public AudioClip suonoIngranaggio;

    [Header("Joystick")]

    public Transform joystick;
    public Transform centroJoystick;
    public AudioClip suonoJoystick;
    public AudioSource audioSourceJoystick;
    bool joystickToccato = false;
    public float inclinazioneJoystick = 0.3f;

    [Header("Girello")]

    public Transform girello;
    public Transform centroGirello;
    public float velocitaRotazioneGirello;
    float oldAngoloGirello;
    float angoloGirello;
    public AudioClip suonoGirello;
    public AudioSource audioSourceGirello;
    bool girelloToccato = false;

    [Header("Breathe")]
    public AudioClip suonoBreathe;
    public AudioSource audioSourceBreathe;
    bool breatheToccato = false;


    private void Start()
    {
        // materialePlastica is a material asset, so every renderer using it takes the new colour.
        materialePlastica.color = coloriCasuali[Random.Range(0, coloriCasuali.Length)];
    }

    private void Update()
    {

    }

    public void Prova()
    {
        Debug.Log("ok");
    }

    /// <summary>
    /// Metodo per far premere il bottone
    /// </summary>
    /// <param name="tasto"></param>
    public void PremiBottone(int tasto)
    {
        // While a press or its release is still tweening, further presses are ignored; otherwise
        // the relative moves could stack and drift the button away from its rest position.
        if (isBottoneAnimating[tasto])
            return;
        Vibra(15);
        isBottoneAnimating[tasto] = true;

        // The tween duration is velocitaBottoni times the current frame time, e.g. 10 × 0.016 s =
        // 0.16 s, so it varies with frame rate. The press moves the button by rientranzaBottoni
        // along local x, and its completion triggers the opposite move.
        LeanTween.moveLocalX(bottoni[tasto].gameObject, bottoni[tasto].localPosition.x - rientranzaBottoni, velocitaBottoni * Time.deltaTime).setEase(LeanTweenType.easeInOutSine).setOnComplete(() =>
        {
            RilasciaBottone(tasto);
        });

        Singleton<GestoreSuoni>.Instance.Play(suonoBottone, 1f, 0.1f, 1f, 0, false);
    }

    /// <summary>
    /// Metodo per far tornare su il bottone
    /// </summary>
    /// <param name="tasto"></param>
    public void RilasciaBottone(int tasto)
    {
        // Completion clears the flag only once the button is back, which ends the guard in
        // PremiBottone.
        LeanTween.moveLocalX(bottoni[tasto].gameObject, bottoni[tasto].localPosition.x + rientranzaBottoni, velocitaBottoni * Time.deltaTime).setOnComplete(() =>
        {
            isBottoneAnimating[tasto] = false;
        });
    }


    /// <summary>
    /// Metodo per far girare la sfera
    /// </summary>
    public void GiraSfera(Tocco tocco)
    {
        // Horizontal finger motion spins sfera about world up, and vertical motion turns sferaY
        // about world right through the ball's centre.
        sfera.RotateAround(sfera.position, Vector3.up, tocco.delta.x * velocitaRotazioneSferaY * Time.deltaTime);
        sferaY.RotateAround(sfera.position, Vector3.right, tocco.delta.y * velocitaRotazioneSferaX * Time.deltaTime);
        Vibra(2);
        Singleton<GestoreSuoni>.Instance.Play(suonoSfera, 1f, 0.05f, 0.3f, 1, true);

    }

    /// <summary>
    /// Metodo per azionare l'interruttore
    /// </summary>
    public void AzionaInterruttore()
    {
        interruttoreAcceso = !interruttoreAcceso;
        // Off gives z = 100 degrees and on gives 80.
        Vector3 eulerAngoli = new Vector3(0, 0, 100);
        if (interruttoreAcceso)
            eulerAngoli.z = 80;

        // Exactly one of the two colliders is enabled at a time: Giu while on, Su while off.
        boxColliderInterruttoreGiu.enabled = interruttoreAcceso;
        boxColliderInterruttoreSu.enabled = !interruttoreAcceso;

        Singleton<GestoreSuoni>.Instance.Play(suonoInterrutore, 1f, 0.1f, 1f, 0, false);
        Vibra(15);
        LeanTween.rotateLocal(interruttore.gameObject, eulerAngoli, velocitaInterruttore).setEase(LeanTweenType.easeOutBounce);
    }

    /// <summary>
    /// Metodo per prendere un ingranaggio
    /// </summary>
    /// <param name="val"></param>
    public void PrendiIngranaggio(int val)
    {
        // Selects the gear that GiraIngranaggio turns; it defaults to 0 and must be a valid index
        // into ingranaggi.
        ingranaggioAttivo = val;
    }

    /// <summary>
    /// Metodo per far girare un ingranaggio
    /// </summary>
    /// <param name="tocco"></param>
    public void GiraIngranaggio(Tocco tocco)
    {

        ingranaggi[ingranaggioAttivo].RotateAround(ingranaggi[ingranaggioAttivo].position, ingranaggi[ingranaggioAttivo].up, tocco.delta.x * velocitaIngranaggio * Time.deltaTime);
        Vibra(2);
        Singleton<GestoreSuoni>.Instance.Play(suonoIngranaggio, 1f, 0.08f, 1f, 1, true);

   
    }

    /// <summary>
    /// Metodo per prendere il joystick
    /// </summary>
    public void EntraJoystick()
    {
        joystickToccato = true;
    }

    /// <summary>
    /// Metodo per mantenere il joystick
    /// </summary>
    /// <param name="tocco"></param>
    public void KeepJoystick(Tocco tocco)
    {

        if (!joystickToccato)
            return;
        // Volume follows finger speed, so a delta magnitude of 0.05 gives 0.5; moving off the
        // joystick mutes it.
        audioSourceJoystick.volume = tocco.delta.magnitude * 10;
        if (!tocco.isOnGameObject)
            audioSourceJoystick.volume = 0;


        
        


    }

    /// <summary>
    /// Metodo per far girare il joystick(se è premuto)
    /// </summary>
    /// <param name="tocco"></param>
    public void GiraJoystick(Tocco tocco)
    {
        if (!tocco.isOnGameObject)
            return;

        Vector3 posizioneLookAt = Vector3.zero;

        // Vector from the touch point toward the centre, rescaled to length inclinazioneJoystick
        // (0.3 by default) before the joystick is turned to face it, with -centroJoystick.right as
        // up.
        posizioneLookAt = centroJoystick.position - tocco.posizioneWorld;

        posizioneLookAt = posizioneLookAt.normalized * inclinazioneJoystick;
        
        joystick.LookAt(posizioneLookAt, -centroJoystick.right);

        Vibra(2);
    }

    /// <summary>
    /// Metodo per far lasciare il joystick all'utente
    /// </summary>
    public void LasciaJoystick()
    {
        audioSourceJoystick.volume = 0f;
        // Facing the centre again undoes the tilt.
        joystick.LookAt(centroJoystick, -centroJoystick.right);
        joystickToccato = false;
    }

    /// <summary>
    /// Metodo per entare nel girello
    /// </summary>
    public void EntraGirello()
    {
        girelloToccato = true;
    }

    /// <summary>
    /// Metodo per mantenere il girello(per farlo suonare)
    /// </summary>
    /// <param name="tocco"></param>
    public void KeepGirello(Tocco tocco)
    {
        if (!girelloToccato)
            return;

        audioSourceGirello.volume = tocco.delta.magnitude * 10;
        if (!tocco.isOnGameObject)
            audioSourceGirello.volume = 0;
    }

    /// <summary>
    /// Metodo per far girare il girello
    /// </summary>
    /// <param name="tocco"></param>
    public void GiraGirello(Tocco tocco)
    {
        if (!tocco.isOnGameObject)
            return;

        // Signed angle between the dial's up axis and the centre-to-finger direction, measured
        // about centroGirello.forward, in the range -180 to 180 degrees. It is written straight
        // into local z, so the dial tracks the finger's absolute position instead of accumulating
        // turns.
        angoloGirello = Vector3.SignedAngle(centroGirello.up, tocco.posizioneWorld - centroGirello.position, centroGirello.forward);

        girello.localEulerAngles = new Vector3(0, 0, angoloGirello); 

        Vibra(2);
    }

    /// <summary>
    /// Metodo per far lasciare il girello all'utente
    /// </summary>
    public void LasciaGirello()
    {
        audioSourceGirello.volume = 0f;
        girelloToccato = false;
    }

    public void Breathe(Tocco tocco)
    {
        // Only vibrates; the breathe sound's volume is set in KeepBreathe.
        if (!tocco.isOnGameObject)
            return;
        Vibra(2);
    }

    public void KeepBreathe(Tocco tocco)
    {
        if (!breatheToccato)
            return;
        audioSourceBreathe.volume = tocco.delta.magnitude * 10;
        if (!tocco.isOnGameObject)
            audioSourceBreathe.volume = 0;
    }

    public void EntraBreathe()
    {
        breatheToccato = true;
    }

    public void LasciaBreathe()
    {
        audioSourceBreathe.volume = 0f;
        breatheToccato = false;
    }

    private void Vibra(long milli)
    {
        // Forwards the duration in milliseconds to the Controller singleton.
        Singleton<Controller>.Instance.Vibra(milli);
    }
}
