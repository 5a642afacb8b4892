/*
 * Runs a lawn-mowing scene: Start places the camera, then a coroutine fills the rectangle between
 * angoloAltoSx and angoloBassoDx with jittered grass blades and tweens the camera to its final
 * position before setting inizializzato. Muovi, fed Tocco input, moves the shears to the finger,
 * spins the wheels and drags the mower mesh after them, and Emetti marks a cut with particles, a
 * pitch bump and a vibration window. Update decays those effects, refreshes the score text once a
 * second and regrows the lawn once filiTagliati reaches the blade count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TagliaErba : MonoBehaviour
{
    public Transform cesoie;
    public Transform mesh;
    public float damping;

    public GameObject prefab;
    public Transform containerFili;
    public Transform angoloAltoSx;
    public Transform angoloBassoDx;
    public float gapTraRighe;
    public float distanzaTraFili;

    private int numeroFili;
    public GameObject[] fili;

    public int filiTagliati;
    public Transform[] ruote;

    public ParticleSystem particelleErba;
    private Controller controller;

    private bool isCutting;
    private float timerIsCutting;
    private float timerVibrazione;
    private float deltaTime;

    public AudioSource altoparlante;
    public float volumeMinimo;
    public float volumeMassimo;

    public TextMesh scrittaPunti;
    private float intervalloUpdateScritta = 1;

    private float metriTagliati = 0;
    private float timerUpdateScritta;

    public bool inizializzato;

    public Transform posizioneCameraFinale;
    public Transform posizioneCameraIniziale;
    public Transform telecamera;

    // Start is called before the first frame update
    void Start()
    {
        telecamera.position = posizioneCameraIniziale.position;
        controller = Singleton<Controller>.Instance;
        GeneraPrato();
    }

    [ContextMenu("GeneraPrato")]
    public void GeneraPrato()
    {
        StartCoroutine(GeneraPratoCoroutine());
    }

    IEnumerator GeneraPratoCoroutine()
    {
        numeroFili = 0;
        // Counting first sizes fili exactly, and the filling loop repeats the same float steps to
        // match it; a 10 × 5 area with 0.5 spacing both ways gives 20 × 10 = 200 blades.
        for (float j = angoloAltoSx.position.z; j > angoloBassoDx.position.z; j -= gapTraRighe)
        {
            for (float i = angoloAltoSx.position.x; i < angoloBassoDx.position.x; i += distanzaTraFili)
            {
                numeroFili++;
            }
        }

        int contatoreFili = 0;
        fili = new GameObject[numeroFili];
        for (float j = angoloAltoSx.position.z; j > angoloBassoDx.position.z; j -= gapTraRighe)
        {
            for (float i = angoloAltoSx.position.x; i < angoloBassoDx.position.x; i += distanzaTraFili)
            {
                // Each blade is offset by a random amount up to distanzaTraFili on both x and z.
                fili[contatoreFili] = Instantiate(prefab, new Vector3(i + Random.Range(0, distanzaTraFili), containerFili.position.y, j + Random.Range(0, distanzaTraFili)), Quaternion.identity);
                fili[contatoreFili].transform.SetParent(containerFili);
                contatoreFili++;
                // Yielding every 50 blades spreads the instantiation over frames; 200 blades take
                // four yields.
                if(contatoreFili % 50 == 0)
                {
                    yield return 0;
                }
            }
        }

        LeanTween.move(telecamera.gameObject, posizioneCameraFinale.position, 0.5f);
        inizializzato = true;
        yield return 0;
    }

    public void Muovi(Tocco tocco)
    {
        // Input is ignored until every blade is placed and the camera tween has started.
        if(!inizializzato)
        {
            return;
        }
        cesoie.position = tocco.posizioneWorld;

        for (int i = 0; i < ruote.Length; i++)
        {
            ruote[i].Rotate(Vector3.right, Time.deltaTime * 20000 * tocco.deltaWorld.magnitude, Space.Self);
        }

        Vector3 mesh2Wheel = cesoie.position - mesh.position;
        
        // The mesh follows only when more than 0.8 units behind; its step is the distance passed
        // through GarvedexFramework.Map with ranges 0–13 and 0–5, times 10 and deltaTime.
        if(mesh2Wheel.magnitude > 0.8f)
        {
            mesh.Translate((cesoie.position - mesh.position).normalized * Time.deltaTime * GarvedexFramework.Map(Vector3.Distance(cesoie.position, mesh.position), 0, 13, 0, 5) * 10, Space.World);
            altoparlante.volume = volumeMassimo;
        }
    }



    // Update is called once per frame
    void Update()
    {
        deltaTime = Time.deltaTime; 
        if (isCutting)
        {
            timerIsCutting += deltaTime;
            if (timerIsCutting > 0.5f)
            {
                isCutting = false;
                timerIsCutting = 0;
            }

          

            // While cutting, a vibration fires every 0.25 seconds; isCutting lapses 0.5 seconds
            // after the last Emetti.
            timerVibrazione += deltaTime;
            if (timerVibrazione > 0.25f)
            {
                controller.Vibra(3);
                timerVibrazione = 0;
            }
        }
        timerUpdateScritta += deltaTime;
        if (timerUpdateScritta >= intervalloUpdateScritta)
        {
            timerUpdateScritta = 0;
            scrittaPunti.text = ((int)metriTagliati).ToString();
        }

        // The 1.4 pitch set by Emetti drops by one per second and is clamped at 1, so it settles
        // after about 0.4 seconds without further cuts.
        if (altoparlante.pitch >= 1)
        {
            altoparlante.pitch -= deltaTime;
        }

        if(altoparlante.pitch < 1)
        {
            altoparlante.pitch = 1;
        }

        altoparlante.volume = Mathf.Lerp(altoparlante.volume, volumeMinimo, deltaTime);

        // Within 0.2 units the mesh keeps its rotation; otherwise it slerps toward facing the
        // shears at damping × 2 per second.
        if ((cesoie.position - mesh.position).magnitude > 0.2f)
        {
            Quaternion lookToTarget = Quaternion.LookRotation(cesoie.position - mesh.position);
            mesh.rotation = Quaternion.Slerp(mesh.rotation, lookToTarget, deltaTime * damping * 2);
        }

        if(filiTagliati >= numeroFili)
        {
            ResetPrato();
        }
    }

    public void ResetPrato()
    {
        // Zeroing the count before the delay stops Update from starting another reset on each
        // frame of the wait.
        filiTagliati = 0;
        StartCoroutine(ResetPratoCoroutine());
    }

    IEnumerator ResetPratoCoroutine()
    {
        // After a 0.5 s real-time wait, every blade is reactivated below ground at y −1.25 and the
        // container rises back to y 0 over one second.
        yield return new WaitForSecondsRealtime(0.5f);
        containerFili.position = new Vector3(containerFili.position.x, -1.25f, containerFili.position.z);
        for (int i = 0; i < fili.Length; i++)
        {
            fili[i].SetActive(true);
        }
        LeanTween.moveY(containerFili.gameObject, 0, 1);
        
        yield break;
    }


    public void Emetti(bool val)
    {
        isCutting = true;
        timerIsCutting = 0;
        particelleErba.Play();
        altoparlante.pitch = 1.4f;

        // Each call adds 0.001, so the displayed integer rises by one per 1000 calls.
        metriTagliati += 0.001f;
    }
}
