/*
 * Turns the crank's position around its pivot into a 0 to 360 angle each frame. Every gear's z
 * rotation is set from that angle times its own damping entry, so damping needs at least as many
 * entries as ingranaggi. Absolute angle changes are summed, and each time the sum passes
 * sogliaSuono a click plays, the device vibrates and the sum restarts.
 */
using UnityEngine;

public class GestoreIngranaggi : MonoBehaviour
{
    public AudioClip suono;
    public float angolo;
    private float angoloFake;
    public Transform manovella;
    public Transform pernoManovella;
    public Transform[] ingranaggi;
    public float[] damping;


    public float velocitaManovella;
    public float angoliSomma;
    public float oldAngolo;

    public Rigidbody2D manovellaRigid;

    public float sogliaSuono;

    float timer;
    // Update is called once per frame
    void Update()
    {
        if (timer<10)
        {
            timer += Time.deltaTime;
        }
        Vector3 start = manovella.position - pernoManovella.position;
        angoloFake = Vector2.Angle(Vector2.up, new Vector2(start.x, start.y));
        angolo = angoloFake;
        Vector3 cp = Vector3.Cross(Vector3.up, new Vector3(start.x, start.y, 0));
        // Vector2.Angle only returns 0 to 180, so the cross product's sign picks the side, turning
        // 90 on one side into 270.
        if (cp.z > 0) angolo = 360f - angolo;

        angoliSomma += Mathf.Abs(Mathf.DeltaAngle(oldAngolo, angolo));

        // For the first 0.1 s the total is discarded, so the jump from oldAngolo's starting value
        // is not counted.
        if (timer<0.1f)
        {
            angoliSomma = 0;
        }
        if (angoliSomma > sogliaSuono)
        {
            Singleton<GestoreSuoni>.Instance.Play(suono, 1f, 0.1f, 1f);
            Singleton<Controller>.Instance.Vibra(5);
            angoliSomma = 0f;
        }
        oldAngolo = angolo;

        for (int i = 0; i < ingranaggi.Length; i++)
        {
            ingranaggi[i].eulerAngles = new Vector3(ingranaggi[i].eulerAngles.x, ingranaggi[i].eulerAngles.y, 360f - (angolo * damping[i]));
        }

        velocitaManovella = manovellaRigid.velocity.magnitude;
    }
}
