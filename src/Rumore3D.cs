/*
 * Plays a random clip from suoni when a collision's relative speed exceeds sogliaRumore, and also
 * vibrates unless noVibrazione is set.
 */
using UnityEngine;

public class Rumore3D : MonoBehaviour {

    public AudioClip[] suoni;
    public float sogliaRumore;
    public bool noVibrazione;


    void OnCollisionEnter(Collision collision)
    {
        Vector3 velocita = collision.relativeVelocity;
        if (velocita.magnitude > sogliaRumore)
        {

            // Volume is the speed divided by 5, so a speed of 2.5 gives volume 0.5.
            float volume = collision.relativeVelocity.magnitude / 5;
            Singleton<GestoreSuoni>.Instance.Play(suoni[Random.Range(0, suoni.Length)], 1, 0.28f, volume);
            if (!noVibrazione)
            {
                Singleton<Controller>.Instance.Vibra(7);
            }
        }

    }

}
