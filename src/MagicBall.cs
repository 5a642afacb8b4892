/*
 * Runs a shake-to-answer magic ball. A low-pass filter on the accelerometer flags jolts, and each
 * one jitters the camera, vibrates, hides the tutorial text and holds a rattle sound at full
 * volume. When shaking stops the camera eases back. If no answer is showing, a coroutine picks a
 * random answer and fades the covering sprite out. Shaking while an answer shows fades the cover
 * back in, and isPlaying keeps either fade from starting while one runs.
 */
using System.Collections;
using UnityEngine;

public class MagicBall : MonoBehaviour
{
    public float potenzaShake = 0.1f;
    public float velocitaFadeOut = 2f;

    public float accelerometerUpdateInterval = 1.0f / 60.0f;

    public float lowPassKernelWidthInSeconds = 1.0f;


    public float shakeDetectionThreshold = 2.0f;
    [TextArea]
    public string[] risposte;
    public TextMesh scrittaRisposta;
    public AudioSource suonoCassa;
    public Transform telecamera;

    public bool hasShaked = false;
    public bool isShaking = false;
    private float timerShaking;
    public AudioClip suonoAppari;

    public GameObject scrittaTutorial;
    public Transform pernoDelPerno;

    public bool rispostaRivelata;
    public bool isPlaying;

    public SpriteRenderer spriteRisposta;

    private float lowPassFilterFactor;
    private Vector3 deltaAcceleration;
    private Vector3 acceleration;
    private Vector3 lowPassValue;
    void Start()
    {
        lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
        // Squared so it compares directly with sqrMagnitude; the default 2 becomes 4.
        shakeDetectionThreshold *= shakeDetectionThreshold;
        lowPassValue = Input.acceleration;
    }


    private void Update()
    {
        acceleration = Input.acceleration;
        lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);
        deltaAcceleration = acceleration - lowPassValue;

        if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold)
        {
            if (!isPlaying && rispostaRivelata)
            {
                StartCoroutine(CoroutineRispostaOffusca());
            }
            hasShaked = true;
            if (scrittaTutorial.activeSelf) scrittaTutorial.SetActive(false);
            telecamera.localPosition = new Vector3(Random.Range(-potenzaShake, potenzaShake), Random.Range(-potenzaShake, potenzaShake), telecamera.localPosition.z);
            // Each jolt restarts a 0.4 s window, so isShaking stays true until that long passes
            // without a new jolt.
            timerShaking = 0.4f;
            Singleton<Controller>.Instance.Vibra(8);
            suonoCassa.volume = 1f;
        }

        timerShaking -= Time.deltaTime;
        isShaking = timerShaking >= 0f;
        // hasShaked makes this block run once per shake rather than every quiet frame.
        if (!isShaking && hasShaked)
        {
            Debug.Log("StopShaking");
            LeanTween.move(telecamera.gameObject, Vector3.zero, 1f);
            if (!isPlaying)
            {
                Debug.Log("Shaked");
                if (!rispostaRivelata)
                {
                    StartCoroutine(CoroutineRisposta());
                }
            }
            suonoCassa.volume = 0f;

            hasShaked = false;
        }
    }

    public IEnumerator CoroutineRisposta()
    {
        isPlaying = true;
        pernoDelPerno.localEulerAngles = new Vector3(0, 0, Random.Range(-45f, 45f));
        Singleton<GestoreSuoni>.Instance.Play(suonoAppari, 1f, 0.1f, 0.02f);
        scrittaRisposta.text = risposte[Random.Range(0, risposte.Length)];
        // Ends once alpha drops below zero; at velocitaFadeOut 2 that takes about half a second
        // from alpha 1.
        while (spriteRisposta.color.a >= 0)
        {
            spriteRisposta.color = new Color(spriteRisposta.color.r, spriteRisposta.color.g, spriteRisposta.color.b, spriteRisposta.color.a - (Time.deltaTime * velocitaFadeOut));
            yield return 0;
        }
        isPlaying = false;
        rispostaRivelata = true;
    }

    public IEnumerator CoroutineRispostaOffusca()
    {
        isPlaying = true;
        while (spriteRisposta.color.a <= 1)
        {
            // Fades back in three times faster than the reveal, about a sixth of a second at the
            // default rate.
            spriteRisposta.color = new Color(spriteRisposta.color.r, spriteRisposta.color.g, spriteRisposta.color.b, spriteRisposta.color.a + (Time.deltaTime * velocitaFadeOut * 3f));
            yield return 0;
        }
        isPlaying = false;
        rispostaRivelata = false;
    }
}
