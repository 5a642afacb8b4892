/*
 * Drives a ball that a finger stretches and then flings. EntraTocco, Deforma and EsciTocco receive
 * Tocco events and set the per-finger flags toccoOn_0 and toccoOn_1. Deforma bends the blend
 * shapes from the touch positions, and releasing a finger past the stretch threshold gives the
 * container's Rigidbody a velocity and sets isFliyng. Update reads those flags each frame to pick
 * the matcap texture and audio volume, and once timerRitorno runs out it ends the flight and
 * brings the ball back.
 */
using UnityEngine;

public class StretchBall : MonoBehaviour
{
    public Transform palla;
    public Transform pallaContainer;
    public Transform centro;
    public SkinnedMeshRenderer meshPalla;
    public float potenzaFrizione = 2;
    public Material materiale;
    public Texture2D textureSpaventata;
    public Texture2D textureDorme;
    public AudioSource myAudio;

    public float velocitaAllungamento;
    public float distanzaRitorno;

    public float maxTimerRitorno;
    /// <summary>
    /// Counts down from maxTimerRitorno after a launch; until it reaches zero the ball flies with
    /// no damping or recall.
    /// </summary>
    private float timerRitorno;
    public bool isFliyng;
    public float allungamento;
    private Rigidbody pallaContainerRigid;

    public float maxVelocita = 20;
    // Start is called before the first frame update
    void Start()
    {
        pallaContainerRigid = pallaContainer.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // Recomputed every frame from the finger flags, so a value set on this public field from
        // outside lasts only until the next Update.
        isDeforming = toccoOn_0 || toccoOn_1;
        if (!isDeforming)
        {
            if (!isFliyng)
            {
                materiale.SetTexture("_MatCap", textureDorme);
            }

            if (timerRitorno > 0)
            {
               
                timerRitorno -= Time.deltaTime;
            }
            else
            {
                // Inside the return radius the velocity is damped; outside it the ball is stopped
                // and eased back to the world origin. Either way the flight ends.
                if (Vector3.Distance(pallaContainer.position, centro.position) < distanzaRitorno)
                {
                    isFliyng = false;
                    pallaContainerRigid.velocity = Vector3.Lerp(pallaContainerRigid.velocity, Vector3.zero, Time.deltaTime * potenzaFrizione);
                }
                else
                {
                    isFliyng = false;
                    pallaContainerRigid.velocity = Vector3.zero;
                    pallaContainer.position = Vector3.Lerp(pallaContainer.position, Vector3.zero, Time.deltaTime * 12);
                }
            }
            // With no finger down both blend shapes decay toward zero; at 60 fps each frame closes
            // about a fifth of the gap (1/60 × 12).
            meshPalla.SetBlendShapeWeight(0, Mathf.Lerp(meshPalla.GetBlendShapeWeight(0), 0, Time.deltaTime * 12));
            meshPalla.SetBlendShapeWeight(1, Mathf.Lerp(meshPalla.GetBlendShapeWeight(1), 0, Time.deltaTime * 12));
        }

        if (!isFliyng)
        {
            if (allungamento < 0.5f || !isDeforming)
            {
                materiale.SetTexture("_MatCap", textureDorme);
                myAudio.volume = 0;
            }
        }
        // Uses the same 0.5 stretch threshold as the launch test in EsciTocco; while stretching,
        // volume grows with the stretch, e.g. allungamento 4 gives 0.2, and in flight it fades
        // instead.
        if (isFliyng || (allungamento > 0.5f && isDeforming))
        {
            materiale.SetTexture("_MatCap", textureSpaventata);
            if (!isFliyng)
            {
                myAudio.volume = allungamento / 20;
            }
            else
            {
                myAudio.volume = Mathf.Lerp(myAudio.volume, 0, Time.deltaTime * 3);
            }
        }
    }

    public bool isDeforming;
    public bool toccoOn_0;
    public bool toccoOn_1;
    private Vector3 posizioneTocco1;
    private Vector3 posizioneTocco2;

