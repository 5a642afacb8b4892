using UnityEngine;

/// <summary>
/// Picks one random colour on start; the material asset is shared, so every user of it changes
/// colour.
/// </summary>
public class StressBall : MonoBehaviour
{
    public Color[] colori;
    public Material materiale;
    // Start is called before the first frame update
    void Start()
    {
        // Int Random.Range excludes the max, so any index is valid; an empty array throws.
        materiale.color = colori[Random.Range(0, colori.Length)];
    }
}
