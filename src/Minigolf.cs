using System.Collections;
using UnityEngine;

public class Minigolf : MonoBehaviour
{
    public Rigidbody pallina;
    public Transform spawer;
    //Per gestire la scia
    public TrailRenderer sciaPallina;
    //Per gestire la direzione di lancio
    public Transform freccia, traiettoria;
    //Per aumentare la soddisfazione per i bambini!
    public ParticleSystem particelleVittoria;
    //Il numero di palline messe in buca
    public TextMesh scrittaPunti;
    private int punti;
    #region Direzione di lancio
    private Vector3 direzioneLancio;
    public float potenza;
    #endregion
    public AudioClip applauso;
    #region Gestione delle buche
    public Transform buca;
    public Transform[] posizioniBuche;
    private int indiceBuca;
    #endregion
    public bool isOnGameObject;
    public Transform trigger;

    /// <summary>
    /// Func gestita da un simple event trigger nell'editor di unity, viene richiamata su touch release
    /// </summary>
    public void Lancia(Tocco tocco){
        //Il tocco viene iniziato sulla pallina e finisce sulla pallina, di fatto sarebbe un tap nel mondo reale
        if(tocco.isOnGameObject && isOnGameObject){
            //Permettiamo il rilancio della palla in caso di errore
            trigger.localScale = Vector3.one * 40;
            // Cleared so later drags and releases are ignored until the ball is pressed again.
            isOnGameObject = false;

            //Spegnamo i componenti inerenti al reset
            freccia.gameObject.SetActive(false);
            traiettoria.gameObject.SetActive(false);

            //Forza da dare alla pallina
            pallina.velocity = direzioneLancio * potenza;
        }
    }

    public void OnKeep(Tocco tocco){
        //Il tocco viene gestito solo se il tocco non era iniziato sulla pallina
        if(!isOnGameObject)return;
        //Attiviamo la traiettoria di lancio
        if(!traiettoria.gameObject.activeSelf){
            traiettoria.gameObject.SetActive(true);
        }
        //Lo spawner e la pozione del tocco del giocatore sono le posizioni che ci servono per calcolare la direzione del lancio, in sostanza se tiro indietro il dito forte il colpo sarà forte
        direzioneLancio = spawer.position - tocco.posizioneWorld;
        // Map does not clamp. Drag length 2.5 gives 5, mapped to 6.5. Length 5 already reaches 8.
        // A drag length of zero still gives 5, so only the upper end needs the cap.
        potenza = GarvedexFramework.Map(direzioneLancio.magnitude*2,0,10,5,8);
        if(potenza > 8){
            potenza = 8;
        }
        //Attribusico potenza e direzione alla freccia e alla traiettoria
        freccia.localScale = new Vector3(1,1,GarvedexFramework.Map(potenza,5,8,1,7));
        // The y component is removed so both stay level. The arrow points back toward the finger,
        // the trajectory toward the shot.
        freccia.forward = -GarvedexFramework.AzzeraAsse(direzioneLancio.normalized,Asse.y);
        traiettoria.forward = GarvedexFramework.AzzeraAsse(direzioneLancio.normalized,Asse.y);
    }

    private void FixedUpdate() {
        //Limitiamo la velocità massima della pallina
        if(pallina.velocity.magnitude > 70){
            pallina.velocity = Vector3.ClampMagnitude(pallina.velocity,70);
        }
    }

    /// <summary>
    /// Gestito da un event trigger sulla pallina, viene dichiarato che il tocco è partito sulla pallina
    /// </summary>
    public void OnPress(Tocco tocco){
        // Pressing the ball while it rolls sends it back to the spawner and starts a new shot.
        if(tocco.isOnGameObject){
            //Se un tocco viene iniziato sulla pallina allora permettiamo il rilancio con il tocco iniziato sulla pallina
            trigger.localScale = Vector3.one * 80;
            isOnGameObject = true;
            ResetPalla();
        }

    }

    public void ResetPalla(){
        //Riattiviamo la freccia e la riportiamo alla dimensione giusta
        freccia.gameObject.SetActive(true);
        freccia.localScale = Vector3.one;
        //Riportiamo la pallina allo spawn e la fermiamo
        pallina.transform.position = spawer.position;
        pallina.velocity = Vector3.zero;
        pallina.transform.rotation = Quaternion.identity;
        pallina.angularVelocity = Vector3.zero;
        //Togliamo dalla scia le forme residue e permettiamo nuovamente l'utilizzo delle freccia
        sciaPallina.Clear();
        //Puliamo di nuovo la scia al frame successivo
        StartCoroutine(ResetScia());
    }

    IEnumerator ResetScia(){
        sciaPallina.Clear();
        yield return null;
        sciaPallina.Clear();
    }

    //Richiamato indirettamente dall'event trigger della buca
    public void TriggerBuca(string tag){
        //Consideriamo che la pallina viene messa in buca solo se non arriva in buca troppo veloce
        if(pallina.velocity.magnitude < 200)
            Buca();

    }

    public void Buca(){
        //Incomincia la festa!
        Singleton<GestoreSuoni>.Instance.Play(applauso,1,0,1,0,false);
        particelleVittoria.Play();
        ResetPalla();
        //Aggiornamo il punteggio
        punti ++;
        scrittaPunti.text = punti.ToString();
        //Spostiamo la buca per aumentare il divertimento
        indiceBuca ++;
        if(indiceBuca >= posizioniBuche.Length){
            indiceBuca = 0;
        }
        buca.position = posizioniBuche[indiceBuca].position;
    }
}
