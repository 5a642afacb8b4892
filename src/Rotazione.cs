using UnityEngine;

public class Rotazione : MonoBehaviour {
    Transform trans;
    //Imposta la velocità di rotazione in gradi al secondo
    public float velocita;

    //Appena inizia il gioco scatta la funzione Awake, che assegna a trans il Transform dell'oggetto
    void Awake() {
        trans = GetComponent<Transform>();
    }

    //Ogni frame ruota l'oggetto sull'asse Z di velocita gradi al secondo, indipendentemente dal framerate
    void Update () {
        // Uses scaled time, so the rotation halts while Time.timeScale is 0.
        trans.Rotate(0, 0, velocita * Time.deltaTime);
	}
}
