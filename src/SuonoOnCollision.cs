/*
 * On collisions faster than sogliaRumore, plays a random clip from suoni through GestoreSuoni at a
 * volume scaled by impact speed, and vibrates unless vibrazione is 0.
 */
using UnityEngine;

public class SuonoOnCollision : MonoBehaviour
{
    public AudioClip[] suoni;
    [Tooltip("Velocita all'impatto per emettere il suono")]
    public float sogliaRumore;
    public float randomPitch = 0.28f;
    public long vibrazione = 3;
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.relativeVelocity.magnitude > sogliaRumore)
        {
            // A 10 m/s impact gives volume 2.
            float volume = collision.relativeVelocity.magnitude / 5;
            Singleton<GestoreSuoni>.Instance.Play(suoni[Random.Range(0, suoni.Length)], 1, randomPitch, volume, Random.Range(0, 1), false);

            if (vibrazione != 0)
            {
                Singleton<Controller>.Instance.Vibra(vibrazione);
            }
        }
    }
}
