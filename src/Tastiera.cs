using UnityEngine;

/// <summary>
/// Keyboard toy: the keys write their letters onto testo.
/// </summary>
public class Tastiera : MonoBehaviour
{
    public TextMesh testo;

    public void Scrivi(string lettera)
    {
        testo.text += lettera;
    }
}
