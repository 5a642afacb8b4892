using UnityEngine;

/// <summary>
/// Gives all sprites one shared colour chosen at start.
/// </summary>
public class Bicchiere : MonoBehaviour
{
    public SpriteRenderer[] sprites;
    public Color[] colori;
    // Start is called before the first frame update
    void Start()
    {
        // Integer upper bound is exclusive, so every entry in colori can be picked.
        Color c = colori[Random.Range(0, colori.Length)];
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].color = c;
        }
    }

}
