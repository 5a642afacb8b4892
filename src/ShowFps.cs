/*
 * Sets the frame-rate cap at start, then periodically writes a frames-per-second figure into the
 * Text on this GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowFps : MonoBehaviour {

    public bool bloccaFps;

    public float frequenza;

    Text testo;
    float timer;
    
    // Start is called before the first frame update
    void Start() {

        if (!bloccaFps) {
            // -1 requests the platform's default frame rate.
            Application.targetFrameRate = -1;
        }
        else {
            Application.targetFrameRate = 60;
        }

        if (GetComponent<Text>()) {
            testo = GetComponent<Text>();

        }
        else print("ShowFPS: Aggiungi un text component.");


    }

    // Update is called once per frame
    void Update() {

        if (timer < frequenza) {
            timer += Time.deltaTime;
        }else{
            // Uses only the latest frame's duration, not an average: deltaTime 0.02 s shows 50.
            testo.text = ((int) (1.0f / Time.deltaTime)).ToString();
            timer = 0;
        }                
    }
}
