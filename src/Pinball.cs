/*
 * Runs a touch-driven pinball table. Each frame Update sorts new touches into the left or right
 * half of the screen, sets toccoSx and toccoDx, and drives both flipper hinge motors up or down
 * from those flags. When the ball drops below lineaMorte, Perdi takes 10 points and relaunches the
 * ball from the spawner. Bumper and target scripts call AddPunti and PrendiObiettivo, which
 * refresh the score text with a squash tween and move the target to another random spot. Start
 * stores the camera's rest position, which Tilt shakes around.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pinball : MonoBehaviour {

    public int punteggio;
    public TextMesh scrittaPunti;

    public HingeJoint2D braccioSx,braccioDx;
    public float potenzaAlzata,potenzaRitorno;

    public Transform pallina;
    public Rigidbody2D pallinaRigid;
    public Transform spawner;
    public Transform lineaMorte;

    public Transform telecamera;
    public float potenzaShake = 1f;
    public int frameShake = 20;

    public Transform obiettivo;
    public Transform[] posizioniObiettivo;
    /// <summary>
    /// Index into posizioniObiettivo of the target's current spot. It starts at 0, so the first
    /// SpawnaObiettivo call never picks index 0.
    /// </summary>
    private int indiceObiettivo;

    public ParticleSystem particelle;

    /// <summary>
    /// Set in Start. TiltCoroutine offsets from this position and ends on it, so repeated shakes do
    /// not pile up offsets.
    /// </summary>
    private Vector3 posTelecameraIniziale;

    public AudioClip suonoBumper;
    public AudioClip suonoMorte;
    public AudioClip suonoLancio;
    public AudioClip suonoShake;
    public AudioClip suonoObiettivo;
    public AudioClip suonoBraccio;


    public bool toccoSx = false;
    public bool toccoDx = false;
    // Finger that raised each flipper, so it is that flipper that drops when the finger lifts.
    private int ditoSx = -1;
    private int ditoDx = -1;

    private void Start()
    {
        posTelecameraIniziale = telecamera.position;

        SpawnaPallina();
        SpawnaObiettivo();
    }
    
    public enum Braccio {Sx,Dx}
    
    private void Update()
    {
        // With no touches at all, the else branch clears both flags, whatever finger ids are still
        // stored.
        if(Input.touchCount > 0){
            
            //se ho 2 tocchi, o dx o sx è toccato
            for (int i = 0; i < Input.touchCount; i++){

                var tocco = Input.GetTouch(i);

                if(tocco.phase == TouchPhase.Began){

                    //controllo se dx o sx
                    if(tocco.position.x / Screen.width > 0.5f){
                        toccoDx = true;
                        ditoDx = tocco.fingerId;
                    }else{
                        toccoSx = true;
                        ditoSx = tocco.fingerId;
                    }

                    PlaySuonoBraccio();
                }

                if(tocco.phase == TouchPhase.Ended){

                    // The flag cleared is the one for the press point, wherever the finger lifts.
                    if(tocco.fingerId == ditoDx){
                        toccoDx = false;
                        ditoDx = -1;
                    }
                    if(tocco.fingerId == ditoSx){
                        toccoSx = false;
                        ditoSx = -1;
                    }

                    // The flipper sound plays on every Ended touch, even one whose finger matched
                    // neither stored id.
                    PlaySuonoBraccio();
                }
            }



        }else{

            //buttali giù
            toccoDx = false;
            toccoSx = false;           

        }

        // The motors are written every frame, not only when a flag changes, so an idle flipper
        // keeps being driven in the lowering direction.
        if(toccoSx){
            AlzaBraccio(Braccio.Sx);
        }else{
            AbbassaBraccio(Braccio.Sx);
        }

        if(toccoDx){
            AlzaBraccio(Braccio.Dx);
        }else{
            AbbassaBraccio(Braccio.Dx);
        }


        // This is checked every frame. Perdi moves the ball back to the spawner, so the loss fires
        // once per fall as long as the spawner sits above lineaMorte.
        if(pallina.transform.position.y < lineaMorte.position.y){ //morta
            Perdi();
        }
    }

    private void PlaySuonoBraccio()
    {
        GestoreSuoni.Instance.Play(suonoBraccio,1f,0.1f,0.4f,1,false);
        Controller.Instance.Vibra(10); //qua riusci a vibrarci... incredibile...
    }

    /// <summary>
    /// Sets the motor speed to potenzaAlzata, negated for the right flipper so the mirrored arms
    /// turn opposite ways. JointMotor2D is a struct, so the edited copy must be assigned back to
    /// braccio.motor to take effect.
    /// </summary>
    public void AlzaBraccio(Braccio tipoBraccio){

        HingeJoint2D braccio;
        if(tipoBraccio == Braccio.Dx){
            braccio = braccioDx;
        }else{
            braccio = braccioSx;
        }

        var motor = braccio.motor;
        if(tipoBraccio == Braccio.Dx){
            motor.motorSpeed = -potenzaAlzata;
        }else{
            motor.motorSpeed = potenzaAlzata;
        }

        braccio.motor = motor;
    }

    /// <summary>
    /// The sign pattern matches AlzaBraccio, so the lowering direction comes from the sign of
    /// potenzaRitorno itself. For example, a negative value swings each arm back against
    /// potenzaAlzata.
    /// </summary>
    public void AbbassaBraccio(Braccio tipoBraccio){

        HingeJoint2D braccio;
        if(tipoBraccio == Braccio.Dx){
            braccio = braccioDx;
        }else{
            braccio = braccioSx;
        }


        var motor = braccio.motor;
        if(tipoBraccio == Braccio.Dx){
            motor.motorSpeed = -potenzaRitorno;
        }else{
            motor.motorSpeed = potenzaRitorno;
        }        
        braccio.motor = motor;
    }

    public void Perdi(){

        GestoreSuoni.Instance.Play(suonoMorte,1f,0,0.8f,2,false);

        // There are no lives: each loss costs 10 points (TogliPunti stops the score at 0) and
        // relaunches at once.
        TogliPunti(10);
        SpawnaPallina();
    }

    public void SpawnaPallina(){

        GestoreSuoni.Instance.Play(suonoLancio,1f,0f,1f,1,false);

        //spawna la pallina nello spawner (una posizione prestabilita lateralmente, con un impulso per far partire la pallina ad energheggiare
        pallina.position = spawner.position;
        pallinaRigid.velocity = Vector2.zero;
        // Horizontal speed is -1 or 1 with even odds, and vertical speed is 25 to 30 upward, so
        // each launch takes a slightly different arc.
        pallinaRigid.velocity = new Vector2(UnityEngine.Random.value < 0.5f ? -1 : 1 ,UnityEngine.Random.Range(25f,30f));
        // Clearing the trail stops a streak being drawn from the lost position to the spawner.
        pallina.GetComponent<TrailRenderer>().Clear();
    }

    public void AddPunti(int punti){

        GestoreSuoni.Instance.Play(suonoBumper,1f,0.07f,1f,1,false);

        punteggio+= punti;
        scrittaPunti.text = punteggio.ToString();

        AnimazioneScritta();
    }

    public void TogliPunti(int punti){
        punteggio-= punti;

        // The score stops at zero: 5 points minus 10 gives -5, which is set to 0.
        if(punteggio < 0){
            punteggio = 0;
        }

        scrittaPunti.text = punteggio.ToString();

        AnimazioneScritta();
    }

    private void AnimazioneScritta()
    {
        // Cancelling first stops an unfinished scale tween from an earlier score change competing
        // with this one. The text stretches to 1.5 in Y over 0.1 s, then AnimazioneScrittaTorna
        // brings it back to 1.
        LeanTween.cancel(scrittaPunti.gameObject);
        LeanTween.scaleY(scrittaPunti.gameObject,1.5f,0.1f).setOnComplete(AnimazioneScrittaTorna);
    }

    private void AnimazioneScrittaTorna(){
        LeanTween.scaleY(scrittaPunti.gameObject,1f,0.1f);
    }

    public void Tilt(){
        StartCoroutine(TiltCoroutine());
        
        GestoreSuoni.Instance.Play(suonoShake,1,0.07f,1f,1,false);        
    }

    IEnumerator TiltCoroutine(){
        for(int i = 0 ; i < frameShake ; i++){
            // Each frame picks x and y offsets in [-potenzaShake, potenzaShake] around the stored
            // rest position. Z stays unchanged, and the loop runs frameShake frames.
            telecamera.position = posTelecameraIniziale + new Vector3(UnityEngine.Random.Range(-potenzaShake,potenzaShake),UnityEngine.Random.Range(-potenzaShake,potenzaShake),0);
            yield return null;
        }
        telecamera.position = posTelecameraIniziale;
    }

    public void PrendiObiettivo(){
        
        // Two sounds play: this one, then the bumper sound inside AddPunti.
        GestoreSuoni.Instance.Play(suonoObiettivo,1f,0,0.4f,2,false);
        
        //aggiunto punti
        AddPunti(10);

        //particella
        particelle.Play();

        //spawna obiettivo randomico
        SpawnaObiettivo();
    }

    public void SpawnaObiettivo(){

        var indicePrecedente = indiceObiettivo;

        // Rerolls until the index differs from the current one, so the target moves to a different
        // entry. With 4 positions and index 2, a roll of 2 is thrown away and rolled again.
        while(indiceObiettivo  == indicePrecedente){
            indiceObiettivo = UnityEngine.Random.Range(0,posizioniObiettivo.Length);
        }

        var posizioneRandom = posizioniObiettivo[indiceObiettivo];
        obiettivo.transform.position = posizioneRandom.position;

    }
}
