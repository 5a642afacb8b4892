/*
 * Cuts a carrot one piece per call. Each cut releases the next piece's rigidbody with a random
 * sideways and upward push, plays sound, vibration and animation, and moves the camera forward.
 * Once enough pieces are released, a second coroutine scores a point and returns the camera to its
 * start. It then animates the old carrot out, destroys it and slides a fresh prefab in. canSlice
 * stays false until the new carrot is seated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Carota : MonoBehaviour
{

    public bool isSlicing;
    public AudioClip suonoTaglio;
    public Animation animazione;
    /// <summary>
    /// Index of the next piece in pezziCarota to release, and the count of cuts on the current
    /// carrot.
    /// </summary>
    public int tagli;
    public Transform telecamera;
    private Vector3 posizioneIniziale;
    public bool canSlice;
    public GameObject prefabCarota;
    public Transform posizioneCarotaSeduta, posizioneCarotaEntra, posizioneCarotaEsce;
    public GameObject carota;
    public CarotaPezzi scriptCarota;
    public TextMesh scrittaPunti;
    public int punti;

    void Start()
    {
        posizioneIniziale = telecamera.position;
    }


    void Update()
    {
        
    }

    public void Affetta()
    {
        // Cuts are ignored while a carrot is being replaced or a previous cut's 0.1 second
        // coroutine is still running.
        if (!canSlice) return;
        if (!isSlicing)
        {
            StartCoroutine(AffettaCoroutine());
        }
    }

    IEnumerator AffettaCoroutine()
    {
        isSlicing = true;
        Singleton<Controller>.Instance.Vibra(10);
        Singleton<GestoreSuoni>.Instance.Play(suonoTaglio);
        animazione.Stop();
        animazione.Play();
        scriptCarota.pezziCarota[tagli].isKinematic = false;
        scriptCarota.pezziCarota[tagli].velocity = new Vector3(Random.Range(-4f, 4f), Random.Range(0f, 4f), 0);
        tagli++;
        // The last piece is never released. With 5 pieces, cuts free indices 0 to 3, and the
        // fourth cut makes tagli 4, which is at least 5 - 1, so replacement starts.
        if (tagli >= scriptCarota.pezziCarota.Length - 1)
        { 
            Rigenera();
        }
        yield return new WaitForSecondsRealtime(0.1f);
        // Each cut moves the camera 0.62 further along z, which follows the shrinking carrot.
        LeanTween.moveZ(telecamera.gameObject, telecamera.position.z + 0.62f, 0.1f);
        isSlicing = false;
    }
    void Rigenera()
    {
        StartCoroutine(RigeneraCoroutine());
    }
    IEnumerator RigeneraCoroutine()
    {
        yield return new WaitForSecondsRealtime(0.1f);
        tagli = 0;
        canSlice = false;
        punti++;
        scrittaPunti.text = "" + punti;
        
        // Cancelling first stops forward camera tweens from competing with the move back to the
        // saved starting z.
        LeanTween.cancel(telecamera.gameObject);
        LeanTween.moveZ(telecamera.gameObject, posizioneIniziale.z, 0.5f);
        LeanTween.move(carota, posizioneCarotaEsce, 0.5f);
        LeanTween.scale(carota, Vector3.zero, 0.5f);
        // Freezing and disabling colliders keeps the pieces from falling or colliding while the
        // carrot shrinks away.
        for (int i = 0; i < scriptCarota.pezziCarota.Length; i++)
        {
            scriptCarota.pezziCarota[i].GetComponent<Rigidbody>().isKinematic = true;
            scriptCarota.pezziCarota[i].GetComponent<MeshCollider>().enabled = false;
        }
        yield return new WaitForSecondsRealtime(0.5f);
        Destroy(carota);
        carota = Instantiate(prefabCarota, posizioneCarotaEntra.position, Quaternion.Euler(0, 180, 0));
        carota.transform.SetParent(transform);
        // The old reference points at a destroyed object, so later cuts and Shake must use the new
        // carrot's pieces.
        scriptCarota = carota.gameObject.GetComponent<CarotaPezzi>();
        carota.SetActive(true);
        
        LeanTween.move(carota, posizioneCarotaSeduta, 0.3f);
        yield return new WaitForSecondsRealtime(0.3f);
        canSlice = true;
    }

    public void Shake()
    {
        for (int i = 0; i < scriptCarota.pezziCarota.Length; i++)
        {
            scriptCarota.pezziCarota[i].GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-8f, 8f), Random.Range(-8f, 8f), Random.Range(-8f, 8f));
        }
    }
}
