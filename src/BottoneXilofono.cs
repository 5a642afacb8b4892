/*
 * A xylophone key that plays its note, a vibration and a particle burst when a single finger
 * touches it. The toccato flag lets a held finger trigger the key only once.
 */
using UnityEngine;

public class BottoneXilofono : MonoBehaviour
{
    public float pitch;
    public AudioClip suono;
    public Collider2D myCollider;
    public GameObject particella;
    private bool toccato;

    private void Update()
    {
        // Reacts only when exactly one finger is down, so multi-finger touches play nothing.
        if(Input.touchCount == 1)
            for (int i = 0; i < Input.touchCount; i++)
            {
                Vector3 wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
                Vector2 touchPos = new Vector2(wp.x, wp.y);
                if (myCollider == Physics2D.OverlapPoint(touchPos))
                {
                    if (!toccato)
                    {
                        // Latches until the finger leaves the collider or lifts, so sliding onto
                        // another key plays that key once.
                        toccato = true;
                        // Particles are placed at the touch point with z -2.
                        particella.transform.position = new Vector3(touchPos.x, touchPos.y, -2);
                        particella.SetActive(true);
                        particella.GetComponent<ParticleSystem>().Play();
                        Suona();
                    }
                }
                else
                    if (toccato)
                    toccato = false;
                if (Input.GetTouch(i).phase == TouchPhase.Ended)
                {
                    toccato = false;
                }
            }
    }
    public void Suona()
    {
        Controller.Instance.Vibra(9);
        GestoreSuoni.Instance.Play(suono, pitch, 0, 0.7f);
        // Calls Play a second time with an extra argument of 1 when channel 0 is already busy.
        if (GestoreSuoni.Instance.canali[0].isPlaying)
            GestoreSuoni.Instance.Play(suono, pitch, 0, 0.7f,1);
    }
}
