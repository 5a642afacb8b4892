/*
 * A mandala is built from three rings, one random variant each, and the player recolours its
 * images by tapping them. Colora toggles an image between the active colour and white and saves
 * one undo step. SendColor picks the active colour and moves the selector onto the swatch.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mandala : MonoBehaviour
{
    public Color coloreAttivo;
    public Transform content;
    public GameObject[] primoGirone, secondoGirone, terzoGirone;
	public RectTransform selettoreColore;
    public GameObject pulsanteUndo;
    private Image lastImage;
    private Color lastColor;

    // Start is called before the first frame update
    void Start(){
        GeneraMandala();
    }

    public void GeneraMandala(){
        // Random.Range with ints excludes the upper bound, so indices 0 to 2 are picked and each
        // ring array needs at least three entries.
        int random = Random.Range(0,3);
        primoGirone[random].SetActive(true);
        random = Random.Range(0,3);
        secondoGirone[random].SetActive(true);
        random = Random.Range(0,3);
        terzoGirone[random].SetActive(true);

    }

    public void Colora(Image img){
        Singleton<Controller>.Instance.Vibra(6);
        // Only the most recent tap is stored, so Undo restores one step; each new tap overwrites
        // it.
        lastImage = img;
        lastColor = img.color;
        if(img.color == coloreAttivo){
            img.color = Color.white;
        }else{
            img.color = coloreAttivo;
        }
        pulsanteUndo.SetActive(true);
    }

    public void Undo(){
        lastImage.color = lastColor;
        pulsanteUndo.SetActive(false);
    }

    public void SendColor(Image img){
        coloreAttivo = img.color;
        selettoreColore.anchoredPosition = img.GetComponent<RectTransform>().anchoredPosition;
    }

    public void Scala(float scala){
        content.localScale = Vector3.one * scala;
    }
}