    public void Deforma(Tocco tocco)
    {
        // Touch input is ignored for the whole flight, until Update clears isFliyng.
        if(isFliyng)
        {
            return;
        }
        if (toccoOn_0 && tocco.indiceTocco == 1)
        {
            toccoOn_1 = true;
        }

        // Single-finger stretch: the container is pinned to centro and turned toward the finger,
        // and the distance drives blend shape 0; a finger 3.2 units from centro gives allungamento
        // 2 and weight 80.
        if ((toccoOn_0 && !toccoOn_1) || (!toccoOn_0 && toccoOn_1))
        {
            posizioneTocco1 = tocco.posizioneWorld;
            allungamento = (Vector3.Distance(centro.position, tocco.posizioneWorld) / 1.6f);

            pallaContainer.LookAt(tocco.posizioneWorld, Vector3.forward);
            pallaContainer.position = centro.position;
            meshPalla.SetBlendShapeWeight(0, allungamento * 40);
            meshPalla.SetBlendShapeWeight(1, Mathf.Lerp(meshPalla.GetBlendShapeWeight(1), 0, Time.deltaTime * 30));
        }
        // Two-finger stretch: each finger updates its own stored position, blend shape 1 follows
        // their separation (2 units gives 24), and the container eases toward their midpoint.
        if (toccoOn_0 && toccoOn_1)
        {
            if (!toccoOn_1)
            {
                return;
            }

            if (tocco.indiceTocco == 0)
            {
                posizioneTocco1 = tocco.posizioneWorld;
            }
            if (tocco.indiceTocco == 1)
            {
                posizioneTocco2 = tocco.posizioneWorld;
            }
            Vector3 centroTocchi = Vector3.Lerp(posizioneTocco1, posizioneTocco2, 0.5f);
            allungamento = Vector3.Distance(posizioneTocco1, posizioneTocco2);
            meshPalla.SetBlendShapeWeight(0, 0);
            meshPalla.SetBlendShapeWeight(1, allungamento * 12);

            pallaContainer.LookAt(posizioneTocco1, Vector3.forward);
            pallaContainer.position = Vector3.Lerp(pallaContainer.position, centroTocchi, Time.deltaTime * 12);
        }
    }

    public void EntraTocco(Tocco tocco)
    {
        Debug.Log(tocco.indiceTocco);
        if (isFliyng)
        {
            return;
        }

        if (tocco.indiceTocco == 0)
        {
            toccoOn_0 = true;
        }
        if (tocco.indiceTocco == 1)
        {
            toccoOn_1 = true;
        }
    }
    
    public void EsciTocco(Tocco tocco)
    {
        // Lifting either finger clears both flags, so the finger still down does not fall back to
        // single-finger stretching until a flag is set again.
        if (tocco.indiceTocco == 0)
        {
            if (toccoOn_1)
            {
                toccoOn_1 = false;
            }

            if (toccoOn_0 && allungamento > 0.5)
            {
                // Launch speed is 30 per unit of stretch, capped: allungamento 0.6 gives 18, while
                // 1.0 gives 30 and is cut to maxVelocita (20 by default). The direction runs from
                // the finger back through centro.
                float velocita = allungamento * 30;
                if (velocita > maxVelocita)
                {
                    velocita = maxVelocita;
                }
                pallaContainerRigid.velocity = (centro.position - posizioneTocco1).normalized * velocita;
                isFliyng = true;
                timerRitorno = maxTimerRitorno;
                allungamento = 0;
            }
            toccoOn_0 = false;
        }
        if (tocco.indiceTocco == 1)
        {
            if (toccoOn_0)
            {
                toccoOn_0 = false;
            }

            if (toccoOn_1 && allungamento > 0.5)
            {
                float velocita = allungamento * 30;
                if (velocita > maxVelocita)
                {
                    velocita = maxVelocita;
                }
                pallaContainerRigid.velocity = (centro.position - posizioneTocco2).normalized * velocita;
                isFliyng = true;
                timerRitorno = maxTimerRitorno;
                allungamento = 0;
            }
            toccoOn_1 = false;
        }
    }

}
