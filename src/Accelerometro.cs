/*
 * Pushes a set of 2D rigidbodies around using the device accelerometer. Start caches each object's
 * Rigidbody2D and sets up the filter weight and shake threshold. FixedUpdate turns steady tilt
 * into a continuous force through InputMio. Update runs a low-pass filter, and when the reading
 * jumps away from the filtered value it calls Scuoti, which gives each body a random impulse and
 * requests a vibration. The two paths read Input.acceleration independently.
 */
using UnityEngine;

public class Accelerometro : MonoBehaviour
{
    public bool xAxisOnly;
    public Vector3 inclinazione;
    public GameObject[] palle;
    private Rigidbody2D[] palleRigid;
    private Transform[] palleTrans;
    private Vector3 oldAccelerazione;
    private float lowPassFilterFactor;
    private Vector3 deltaAcceleration;
    private Vector3 acceleration;
    private Vector3 lowPassValue;
    public float potenzaShake = 100f;
    public float potenzaInclinazione = 70f;

    // Valori sensibilità agitamento
    public float accelerometerUpdateInterval = 1.0f / 60.0f;
    // The greater the value of LowPassKernelWidthInSeconds, the slower the
    // filtered value will converge towards current input sample (and vice versa).
    public float lowPassKernelWidthInSeconds = 1.0f;
    // This next parameter is initialized to 2.0 per Apple's recommendation.
    public float shakeDetectionThreshold = 2.0f;


    private void Start()
    {
        palleRigid = new Rigidbody2D[palle.Length];
        palleTrans = new Transform[palle.Length];

        for (int i = 0; i < palle.Length; i++)
        {
            palleRigid[i] = palle[i].GetComponent<Rigidbody2D>();
            palleTrans[i] = palle[i].GetComponent<Transform>();
        }

        // Lerp weight per Update call. With the defaults, 1/60 ÷ 1 ≈ 0.0167, so the filtered value
        // closes about 1.7% of the gap each frame.
        lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
        // Squared so that Update can compare against sqrMagnitude without taking a square root;
        // the default 2 becomes 4.
        shakeDetectionThreshold *= shakeDetectionThreshold;
        // Seeding the filter with the current reading keeps the first frames from looking like a
        // large jump.
        lowPassValue = Input.acceleration;
    }

    private void FixedUpdate()
    {

        if (Input.acceleration != Vector3.zero)
        {
            InputMio(Input.acceleration);
        }
    }


    // Update is called once per frame
    void Update()
    {

        acceleration = Input.acceleration;
        lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);
        // Only sudden change survives here, because lowPassValue slowly absorbs any tilt that is
        // held.
        deltaAcceleration = acceleration - lowPassValue;

        if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold)
        {
            Scuoti();
        }

    }

    public void Scuoti()
    {
        for (int i = 0; i < palleRigid.Length; i++)
        {
            Vector2 posCasuale = new Vector2();
            // A random point in the square, normalized below so each ball gets an impulse of
            // length potenzaShake; if both draws are exactly zero the vector stays zero.
            posCasuale.x = UnityEngine.Random.Range(-1f, 1f);
            posCasuale.y = UnityEngine.Random.Range(-1f, 1f);
            

            palleRigid[i].AddForce(posCasuale.normalized * potenzaShake, ForceMode2D.Impulse);
        }

        Singleton<Controller>.Instance.Vibra(3);
    }

    public void InputMio(Vector3 vettore)
    {

        vettore.z = 0;

        //Se l'inclinazione è troppo vicino allo 0 sul test
        if (vettore.magnitude < 0.2f)
            return;

        // With the default 70, a reading of (0.5, -0.3) gives (35, -21), applied as a plain force
        // on every fixed step.
        inclinazione = vettore * potenzaInclinazione;

        //Se devo mantenere lo spostamento solo sull'asse X
        if (xAxisOnly)
            inclinazione.y = 0;

        for (int i = 0; i < palle.Length; i++)
        {
            palleRigid[i].AddForce(new Vector2(inclinazione.x, inclinazione.y));
        }
        

        // Any body still asleep is woken after the forces are applied.
        SvegliaPalle();
    }

    private void SvegliaPalle()
    {
        for (int i = 0; i < palle.Length; i++)
        {
            if (palleRigid[i].IsSleeping())
                palleRigid[i].WakeUp();
        }
    }
}
