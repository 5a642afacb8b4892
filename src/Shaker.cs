/*
 * Jitters the object around the position it had at Start, jumping every tempo seconds to a random
 * offset within plus or minus raggio on each axis.
 */
using UnityEngine;

public class Shaker : MonoBehaviour
{
    public Vector3 raggio;
    public float tempo = 0.1f;


    float timer;

    Transform trans;
    Vector3 posizioneIniziale;


    void Start()
    {
        trans = GetComponent<Transform>();
        posizioneIniziale = trans.position;
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= tempo) {
            // Offsets are always added to the stored start position, so they never accumulate and
            // any outside movement is overwritten.
            trans.position = posizioneIniziale + new Vector3(
                Random.Range(-raggio.x, raggio.x)
                , Random.Range(-raggio.y, raggio.y)
                , Random.Range(-raggio.z, raggio.z));

            timer = 0;

        }
    
    }

}
