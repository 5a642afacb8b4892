using UnityEngine;
using UnityEngine.UI;

public class Scala : MonoBehaviour {
    Transform trans;
    Vector3 scalaIniziale;
    public float scalaFinale;
    public float velocita;
    //Appena inizia il gioco scatta la funzione Start, che assegna a trans il Transform dell'oggetto e ne salva la scala iniziale
    void Start () {
        trans = GetComponent<Transform>();
        scalaIniziale = trans.localScale;
	}
	
	// Update is called once per frame
	void Update () {
        // Lerp clamps the negative half of the sine, so the scale rests at its start value half
        // the time. For velocita 2, one cycle lasts about 3.14 seconds.
        trans.localScale = scalaIniziale * Mathf.Lerp(1f,scalaFinale,Mathf.Sin(Time.unscaledTime*velocita));
    }
}
