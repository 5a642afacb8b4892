/*
 * A pencil sharpener is driven by a circular finger drag: Gira measures each step's angle around
 * centroAngolo, turns the pencil and adds forward turning to girataAttuale. That total sets the
 * pencil's length, shadow and camera position in Update. When it reaches maxGirata, TogliMatita
 * starts a loop: pencil out, camera back, MatitaTolta resets the length, then MettiMatita inserts
 * a new pencil.
 */
using UnityEngine;

public class Matita : MonoBehaviour
{
    public Transform manico;
    public Transform ombraMatita;
    public Transform containerMatita;
    [Range(0.6f,4f)]
    public float lunghezza;
    public float sogliaTempera = 10;
    public ParticleSystem particelle;
    public AudioClip[] suoniTempera;
    public Transform centroAngolo;
    public float modificatoreRotazione;
    public float deltaTocco;
    public Tocco oldTocco;
    public float oldDeltaTocco;
    public float angolo;
    public float maxGirata;
    public float girataAttuale;
    public bool matitaInserita;
    private float angoloTempera;
    public Transform telecamera;
    public Transform posCameraInizio, posCameraFine;
    public TextMesh scrittaPunti;
    public int matiteAppuntite;
    [Header("Posizioni")]
    public Transform matitaNelTemperino;
    [Header("Posizioni")]
    public Transform matitaFuoriDalTemperino;
    public float velocitaInserimento;
    public float velocitaUscita;
    public AnimationCurve curvaInserimento, curvaUscita;
    #region Istruzioni
    private bool istruzioniAttive = true;
    public GameObject istruzioni;
    [Range(0,1)]
    public float lunghezzaNormalizzata = 1;
    #endregion
        // Update is called once per frame
    void Update()
    {
        if(matitaInserita){
            manico.localScale = new Vector3(manico.localScale.x,manico.localScale.y,lunghezza);
            // The shadow keeps a quarter of the pencil's length, matching the 4 to 1 reset in
            // MatitaTolta.
            ombraMatita.localScale = new Vector3(manico.localScale.x,manico.localScale.y,lunghezza * 0.25f);
            // The camera moves from the start to the end point as the pencil gets shorter.
            telecamera.position = Vector3.Lerp(posCameraInizio.position,posCameraFine.position,lunghezzaNormalizzata);
        }
    }

    /// <summary>
    /// Turning is summed until it reaches sogliaTempera; then feedback plays and the sum drops to
    /// 0, losing any excess. With the default 10, steps of 8 and 5 reach 13, fire once and start
    /// again from 0.
    /// </summary>
    void Tempera(float angle){
        angoloTempera += angle;
        if(angoloTempera >= sogliaTempera){
            Singleton<Controller>.Instance.Vibra(9);
            angoloTempera = 0;
            particelle.Play();
            Singleton<GestoreSuoni>.Instance.Play(suoniTempera[Random.Range(0,suoniTempera.Length)],1,0.1f,1,waitForComplete:true);
        }
    }

    public void Tocca(Tocco tocco){
        oldTocco = tocco;
    }

    public void Gira(Tocco tocco){
        if(!matitaInserita)return;

        //A quanti gradi il tocco è rispetto al centro della matita
        deltaTocco = Vector3.SignedAngle(centroAngolo.up,tocco.posizioneWorld - centroAngolo.position,centroAngolo.forward);
        if(oldTocco != null){
            //Differenza fra posizione attuale e precedente
            angolo = -(deltaTocco - oldDeltaTocco);
            //Correzione angolo in caso di rotazioni a 180gradi
            if(Vector3.Dot(tocco.posizioneWorld - centroAngolo.position, oldTocco.posizioneWorld - centroAngolo.position) < 0){
                angolo *= -1;
            }
            //Ruotate la matita
            containerMatita.Rotate(Vector3.forward * -angolo * modificatoreRotazione);
        }
        //Gestione della tempera
        if(angolo > 0 && angolo < 30){
            girataAttuale += angolo;
            //Istruzioni
            if(girataAttuale > 1000 && istruzioniAttive){
                LeanTween.scale(istruzioni,Vector3.zero,0.3f).setEase(curvaInserimento);
                istruzioniAttive = false;
            }

            // For example, with maxGirata 2000 and girataAttuale 1000 the normalized value is 0.5
            // and the length is Lerp(4, 0.6, 0.5) = 2.3.
            girataAttuale = Mathf.Clamp(girataAttuale,0,maxGirata);
            lunghezzaNormalizzata = girataAttuale/maxGirata;
            lunghezza = Mathf.Lerp(4,0.6f,lunghezzaNormalizzata);
            if(girataAttuale >= maxGirata){
                TogliMatita();
            }else{
                Tempera(angolo);
            }
        }
        oldDeltaTocco = deltaTocco;
        oldTocco = tocco;
    }

    public void MettiMatita(){
        // matitaInserita only becomes true when the move ends, so Gira ignores touches while the
        // pencil is entering.
        LeanTween.move(containerMatita.gameObject,matitaNelTemperino,velocitaInserimento).setEase(curvaInserimento).setOnComplete(MatitaMessa);
    }

    private void MatitaMessa(){
        matitaInserita = true;

    }

    public void TogliMatita(){
        LeanTween.move(containerMatita.gameObject,matitaFuoriDalTemperino,velocitaUscita*2).setEase(curvaUscita).setOnComplete(MatitaTolta);
        // It is cleared right away, before the tween ends, so no more turning is counted on the
        // pencil that is leaving.
        matitaInserita = false;
        matiteAppuntite ++;
    }

    private void MatitaTolta(){
        // When the camera has returned, MettiMatita inserts the next pencil, which closes the
        // loop.
        LeanTween.move(telecamera.gameObject,posCameraInizio,velocitaUscita).setEase(curvaUscita).setOnComplete(MettiMatita);
        manico.localScale = new Vector3(manico.localScale.x,manico.localScale.y,4);
		ombraMatita.localScale = new Vector3(manico.localScale.x,manico.localScale.y,1);
        lunghezzaNormalizzata = 0;
        lunghezza = 4;
        girataAttuale = 0;
        scrittaPunti.text = string.Empty + matiteAppuntite;
    }
}
