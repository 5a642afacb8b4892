/*
 * Tilts a wheel by 45 degrees for each finger on screen while at least one finger is over this
 * collider, easing toward that angle each frame. Taps that begin or end on the collider also give
 * a sound and a vibration.
 */
using UnityEngine;

public class Bilancia : MonoBehaviour
{
    public Collider2D myCollider2D;
    public int tocchi;
    public Transform ruota;
    private float desiredZ;
    private float realZ;
    public float velocita;
    public AudioClip suono;

    private void Update()
    {
        // Seven or more touches, or none, lead to the branch that clears tocchi.
        if (Input.touchCount > 0 && Input.touchCount <= 7)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Vector3 wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
                Vector2 touchPos = new Vector2(wp.x, wp.y);
                Touch tocco = Input.GetTouch(i);
                if (tocco.phase == TouchPhase.Began || Input.GetTouch(i).phase == TouchPhase.Ended)
                    if (myCollider2D == Physics2D.OverlapPoint(touchPos))
                    {
                        Controller.Instance.Vibra(5);
                        GestoreSuoni.Instance.Play(suono, 1, 0.08f, 1, 0, true);
                    }
                if (myCollider2D == Physics2D.OverlapPoint(touchPos))
                {
                    // Stores the total touch count, not the number of fingers on the collider; if
                    // touches exist but none hit it, the previous count remains.
                    tocchi = Input.touchCount;
                }
            }
        }
        else if (tocchi != 0)
        {
            tocchi = 0;
        }

        // For example, three touches give 135 degrees, which realZ approaches at a rate set by
        // velocita.
        desiredZ = 45 * tocchi;
        realZ = Mathf.Lerp(realZ, desiredZ, Time.deltaTime * velocita);
        ruota.localEulerAngles = new Vector3(ruota.localEulerAngles.x, ruota.localEulerAngles.y, realZ);

    }
}
