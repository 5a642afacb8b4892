/*
 * Scrubs two paused animations from the height of pirulino: its y between pirulinoAperto and
 * pirulinoChiuso becomes a normalized clip time each frame. MuoviPull acts only between ToccaPull
 * and LasciaPull, with Tocco supplying world position and per-event delta. Release turns the last
 * delta into inertia that Update spends over later frames. Rumore converts travel into sounds and
 * vibration. Passing limiteGiu runs the finishing coroutine, then EntraZipper drops the container
 * in recoloured and bumps the counter, and ResetCerniera returns pirulino to the closed marker.
 */
using UnityEngine;
using System.Collections;

public class Zipper : MonoBehaviour {

    /// <summary>
    /// Range da 0 (chiuso) a 1 (aperto)
    /// </summary>
    [Range(0, 1)]
    public float range;
    public Color[] colori;

    public Material materiale;
    public Transform container;
    public Animation myAnimation;
    public Animation myAnimation2;
    public Transform pirulinoChiuso;
    public Transform pirulinoAperto;
    public Transform pirulino;
    public Transform catena;
    public Transform catenaSu;
    public Transform catenaGiu;
    public Transform fineCatena;
    bool pirulinoToccato;

    bool canInput;

    public float velocitaGravita = 3;
    Quaternion rotazioneLasciato;

    public Transform limiteGiu;
    bool isFineCerniera;
    bool nonCambiare;

    public AudioClip suono;
    public AudioSource altoparlante;
    public AudioSource altoparlante2;

    float accumulatoreRumore;
    public float sogliaRumore;
    int dentiFatti;
    float vecchiaDirezione;

    Coroutine coroutineSuono;

    public TextMesh scrittaPunti;
    int cerniereTirate;

    float distanzaDaPercorrere;
    /// <summary>
    /// Signed inertia set on release; Update moves pirulino by it and walks it toward zero.
    /// </summary>
    float velocitaInerzia;
    // Use this for initialization
    void Start()
    {
        canInput = true;

        EntraZipper();
    }

    // Update is called once per frame
    void Update () {

        if (Input.GetMouseButton(2))
        {
            Camera.main.transform.Rotate(Vector3.up * 0.1f);
        }
		CambiaRange();
        RitornaPirulino();
        // CambiaRange has just clamped y to at least pirulinoAperto's height, so this fires only
        // if limiteGiu lies above that marker.
        if (pirulino.position.y < limiteGiu.position.y)
        {
            FineCerniera();
        }

        if (canInput)
        {
            // Speed is ten times the remaining distance per second while the distance shrinks by
            // elapsed time. Example: -0.5 at 50 fps moves 0.1 down and leaves -0.48, stopping near
            // -0.1 after about 0.4 s.
            if (distanzaDaPercorrere < 0)
            {
                pirulino.position -= Vector3.up * Time.deltaTime * Mathf.Abs(distanzaDaPercorrere * 10);
                distanzaDaPercorrere += Time.deltaTime;
                Rumore(Time.deltaTime * (distanzaDaPercorrere * 10));
            }
            else if (distanzaDaPercorrere > 0)
            {
                pirulino.position += Vector3.up * Time.deltaTime * Mathf.Abs(distanzaDaPercorrere * 10);
                distanzaDaPercorrere -= Time.deltaTime;
                Rumore(Time.deltaTime * (distanzaDaPercorrere * 10));
            }
        }

        // Snaps small remainders to zero, so a release delta under 0.1 gives at most one frame of
        // glide.
        if(Mathf.Abs(distanzaDaPercorrere) < 0.1f)
        {
            distanzaDaPercorrere = 0;
        }
    }

    public void ResetCerniera()
    {
        canInput = true; 
        pirulino.position = pirulinoChiuso.position;
        nonCambiare = false;
        CambiaRange();
        // Overwritten by the following CambiaRange, which yields 0.1 with pirulino at the closed
        // marker and so leaves the clips at a tenth of their length.
        range = 0.1f;
        myAnimation["Animazione_Zip"].time = 0;
        myAnimation["Animazione_Zip"].speed = 0f;
        myAnimation.Play("Animazione_Zip");

        myAnimation2["Animazione_Zip"].time = 0;
        myAnimation2["Animazione_Zip"].speed = 0f;
        myAnimation2.Play("Animazione_Zip");
        CambiaRange();
    }

    public void EntraZipper()
    {
        distanzaDaPercorrere = 0;
        scrittaPunti.transform.localScale = Vector3.one;
        container.position = new Vector3(0, 15, 0);
        LeanTween.moveY(container.gameObject, 0, 0.8f).setEase(LeanTweenType.easeInOutSine);
        cerniereTirate++;
        scrittaPunti.text = cerniereTirate.ToString();
        // Random.Range with int bounds excludes the upper one, so every colour can be picked;
        // colori must not be empty.
        materiale.SetColor("_Color", colori[Random.Range(0, colori.Length)]);
    }

    void FineCerniera()
    {
        if (!isFineCerniera)
        {
            StartCoroutine(FineCernieraCoroutine());
        }
        
    }

