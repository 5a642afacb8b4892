/*
 * Makes a bumper pop whenever something enters its trigger. The bumper jumps to scalaGigante and
 * awards punteggio through the Pinball script, then Update eases the scale back toward 1 at
 * velocitaRitorno. When flipped is set, the X scale is negated after every scale write, so the
 * mirroring survives the animation.
 */
using UnityEngine;

public class Pinball_Bumper : MonoBehaviour {

    public Pinball pinballScript;
    public int punteggio = 5;
    public bool flipped;

    public float velocitaRitorno = 1f;
    public float scalaGigante = 1.5f;

    private Transform trans;
    private float scala = 1;

	private void Start () {
        trans = GetComponent<Transform>();
	}
	
	private void Update () {

        scala = Mathf.Lerp(scala,1,Time.deltaTime * velocitaRitorno);
        trans.localScale = Vector3.one * scala ;  
        
        if(flipped)
            trans.localScale = new Vector3(trans.localScale.x * -1,trans.localScale.y,trans.localScale.z);
	}

    private void OnTriggerEnter2D()
    {
        trans.localScale = Vector3.one * scalaGigante;

        if (flipped)
            trans.localScale = new Vector3(trans.localScale.x * -1, trans.localScale.y, trans.localScale.z);

        scala = scalaGigante;
        pinballScript.AddPunti(punteggio);
    }
}
