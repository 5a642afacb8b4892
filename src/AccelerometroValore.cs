/*
 * Drives a Rotazione component's velocita from sideways tilt. On each new touch it cross-fades
 * between two stacked sprite renderers that take turns showing the next image of listaSprite. The
 * renderer holding the current image fades out while the other fades in with the following one;
 * their roles then swap and both indices advance with wraparound. isFading blocks a new fade until
 * the current fade and a one-second pause are both over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AccelerometroValore : MonoBehaviour
{
    public Rotazione rotazioneScript;
    public float velocitaLerp;
    public float startVelocity;
    public float velocitaTransizione;

    public Sprite[] listaSprite;
    public SpriteRenderer forward;
    public SpriteRenderer backward;
    public int indiceSprite = 0;
    public int indiceSpriteSuccessivo = 1;
    private bool forwardAttivo = true;
    private bool isFading;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Held flat, x is near 0 and velocita equals startVelocity; tilting sideways adds or
        // subtracts velocitaLerp per unit of x.
        rotazioneScript.velocita = Input.acceleration.x * velocitaLerp + startVelocity;
        
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                CambiaSprite();
            }
        }
    }

    public void CambiaSprite()
    {

        if (isFading == false)
            StartCoroutine(CoroutineCambiaSprite());

    }

    IEnumerator CoroutineCambiaSprite()
    {
        isFading = true;

        if (forwardAttivo == true)
        {
            forward.color = new Color(1, 1, 1, 1);
            backward.color = new Color(1, 1, 1, 0);
            forward.gameObject.SetActive(true);
            backward.gameObject.SetActive(true);
            forward.sprite = listaSprite[indiceSprite];
            backward.sprite = listaSprite[indiceSpriteSuccessivo];

            while (forward.color.a >= 0.05f)
            {
                // The lerp weight grows as alpha drops (factor 1.1 - a), so the fade starts slowly
                // and speeds up. For example, with velocitaTransizione 5 and a 0.02 s frame, the
                // first step takes alpha only from 1 to 0.99. The loop ends once alpha falls below
                // 0.05, which requires velocitaTransizione above zero.
                forward.color = new Color(1, 1, 1, Mathf.Lerp(forward.color.a, 0, Time.deltaTime * velocitaTransizione*(1.1f-forward.color.a)));
                // The fade-in weight uses 0.1 + alpha, so it also starts slowly and quickens as
                // the new image shows.
                backward.color = new Color(1, 1, 1, Mathf.Lerp(backward.color.a, 1, Time.deltaTime * velocitaTransizione*(0.1f+backward.color.a)));
                yield return null;
            }
            forward.gameObject.SetActive(false);
        }
        else
        {
            forward.color = new Color(1, 1, 1, 0);
            backward.color = new Color(1, 1, 1, 1);
            forward.gameObject.SetActive(true);
            backward.gameObject.SetActive(true);
            backward.sprite = listaSprite[indiceSprite];
            forward.sprite = listaSprite[indiceSpriteSuccessivo];

            while (backward.color.a >= 0.05f)
            {
                backward.color = new Color(1, 1, 1, Mathf.Lerp(backward.color.a, 0, Time.deltaTime * velocitaTransizione * (1.1f - backward.color.a)));
                forward.color = new Color(1, 1, 1, Mathf.Lerp(forward.color.a, 1, Time.deltaTime * velocitaTransizione * (0.1f + forward.color.a)));
                yield return null;
            }
            backward.gameObject.SetActive(false);
        }
        

        // The renderer that just faded out becomes the one that fades in next time. For example,
        // with three sprites and indiceSprite at 2, the indices become 0 and 1.
        forwardAttivo = !forwardAttivo;
        indiceSprite++;
        if (indiceSprite >= listaSprite.Length)
            indiceSprite = 0;

        indiceSpriteSuccessivo = indiceSprite + 1;
        if (indiceSpriteSuccessivo >= listaSprite.Length)
            indiceSpriteSuccessivo = 0;

        // isFading stays set through this pause, so touches during it are ignored.
        yield return new WaitForSeconds(1f);


        isFading = false;

    }
    
}