    IEnumerator FineCernieraCoroutine()
    {
        altoparlante2.pitch = 1 + Random.Range(-0.1f, 0.1f);
        altoparlante2.Play();
        Singleton<Controller>.Instance.Vibra(13);
        isFineCerniera = true;
        pirulinoToccato = false;
        dentiFatti = 0;
        canInput = false;
        LeanTween.moveY(pirulino.gameObject, pirulinoAperto.position.y, 0.3f);
        yield return new WaitForSeconds(0.3f);
        // Freezes CambiaRange so the clips can play forward at speed 0.3 instead of being
        // re-scrubbed to pirulino's height each frame.
        nonCambiare = true;
        LeanTween.moveY(pirulino.gameObject, pirulinoAperto.position.y - 2, 0.3f);
        myAnimation2["Animazione_Zip"].speed = 0.3f;
        myAnimation2.Play("Animazione_Zip");
        myAnimation["Animazione_Zip"].speed = 0.3f;
        myAnimation.Play("Animazione_Zip");
        LeanTween.scale(scrittaPunti.gameObject, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInOutBack);
        yield return new WaitForSeconds(0.3f);
        EntraZipper();
        isFineCerniera = false;
        ResetCerniera();

    }

    void RitornaPirulino()
    {
        if(pirulinoToccato == false)
        {
        // Eases catena back toward a fixed rotation while pirulino is not held; with
        // velocitaGravita 3 at 60 fps it covers about 5% of the remaining turn per frame.
        catena.rotation = Quaternion.Lerp(catena.rotation, Quaternion.Euler(90, 180, 0), Time.deltaTime * velocitaGravita);
        }
    }
    public void CambiaRange()
    {
        if(nonCambiare == true) { return; }
        pirulino.position = new Vector3(pirulino.position.x, Mathf.Clamp(pirulino.position.y, pirulinoAperto.position.y, pirulinoChiuso.position.y), pirulino.position.z);
        // Maps closed to 0 and open to 1, then squeezes the value into 0.1 to 0.59. Example:
        // pirulino halfway gives 0.5, then 0.345 of the clip length.
        range = 1 - ((pirulino.position.y - pirulinoAperto.position.y) / (pirulinoChiuso.position.y - pirulinoAperto.position.y));
        range *= 0.49f;
        range += 0.1f;
        myAnimation["Animazione_Zip"].time = myAnimation["Animazione_Zip"].length * range;
        myAnimation["Animazione_Zip"].speed = 0;
        myAnimation.Play("Animazione_Zip");

        myAnimation2["Animazione_Zip"].time = myAnimation2["Animazione_Zip"].length * range;
        myAnimation2["Animazione_Zip"].speed = 0;
        myAnimation2.Play("Animazione_Zip");
    }

    public void MuoviPull(Tocco tocco)
    {
        if (canInput == false) { return; }
        if (pirulinoToccato == false) { return; }
        // Aims catena at the touch; each direction then moves pirulino only while fineCatena is
        // past its marker, above catenaSu for up and below catenaGiu for down.
        catena.LookAt(tocco.posizioneWorld);

        if (tocco.deltaWorld.y != 0)
        {
            if (tocco.deltaWorld.y > 0)
            {
                if (fineCatena.position.y > catenaSu.position.y)
                {
                    pirulino.position += Vector3.up * tocco.deltaWorld.y;
                    Rumore(tocco.deltaWorld.y);
                    vecchiaDirezione = tocco.deltaWorld.y;
                }
            }

            if (tocco.deltaWorld.y < 0)
            {
                if (fineCatena.position.y < catenaGiu.position.y)
                {
                   pirulino.position += Vector3.up * tocco.deltaWorld.y;
                    Rumore(tocco.deltaWorld.y);
                    vecchiaDirezione = tocco.deltaWorld.y;
                }
            }
        }
    }

    void Rumore(float distanza)
    {
        accumulatoreRumore += Mathf.Abs(distanza);
        // A sign change against the last dragged direction restarts dentiFatti and so the pitch
        // ramp; inertia calls never update vecchiaDirezione.
        if (vecchiaDirezione * distanza < 0)
        {
            dentiFatti = 0;
        }
        if (accumulatoreRumore > sogliaRumore)
        {
            dentiFatti++;
            Singleton<Controller>.Instance.Vibra(7);
            accumulatoreRumore = 0;
            if (altoparlante.isPlaying == false)
            {
                // Pitch rises 0.07 per count: the fifth gives 1.35, and from the thirteenth (1.91)
                // on it is held at 1.9.
                altoparlante.pitch = 1 + dentiFatti * 0.07f;
                altoparlante.pitch = Mathf.Clamp(altoparlante.pitch, 1f, 1.9f);
                altoparlante.Play();
            }
        }
       
    }

    IEnumerator Suona ()
    {
        // Drains the accumulator in threshold-sized steps, one sound every 0.1 unscaled seconds.
        while(accumulatoreRumore > sogliaRumore)
        {
            dentiFatti++;
            accumulatoreRumore -= sogliaRumore;
            if(accumulatoreRumore < 0)
            {
                accumulatoreRumore = 0;
            }
            altoparlante.pitch = 1 + dentiFatti * 0.07f;
            altoparlante.pitch = Mathf.Clamp(altoparlante.pitch, 1f, 1.9f);
            altoparlante.Play();
            yield return new WaitForSecondsRealtime(0.1f);
        }
    }

    public void LasciaPull(Tocco tocco)
    {
        if(pirulinoToccato == true)
        {
            // Only a release that ends a held drag starts inertia, using the delta of that final
            // event.
            distanzaDaPercorrere = tocco.deltaWorld.y;
        }
        pirulinoToccato = false;
        dentiFatti = 0;
    }
    public void ToccaPull(Tocco tocco)
    {
        if(canInput == false) { return; }
        pirulinoToccato = true;
    }
}
