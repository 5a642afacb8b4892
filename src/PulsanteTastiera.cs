using UnityEngine;

public class PulsanteTastiera : MonoBehaviour {

    public string lettera;
    public Tastiera tastiera;
    public GameObject pulsante;

    //anim
    public AnimationCurve curvaPressione;
    public float velocitaPressione = 0.1f;

    public float velocitaLascia;
    public AnimationCurve curvaLascia;

    public AudioClip[] suonoPremuto;
    public AudioClip[] suonoLasciato;
    private bool isPressing;

    public float randomPitch = 0.15f;


    public void Premi(ToccoV2 tocco)
    {
        //animazione della pressione, e poi riscrivi lettera
        LeanTween.moveLocalY(pulsante, -0.125f, velocitaPressione).setEase(curvaPressione);

        // Random.Range with ints excludes the top value, so any clip can play; the array must not
        // be empty.
        GestoreSuoni.Instance.Play(suonoPremuto[Random.Range(0,suonoPremuto.Length)],1f,randomPitch,1f,1,false);

        //scrivi solo penultimo tocco, in questo modo non riscrive la lettera ogni frame che lo tieni premuto
        if(!isPressing && !string.IsNullOrEmpty(lettera))
            tastiera.Scrivi(lettera);


        // Set after the write and cleared only when the key is let go.
        isPressing = true;

        Controller.Instance.Vibra(5);

    }

    public void Lascia(ToccoV2 tocco)
    {
        //toglie animazione pressione
        isPressing = false;
        LeanTween.moveLocalY(pulsante,0,velocitaLascia).setEase(curvaLascia);

        // Release sound gets the same random pitch spread as the press sound.
        GestoreSuoni.Instance.Play(suonoLasciato[Random.Range(0, suonoLasciato.Length)], 1f, randomPitch);
    }

}
