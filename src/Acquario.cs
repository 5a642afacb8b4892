/*
 * Runs a touch-driven aquarium. Each fish patrols sideways under a LeanTween move. A tap on the
 * glass makes nearby fish flee to a side limit, and holding on the food area drops food that
 * follows the finger and halts any fish that reach it. Update turns the single touch into press,
 * hold and release flags, handles glass and food, and then animates the water and fish blend
 * shapes. Per-fish data lives in parallel arrays indexed like pesci, and Cammina and Scappa pass
 * each fish's patrol back and forth through coroutinePesce.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Acquario : MonoBehaviour
{
    public Transform ciboTrans;
    public Transform ciboScatola;
    ParticleSystem ciboParticle;
    bool isFeeding;

    public AudioClip suonoTap;
    public AudioClip suonoCibo;

    public SkinnedMeshRenderer acquarioOndoso;
    public Material[] sfondiAcquario;
    public Material[] materiali;
    public SkinnedMeshRenderer[] pesciSkin;

    public GameObject[] pesci;
    public float[] velocitaPesci;
    public float velocitaOnde;

    public bool[] isFleeing;
    public Transform limiteDx;
    public Transform limiteSx;
    private Coroutine[] coroutinePesce;
    private Coroutine[] coroutineScappa;

    private int numTocchi = 0;

    private bool inputGiu;
    private bool inputSu;
    private bool inputOn;
    private Vector3 inputPosition;
    private Camera teleCamera;

    public LayerMask layerMaskVetro;
    public LayerMask layerMaskCibo;
   
    void Start()
    {
        teleCamera = Camera.main;
        ciboParticle = ciboTrans.GetComponent<ParticleSystem>();

        // Sized from pesci, so pesciSkin and velocitaPesci need at least as many entries;
        // isFleeing is recreated here, which replaces any inspector values.
        coroutinePesce = new Coroutine[pesci.Length];
        coroutineScappa = new Coroutine[pesci.Length];
        isFleeing = new bool[pesci.Length];

        for (int i = 0; i < pesci.Length; i++)
        {
            

            // Half the fish head toward negative x with their scene scale. The rest are flipped
            // first and head toward positive x, because a fish moving in direction d carries an
            // x-scale sign of -d.
            if (Random.value > 0.5)
            {
                coroutinePesce[i] = StartCoroutine(Cammina(i, -1));
            }
            else
            {
                CambiaScala(i, -1);
                coroutinePesce[i] = StartCoroutine(Cammina(i, 1));
            }

            pesciSkin[i].material = materiali[Random.Range(0,materiali.Length)];
        }

        
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.touchCount == 1)
        {
            var fingerTouch = Input.GetTouch(0);
            // These flags are recomputed every frame, so inputGiu and inputSu are true only on the
            // frame of the press or lift.
            inputGiu = fingerTouch.phase == TouchPhase.Began;
            inputOn = true;
            inputSu = fingerTouch.phase == TouchPhase.Ended;

            inputPosition = new Vector3(fingerTouch.position.x, fingerTouch.position.y, 0);
        }
            
        else
        {
            // A press or lift that other fingers hid is not carried over; feeding ends once every
            // finger is up.
            inputOn = false;
            inputGiu = false;
            inputSu = Input.touchCount == 0;
        }
            
        

        if (inputGiu)
        {
            Ray ray = teleCamera.ScreenPointToRay(inputPosition);
            RaycastHit hit;

            // Glass is tested first, so a spot that both layers cover counts as a glass tap and
            // does not start feeding.
            if (Physics.Raycast(ray, out hit, 100f, layerMaskVetro))
            {
                Singleton<Controller>.Instance.Vibra(7);
                Singleton<GestoreSuoni>.Instance.Play(suonoTap, 1, 0.15f, 1, 0, false);

                for (int i = 0; i < pesci.Length; i++)
                {
                    // The tap is moved to each fish's depth so the distance is measured in x and y
                    // only. The flee radius is 3 world units, and fish already fleeing are
                    // skipped.
                    Vector3 posOK = teleCamera.ScreenToWorldPoint(inputPosition);
                    posOK.z = pesci[i].transform.position.z;
                    if (Vector3.Distance(pesci[i].transform.position, posOK) < 3 && isFleeing[i] == false)
                    {
                        coroutineScappa[i] = StartCoroutine(Scappa(i, teleCamera.ScreenToWorldPoint(inputPosition).x));
                    }
                }
            }
            else if (Physics.Raycast(ray, out hit, 100f, layerMaskCibo))
            {
                isFeeding = true;
                ciboParticle.Play();
            }
        }
        if (inputOn == true && isFeeding == true)
        {
            
            float ciboX = teleCamera.ScreenToWorldPoint(inputPosition).x;
                
            // Each frame the food closes half the gap to the finger; for example, moving from x 0
            // toward 4 it goes 2, 3, 3.5.
            ciboTrans.position = new Vector3(Mathf.Lerp(ciboTrans.position.x, ciboX, 0.5f), ciboTrans.position.y, ciboTrans.position.z);

            Singleton<GestoreSuoni>.Instance.Play(suonoCibo, 1, 0.1f, 1, 1, true);
            // The box bobs ±0.5 around 0.87 at 20 rad/s, which is about 3.2 cycles per second.
            ciboScatola.localPosition = new Vector3(ciboScatola.localPosition.x, 0.87f + Mathf.Sin(Time.time*20)*0.5f, ciboScatola.transform.position.z);

            for (int i=0; i<pesci.Length; i++)
            {
                // Every frame the food is held, fish within 2 units of it on x stop and face it
                // through Mangia.
                if(Mathf.Abs(pesci[i].transform.position.x - ciboX)<2)
                {
                    Mangia(i, ciboX);
                }
            }
        }
        if (inputSu == true && isFeeding == true)
        {
            isFeeding = false;
            ciboParticle.Stop();
            // The patrol tweens paused by Mangia go on.
            for (int i = 0; i < pesci.Length; i++)
                LeanTween.resume(pesci[i]);
        }


        // (1 + sin)·50 maps the wave onto blend weights from 0 to 100; each fish uses its own
        // velocitaPesci scaled by 0.7, so each has its own rhythm.
        acquarioOndoso.SetBlendShapeWeight(0, (1+Mathf.Sin(Time.time * velocitaOnde))*50f);
        for (int i=0; i<pesci.Length; i++)
        {
            pesciSkin[i].SetBlendShapeWeight(0, (1 + Mathf.Sin(Time.time * velocitaPesci[i] * 0.7f)) * 50f);
        }
        
    }

    IEnumerator Cammina(int numeroPesce, int direzione)
    {

        // The target is ±|limiteDx.x|, so the patrol is symmetric around x = 0. The duration is
        // velocitaPesci, so larger values mean slower fish. A tween left paused by Mangia is
        // dropped.
        LeanTween.cancel(pesci[numeroPesce]);
        LeanTween.moveX(pesci[numeroPesce], Mathf.Abs(limiteDx.position.x) * direzione, velocitaPesci[numeroPesce]);
        // The wait matches the tween length, so the turn happens on arrival. The next leg is then
        // chained, and its handle replaces the old one so that Scappa always stops the current
        // leg.
        yield return new WaitForSeconds(velocitaPesci[numeroPesce]);
        CambiaScala(numeroPesce, direzione);
        coroutinePesce[numeroPesce] = StartCoroutine(Cammina(numeroPesce, direzione * -1));
        
    }

    IEnumerator Scappa(int numeroPesce, float pos)
    {
        isFleeing[numeroPesce] = true;
        // Stopping the patrol coroutine and its tween first keeps Cammina from turning or moving
        // the fish mid-flight.
        StopCoroutine(coroutinePesce[numeroPesce]);
        LeanTween.cancel(pesci[numeroPesce]);

        float distDaPercorrere = Mathf.Abs(pesci[numeroPesce].transform.position.x - limiteDx.position.x);

        // The farther of the two limits, so a fish standing on a limit does not take forever.
        if (Mathf.Abs(pesci[numeroPesce].transform.position.x - limiteSx.position.x) > distDaPercorrere)
            distDaPercorrere = Mathf.Abs(pesci[numeroPesce].transform.position.x - limiteSx.position.x);

        // la calibrazione delle posizzioni dei limiti è a 15 sx e 10 dx
        if (pesci[numeroPesce].transform.position.x < pos)
        {
            CambiaScala(numeroPesce, 1);
            // Duration is 3 / distance. For example, a fish 6 units from the farther limit flees in
            // 0.5 s.
            LeanTween.moveX(pesci[numeroPesce], limiteSx.position.x, 3f / Mathf.Abs(distDaPercorrere));
            yield return new WaitForSeconds(3f / Mathf.Abs(distDaPercorrere));
            coroutinePesce[numeroPesce] = StartCoroutine(Cammina(numeroPesce, -1));
        }
        else
        {
            CambiaScala(numeroPesce, -1);
            LeanTween.moveX(pesci[numeroPesce], limiteDx.position.x, 3f / Mathf.Abs(distDaPercorrere));
            yield return new WaitForSeconds(3f / Mathf.Abs(distDaPercorrere));
            coroutinePesce[numeroPesce] = StartCoroutine(Cammina(numeroPesce, 1));
        }
        
        
        // isFleeing is cleared only after the new patrol has started, so further glass taps cannot
        // restart a flight that is still running.
        isFleeing[numeroPesce] = false;
        
    }

    void CambiaScala(int numeroPesce, int direzione)
    {
        // Only the sign of the x scale changes and its magnitude is kept, so repeated calls with
        // the same direction have no further effect.
        pesci[numeroPesce].transform.localScale = new Vector3(Mathf.Abs(pesci[numeroPesce].transform.localScale.x) * direzione, pesci[numeroPesce].transform.localScale.y, pesci[numeroPesce].transform.localScale.z);
    }

    void Mangia(int numeroPesce, float pos)
    {
        // A fish right of the food gets the sign used for moving toward negative x, and one left
        // of it the opposite, so each turns toward the food.
        if (pesci[numeroPesce].transform.position.x >= pos)
        {
            CambiaScala(numeroPesce, 1);
        }
        else
        {
            CambiaScala(numeroPesce, -1);
        }
        // Pausing instead of cancelling lets the release handling in Update resume the same tween.
        LeanTween.pause(pesci[numeroPesce]);
    }

    
}
