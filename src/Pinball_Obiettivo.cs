/*
 * Anything entering this trigger makes the Pinball script collect the target.
 */
using UnityEngine;

public class Pinball_Obiettivo : MonoBehaviour {

    public Pinball scriptPinball;

    private void OnTriggerEnter2D()
    {
        scriptPinball.PrendiObiettivo();
    }
}
