/*
 * Scatters randomly chosen envelope prefabs across a rectangle. The last envelope comes from the
 * heart-envelope list, and a matching kinematic copy is shown at a reference spot as the one to
 * find. Crea builds the set once at start. Trovato plays a sound and calls Reset, whose coroutine
 * replaces only the last envelope and its reference copy with a new random pick and rescatters the
 * rest. Both paths hand the finished array to the Shake component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Classe del gioco "Angel Wings"
/// </summary>
public class EnvelopeController : MonoBehaviour
{
    public GameObject[] listaBustePrefab;
    public GameObject[] listaBusteCuorePrefab; // buste che hanno il cuore (+ 1)

    public GameObject[] listaBusteObj; 
    /// <summary>
    /// Index into listaBusteCuorePrefab shared by the scattered heart envelope and the reference
    /// copy, so the two always come from the same prefab.
    /// </summary>
    public int bustaScelta;

    public Transform limiteSu;
    public Transform limiteGiu;
    public Transform limiteDx;
    public Transform limiteSx;

    public int busteDaCreare;
    public GameObject cuore;
    public Transform postoLetteraDaCercare;
    private GameObject letteraDaCercare;
    public Shake shakeScript;

    public AudioClip suonoTrovato;
    public AudioClip suonoShake;
    public Transform container;
    public GameObject bloccoIsResetting;
    /// <summary>
    /// Running depth: each created envelope adds 0.005, so no two share a z, and Reset reuses the
    /// final value for the replacement.
    /// </summary>
    private float z;

    // Start is called before the first frame update
    void Start()
    {
        Crea();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Crea le buste per il gioco e appoggia la lettera da cercare
    /// </summary>
    void Crea()
    {
        // The int overload of Random.Range excludes the maximum, so with 4 heart prefabs this
        // yields 0 to 3.
        bustaScelta = Random.Range(0, listaBusteCuorePrefab.Length);
        listaBusteObj = new GameObject[busteDaCreare];
        for(int i = 0; i < busteDaCreare; i++)
        {
            int prefab = Random.Range(0, listaBustePrefab.Length);
            z += 0.005f;
            Vector3 pos = new Vector3(Random.Range(limiteSx.position.x, limiteDx.position.x), Random.Range(limiteGiu.position.y, limiteSu.position.y), z);
            Quaternion orientazione = Quaternion.Euler(0, 0, Random.Range(0f, 360f));
            // Only the last slot (index busteDaCreare - 1) gets the heart envelope, and Reset
            // relies on it being at that index.
            if (i != (busteDaCreare -1))
            {

                listaBusteObj[i] = Instantiate(listaBustePrefab[prefab], pos, orientazione);
            }

            else
            {
                listaBusteObj[i] = Instantiate(listaBusteCuorePrefab[bustaScelta], pos, orientazione);
                letteraDaCercare = Instantiate(listaBusteCuorePrefab[bustaScelta], postoLetteraDaCercare.position, Quaternion.identity);
                // The reference copy is made kinematic so physics does not move it off its marker.
                letteraDaCercare.GetComponent<Rigidbody>().isKinematic = true;
                letteraDaCercare.transform.SetParent(postoLetteraDaCercare);
            }
            listaBusteObj[i].transform.SetParent(container);
        }
        shakeScript.SetRigidbody(listaBusteObj);
        // Every prefab in both lists is switched off once the instances exist, so clones made from
        // them afterwards start inactive.
        for(int i = 0; i<listaBustePrefab.Length;i++)
        {
            listaBustePrefab[i].SetActive(false);
        }
        for (int i = 0; i<listaBusteCuorePrefab.Length; i++)
        {
            listaBusteCuorePrefab[i].SetActive(false);
        }
    }

    /// <summary>
    /// Resetta la posizione delle buste e della lettera da cercare
    /// </summary>
    public void Reset()
    {
        StartCoroutine(ResetCoroutine());
    }
    
    IEnumerator ResetCoroutine()
    {
        bloccoIsResetting.SetActive(true);
        // The wait is realtime, so it still ends when Time.timeScale is zero; bloccoIsResetting
        // stays on for that second.
        yield return new WaitForSecondsRealtime(1);
        Destroy(listaBusteObj[listaBusteObj.Length - 1]);
        Destroy(letteraDaCercare);
        bustaScelta = Random.Range(0, listaBusteCuorePrefab.Length);
        Vector3 pos = new Vector3(Random.Range(limiteSx.position.x, limiteDx.position.x), Random.Range(limiteGiu.position.y, limiteSu.position.y), z);
        Quaternion orientazione = Quaternion.Euler(0, 0, Random.Range(0f, 360f));
        listaBusteObj[listaBusteObj.Length - 1] = Instantiate(listaBusteCuorePrefab[bustaScelta], pos, orientazione);
        listaBusteObj[listaBusteObj.Length - 1].transform.SetParent(container);
        letteraDaCercare = Instantiate(listaBusteCuorePrefab[bustaScelta], postoLetteraDaCercare.position, Quaternion.identity);
        letteraDaCercare.GetComponent<Rigidbody>().isKinematic = true;
        letteraDaCercare.transform.SetParent(postoLetteraDaCercare);
        // These calls are needed because Crea deactivated the heart prefabs, so the new clones
        // would otherwise stay hidden.
        letteraDaCercare.SetActive(true);
        listaBusteObj[listaBusteObj.Length - 1].SetActive(true);


        // The loop stops one before the end, skipping the just-created heart envelope; the others
        // keep their z and have their velocities cleared so they settle where placed.
        for (int i = 0; i < listaBusteObj.Length - 1; i++)
        {
            listaBusteObj[i].transform.position = new Vector3(Random.Range(limiteSx.position.x, limiteDx.position.x), Random.Range(limiteGiu.position.y, limiteSu.position.y), listaBusteObj[i].transform.position.z);
            Rigidbody rb = listaBusteObj[i].GetComponent<Rigidbody>();
            rb.angularVelocity = Vector3.zero;
            rb.velocity = Vector3.zero;


        }
        // Called again because the last array element is now a new object.
        shakeScript.SetRigidbody(listaBusteObj);
        bloccoIsResetting.SetActive(false);
    }

    public void Trovato()
    {
        Debug.Log("Trovato!");
        Singleton<GestoreSuoni>.Instance.Play(suonoTrovato, 1f, 0f, 1f, 0, false);
        Reset();
    }

    public void RumoreShake()
    {
        Singleton<GestoreSuoni>.Instance.Play(suonoShake,1f,0.1f,0.5f,1,true);
    }
}
