/*
 * Plays a touch-controlled synth: touch i drives speaker[i], its height on screen setting the
 * target volume and its screen column setting the pitch, while that column's rectangle grows
 * toward a height taken from the touch's y. With no touches, volumes fall at velocitaFadeOut per
 * second; rectangle heights shrink every frame regardless, and the last loop copies volume[i] into
 * speaker[i].
 */
using UnityEngine;

public class Synth : MonoBehaviour
{
    private float[] volume;
    private float[] wantedVolume;
    public float velocitaFadeOut;
    public float velocitaFadeIn;
    public float velocitaFadeOutRettangoli;
    public float velocitaFadeInRettangoli;
    public AudioSource[] speaker;
    public Transform pointer;
    public RectTransform[] rettangoli;
    // Start is called before the first frame update
    void Start()
    {
        // Touch i and rectangle i both index these arrays and speaker, so there must be at least
        // as many speakers as simultaneous touches and as rectangles.
        volume = new float[speaker.Length];
        wantedVolume = new float[speaker.Length];
    }

    // Update is called once per frame
    void Update()
    {
        float maxwidth = 0.125f; //0.125
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch t = Input.GetTouch(i);
                wantedVolume[i] = 0.05f + (t.position.y / Screen.height);
                // velocitaFadeIn is applied as a fixed fraction per frame rather than scaled by
                // deltaTime; a touch at mid-height targets 0.55.
                volume[i] = Mathf.Lerp(volume[i], wantedVolume[i], velocitaFadeIn);

                float y = t.position.y / Screen.height;
                float x = t.position.x / Screen.width;
                // Columns are 0.125 of the screen width wide, so x = 0.4 gives column 3; the
                // rectangle's target height is 100 + y × 1000, e.g. 600 at mid-height.
                int indiceColonnaRettangolo = (int)(x / maxwidth);

                rettangoli[indiceColonnaRettangolo].sizeDelta = new Vector2(rettangoli[indiceColonnaRettangolo].sizeDelta.x, Mathf.Lerp(rettangoli[indiceColonnaRettangolo].sizeDelta.y, 100 + y * 1000, velocitaFadeInRettangoli));
                float step = -1;
                if (indiceColonnaRettangolo == 0)
                {
                    step = 0;
                }
                if (indiceColonnaRettangolo == 1)
                {
                    step = 2;
                }
                if (indiceColonnaRettangolo == 2)
                {
                    step = 4;
                }
                if (indiceColonnaRettangolo == 3)
                {
                    step = 5;
                }
                if (indiceColonnaRettangolo == 4)
                {
                    step = 7;
                }
                if (indiceColonnaRettangolo == 5)
                {
                    step = 9;
                }
                if (indiceColonnaRettangolo == 6)
                {
                    step = 11;
                }
                if (indiceColonnaRettangolo == 7)
                {
                    step = 12;
                }
                if (indiceColonnaRettangolo == 8)
                {
                    step = 14;
                }

                // Pitch is 2^((step − 4)/12), so column 2 (step 4) plays at 1, column 3 (step 5)
                // at about 1.059, and column 0 (step 0) at about 0.794.
                speaker[i].pitch = Mathf.Pow(2, (step - 4) / 12);
            }
        }
        else
        {
            for (int i = 0; i < volume.Length; i++)
            {
                if (volume[i] >= 0)
                {
                    volume[i] -= Time.deltaTime * velocitaFadeOut;
                }
            }
        }

        for (int i = 0; i < rettangoli.Length; i++)
        {
            if (rettangoli[i].sizeDelta.y >= 0)
            {
                rettangoli[i].sizeDelta = new Vector2(rettangoli[i].sizeDelta.x, rettangoli[i].sizeDelta.y - Time.deltaTime * velocitaFadeOutRettangoli);
            }
            speaker[i].volume = volume[i];
        }
    }
}
