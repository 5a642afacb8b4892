/*
 * Drives a punching bag. Hits apply torque to the asta and astaX rigidbodies, and each hit goes
 * through ColpoSfx, which starts a cooldown and updates the punch counter. Update turns canHit
 * back on once timerColpi reaches tempoTraColpi.
 */
using UnityEngine;
using System.Collections;

public class SaccoBoxe : MonoBehaviour
{


    public float tempoTraColpi;
    private float timerColpi;
    private bool canHit;
    public float tempoHit;

    public Rigidbody asta;
    public Rigidbody astaX;

    public Transform particellaTransform;
    public ParticleSystem particellaTransformSystem;

    public AudioClip suonoPugno;
    public float potenzaPugno = 100f;
    public Vector3 previousToccoPosition;

    public TextMesh scrittaPugni;
    int numPugni = 0;

    // Update is called once per frame
    void Update()
    {

        // timerColpi stops growing once it reaches the threshold. ColpoSfx resets it to 0.
        if (timerColpi < tempoTraColpi)
        {
            timerColpi += Time.deltaTime;
        }
        else
        {
            canHit = true;
        }
    }

    public void Resetta()
    {
        canHit = true;
    }
    public void ColpitoDestraSwipe(Tocco tocco)
    {
        // The single & still evaluates both bool operands and gives the same result as &&. A swipe
        // counts only when canHit is true and the touch has moved since the last hit.
        if (canHit & previousToccoPosition != tocco.posizione) { ColpitoDestra(tocco); }
    }

    public void ColpitoSinistraSwipe(Tocco tocco)
    {
        if (canHit&& previousToccoPosition != tocco.posizione) { ColpitoSinistra(tocco); }
    }

    public void ColpitoCentro(Tocco tocco)
    {
        // A centre hit spins astaX around x and adds a random z wobble of up to 50 on asta. Unlike
        // the swipe methods, it does not check canHit.
        astaX.AddTorque(potenzaPugno, 0, 0);
        asta.AddTorque(0, 0, Random.Range(-50f, 50f));
        ColpoSfx(tocco);
    }

    public void ColpitoDestra(Tocco tocco)
    {

        // With potenzaPugno 100, the torque is 50 on x and 75 to 125 on z. The left hit mirrors
        // this with a negative z.
        asta.AddTorque(potenzaPugno / 2, 0, potenzaPugno + (Random.Range(-potenzaPugno / 4, potenzaPugno / 4)));
        ColpoSfx(tocco);
    }

    public void ColpitoSinistra(Tocco tocco)
    {

        asta.AddTorque(potenzaPugno / 2, 0, -potenzaPugno + (Random.Range(-potenzaPugno / 4, potenzaPugno / 4)));
        ColpoSfx(tocco);
    }

    public void ColpoSfx(Tocco tocco)
    {

        canHit = false;
        timerColpi = 0;
        // Storing this position blocks a repeat swipe hit from the same touch point.
        previousToccoPosition = tocco.posizione;
        particellaTransform.position = tocco.posizioneWorld;

        Singleton<GestoreSuoni>.Instance.Play(suonoPugno, 1, 0.2f, 0.8f);
        particellaTransformSystem.Play();
        numPugni++;
        scrittaPugni.text = numPugni.ToString();
        Singleton<Controller>.Instance.Vibra(7);
    }

    IEnumerator Hit()
    {
        // The realtime wait is needed because a scaled wait would never end while timeScale is 0.
        Time.timeScale = 0;
        yield return new WaitForSecondsRealtime(tempoHit);
        Time.timeScale = 1;
    }
}
