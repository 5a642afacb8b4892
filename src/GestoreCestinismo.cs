/*
 * Runs a ball-into-cup game. A Player-tagged collider entering this trigger adds a point, updates
 * the score text and plays a win sound. Half a second later the cup moves to the next stored
 * position and the ball returns to its start at rest. canScore blocks further scoring until that
 * reset is done. Each frame a low-pass filter on the accelerometer also detects shakes, which
 * knock the ball with a random impulse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GestoreCestinismo : MonoBehaviour
{
    public TextMesh scritta;
    public int buche;

    public AudioClip suonoVittoria;

    public int posCasuale = 0;
    public Transform[] posizioni;

    public Transform bicchiere;

    public Transform pallina;
    public Transform posPallinaIniziale;
    public bool canScore = true;

    public float potenzaShake;

    public float accelerometerUpdateInterval = 1.0f / 60.0f;

    public float lowPassKernelWidthInSeconds = 1.0f;


    public float shakeDetectionThreshold = 2.0f;

    private float lowPassFilterFactor;
    private Vector3 deltaAcceleration;
    private Vector3 acceleration;
    private Vector3 lowPassValue;
    void Start()
    {
        // With the defaults, 1/60 divided by 1 gives about 0.0167, so each frame the filtered
        // value moves about 1.7% toward the new reading.
        lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
        // Squared so Update can compare it with sqrMagnitude directly; the default 2 becomes 4.
        shakeDetectionThreshold *= shakeDetectionThreshold;
        lowPassValue = Input.acceleration;
    }
    private void OnTriggerEnter(Collider other)
    {
        if (canScore && other.CompareTag("Player"))
        {
            Buca();
        }
    }

    private void Buca()
    {
        buche++;
        scritta.text = string.Empty + buche;
        canScore = false;
        StartCoroutine(Vittoria());
    }

    private IEnumerator Vittoria()
    {
        Singleton<GestoreSuoni>.Instance.Play(suonoVittoria, 1f, 0f, 1f, 1);
        yield return new WaitForSeconds(0.5f);
        // Steps through posizioni in array order and wraps to 0 after the last, so with three
        // entries the cup visits 1, 2, 0, 1.
        posCasuale++;
        if (posCasuale >= posizioni.Length)
        {
            posCasuale = 0;
        }

        bicchiere.position = posizioni[posCasuale].position;
        bicchiere.rotation = posizioni[posCasuale].rotation;

        pallina.position = posPallinaIniziale.position;
        pallina.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        canScore = true;
    }

    // Update is called once per frame
    void Update()
    {
        acceleration = Input.acceleration;
        lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);
        // Steady tilt stays near the slow average, so only sudden jolts push this difference past
        // the threshold.
        deltaAcceleration = acceleration - lowPassValue;

        if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold)
        {
            Rigidbody rigd = pallina.gameObject.GetComponent<Rigidbody>();
            Vector3 dir = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
            rigd.AddForce(dir.normalized * potenzaShake, ForceMode.Impulse);
            Singleton<Controller>.Instance.Vibra(3);
        }
    }
}
