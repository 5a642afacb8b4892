/*
 * Each collider entering the trigger increments filiTagliati and calls Emetti, then is deactivated
 * so it counts only once.
 */
using UnityEngine;

public class Cesoie : MonoBehaviour
{
    public TagliaErba scriptTagliaErba;

    private void OnTriggerEnter(Collider other)
    {
        scriptTagliaErba.filiTagliati++;
        scriptTagliaErba.Emetti(true);
        other.gameObject.SetActive(false);
    }
}
