using UnityEngine;

/// <summary>
/// Daisy petal: once it is out of sight, its entry of the flower's visibili turns false.
/// </summary>
public class Petalo : MonoBehaviour
{
    public GestoreMargherita margherita;

    private void OnBecameInvisible()
    {
        margherita.visibili[System.Array.IndexOf(margherita.petali, gameObject)] = false;
    }
}
