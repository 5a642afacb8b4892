/*
 * Plays a sound when a 2D collision is faster than sogliaRumore, with louder sound for harder
 * hits.
 */
using UnityEngine;

public class CannaBamboo : MonoBehaviour
{
    public float sogliaRumore;
    public AudioClip suono;
    public float randomPitch = 0.28f;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        Vector2 velocitaDiMerda = collision.relativeVelocity;
        if (velocitaDiMerda.magnitude > sogliaRumore)
        {
            // Relative speed 2.5 gives volume 0.5; speeds above 5 give more than 1.
            float vol = collision.relativeVelocity.magnitude / 5f;
            // Integer Random.Range excludes its upper bound, so the last argument here is 0.
            GestoreSuoni.Instance.Play(suono, 1, randomPitch, vol, Random.Range(0, 1));
        }
    }
}
