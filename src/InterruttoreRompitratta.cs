/*
 * Runs a light-switch toy. Touch callbacks arm a toggle when the switch is pressed in its current
 * state, and dragging into the opposite position flips the light. A flip tweens the button,
 * recolours the material, plays a sound, vibrates and adds a point. Each frame the camera pivot
 * tilts with smoothed accelerometer x, and while the light is off a cricket sound fades in.
 */
using UnityEngine;

public class InterruttoreRompitratta : MonoBehaviour
{


    public Transform pernoCamera;
    public float angolo;
    public Transform pulsante;
    public Transform posizioneOn;
    public Transform posizioneOff;
    public bool acceso;
    public AnimationCurve curvaPulsante;
    public float velocitaPulsante;

    private bool pulsantePreso;
    public AudioClip[] suoni;

    public Material materiale;

    public Color coloreSpento;
    public Color coloreAcceso;
    public TextMesh scrittaPunti;
    int punti;

    private bool canTurnOff = false;
    private bool canTurnOn = false;

    private bool isTurningOff;
    private bool isTurningOn;

    Coroutine coroutineSpegni, coroutineAccendi;
    public AudioSource grilli;

    private Vector3 smoothAcceleration;
    // Update is called once per frame
    void Update()
    {
        // A factor of deltaTime times 8 means that at 60 fps each frame moves about 13% toward the
        // new reading.
        smoothAcceleration = Vector3.Lerp(smoothAcceleration, Input.acceleration, Time.deltaTime * 8);
        pernoCamera.localEulerAngles = new Vector3(pernoCamera.localEulerAngles.x, pernoCamera.localEulerAngles.y, smoothAcceleration.x * angolo);

        if(!acceso && grilli.volume < 0.1f)
        {
            // Rises 0.05 per second, reaching the 0.1 cap in about two seconds; AccendiLuce drops
            // it back to zero.
            grilli.volume += Time.deltaTime * 0.05f;
        }
    }

    public void OnPressOnPosition(Tocco tocco)
    {
        if(acceso)
        {
            canTurnOff = true;
        }
    }

    public void OnPressOffPosition(Tocco tocco)
    {
        if (!acceso)
        {
            canTurnOn = true;
        }
    }

    public void OnRelease(Tocco tocco)
    {
        canTurnOff = false;
        canTurnOn = false;
    }

    public void OnEnterOffPosition(Tocco tocco)
    {
        if (canTurnOff)
        {
            SpegniLuce();
            // Arming the opposite toggle lets the same press drag straight back without lifting;
            // OnRelease clears both flags.
            canTurnOn = true;
            canTurnOff = false;
        }
    }

    public void OnEnterOnPosition(Tocco tocco)
    {
        if (canTurnOn)
        {
            AccendiLuce();
            canTurnOff = true;
            canTurnOn = false;
        }
    }

    public void SpegniLuce()
    {
        materiale.SetColor("_Color", coloreSpento);
        // Cancels any unfinished button tween first so two moves don't fight over the button.
        CancellaAzioni();
        LeanTween.move(pulsante.gameObject, posizioneOff.position, velocitaPulsante).setEase(curvaPulsante);
        acceso = false;
        Singleton<GestoreSuoni>.Instance.Play(suoni[Random.Range(0, suoni.Length)], 0.9f);
        punti++;
        scrittaPunti.text = punti.ToString();
        Singleton<Controller>.Instance.Vibra(8);
    }
    public void AccendiLuce()
    {

        materiale.SetColor("_Color", coloreAcceso);
        grilli.volume = 0;
        CancellaAzioni();
        LeanTween.move(pulsante.gameObject, posizioneOn.position, velocitaPulsante).setEase(curvaPulsante);
        acceso = true;
        Singleton<GestoreSuoni>.Instance.Play(suoni[Random.Range(0, suoni.Length)], 1f, 0f, 1f, 1);
        punti++;
        scrittaPunti.text = punti.ToString();
        Singleton<Controller>.Instance.Vibra(8);
    }

    private void CancellaAzioni()
    {
        LeanTween.cancel(pulsante.gameObject);
    }
}
