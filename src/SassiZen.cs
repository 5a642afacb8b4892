/*
 * Runs a stone stacking toy. Start instantiates numeroSassi stones, spreading the work one per
 * frame, then fades the tutorial and drops the first stone. Update drops the next stone whenever
 * the last one has fallen more than one unit below the spawn point. A grabbed stone loses gravity,
 * and during the drag OnKeep steers it by setting its velocity toward the touch point, keeping the
 * offset captured in OnBeginDrag. LasciaPietra restores gravity, and Shake throws every active
 * stone except the held one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SassiZen : MonoBehaviour
{


    public float potenzaDrag=2;

    public float velocitaRotazione = 1;



    Pietra pietraPresa;
    public int pietreMesse, numeroSassi = 10;
    public GameObject[] sassi;
    public Transform posizionePietraCielo;
    public Transform posizioneIniziale;

    [Header("References")]
    public GameObject scrittaTutorial;
    public SpriteRenderer sassiZenTutorial;
    public Mesh[] meshSassi;
    public Mesh[] colliderSassi;
    public GameObject sassoPrefab;
    public Transform containerSassi;

    Vector3 offsetTocco;
    bool dragIniziato;

    // Use this for initialization
    IEnumerator Start()
    {
        

        sassi = new GameObject[numeroSassi];

        for (int i = 0; i < numeroSassi; i++)
        {
            sassi[i] = Instantiate(sassoPrefab, Vector3.zero, Quaternion.identity);
            sassi[i].transform.SetParent(containerSassi);
            // Yielding null spreads the instantiation over frames, one stone each.
            yield return null;
        }
        LeanTween.alpha(sassiZenTutorial.gameObject, 0, 1.5f);
        yield return new WaitForSeconds(0.9f);
        LeanTween.scale(scrittaTutorial, Vector3.one, 0.5f);
        yield return new WaitForSeconds(0.3f);
        EntraPietra();
    }

    // Update is called once per frame
    void Update()
    {
        if (pietreMesse != 0)
        {
            // pietreMesse minus one is the most recently spawned stone. With a spawn point at y
            // 10, the next stone enters once this one is below 9.
            Vector3 posPietra = sassi[pietreMesse - 1].transform.position;

            if (posPietra.y < posizionePietraCielo.position.y - 1)
            {
                EntraPietra();
            }
        }
    }



    public float potenzaShake = 2;
    public void Shake()
    {
        for (int i = 0; i < sassi.Length; i++)
        {
            // Inactive stones and the held stone are left untouched.
            if (sassi[i].activeSelf && sassi[i].GetComponent<Pietra>() != pietraPresa)
            {
                sassi[i].GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-potenzaShake, potenzaShake), Random.Range(-potenzaShake, potenzaShake), 0);

            }
        }
    }

    int oldRandomPietra = -1;
    public void EntraPietra()
    {
        // At most numeroSassi stones ever come in.
        if (pietreMesse >= numeroSassi) { return; }
        sassi[pietreMesse].transform.position = posizionePietraCielo.position;

        sassi[pietreMesse].transform.localScale = Vector3.zero;

        sassi[pietreMesse].SetActive(true);

        int randomPietra = Random.Range(0, 4);
        // The shape index runs from 0 to 3 and never repeats the previous stone's shape.
        while (randomPietra == oldRandomPietra)
        {
            randomPietra = Random.Range(0, 4);
        }
        oldRandomPietra = randomPietra;
        sassi[pietreMesse].GetComponent<Pietra>().CreaSasso(randomPietra, this);
        LeanTween.scale(sassi[pietreMesse], Vector3.one, 0.25f);
        // pietreMesse both counts the spawned stones and indexes the next one to spawn.
        pietreMesse++;
    }

    public void PrendiPietra(Pietra pietra)
    {
        // This hides the tutorial text when the first stone is grabbed while it is the only one
        // spawned.
        if (pietreMesse == 1)
        {
            LeanTween.scale(scrittaTutorial, Vector3.zero, 0.2f);
        }
        pietra.myRigid.isKinematic = false;
        pietraPresa = pietra;
        // Gravity is off and spin is cleared while the stone is held, so only OnKeep's velocity
        // moves it.
        pietraPresa.myRigid.useGravity = false;
        pietraPresa.myRigid.angularVelocity = Vector3.zero;
        Debug.Log("Presa");

    }



    public void LasciaPietra()
    {
        if (pietraPresa)
        {
            pietraPresa.myRigid.useGravity = true;
            pietraPresa = null;
            dragIniziato = false;
        }
    }

    public void OnBeginDrag(Tocco tocco)
    {
        if (pietraPresa)
        {
            // The offset keeps the spot where the stone was grabbed under the finger, instead of
            // snapping the stone's centre to the touch.
            offsetTocco = GarvedexFramework.AzzeraAsse(tocco.posizioneWorld - pietraPresa.myRigid.position, Asse.z);
            dragIniziato = true;
        }

    }



    public void OnKeep(Tocco tocco)
    {
        if (pietraPresa && dragIniziato)
        {
            // Beyond 0.1 units, velocity is the remaining gap times potenzaDrag. With potenzaDrag
            // 2, a gap of 0.5 gives speed 1 toward the target.
            if (GarvedexFramework.AzzeraAsse(tocco.posizioneWorld - offsetTocco - pietraPresa.myRigid.position, Asse.z).magnitude > 0.1)
            {
                pietraPresa.myRigid.velocity = GarvedexFramework.AzzeraAsse(tocco.posizioneWorld - offsetTocco - pietraPresa.myRigid.position, Asse.z) * potenzaDrag;
            }
            else
            {
                // Close to its target point the stone slows by 5% each call instead of shaking around.
                pietraPresa.myRigid.velocity *= 0.95f;
            }

        }

    }



}
