using UnityEngine;
using UnityEngine.UI;

public class BottoneSwitch : MonoBehaviour
{
    public Sprite spriteOff;
    public Sprite spriteOn;
    public Image immagine;

    /// <summary>
    /// Any sprite other than spriteOff, including an unrelated one, switches to spriteOff.
    /// </summary>
    public void CambiaSprite()
    {
        if (immagine.sprite == spriteOff)
            immagine.sprite = spriteOn;
        else
            immagine.sprite = spriteOff;
    }
}
