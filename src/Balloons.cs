/*
 * Drives a pump-and-balloon toy. Touch input calls ToccaPompa and LasciaPompa, which set pompaGiu,
 * and Update turns that flag into a pump-handle blend weight and a balloon inflation value, each
 * clamped to 0–100. Holding the pump inflates the balloon faster the longer it is held, and
 * releasing lets it shrink. At 100, StaccaPalloncino plays the pop effects, adds to the score text
 * and picks a new random shape and color through Colora.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Balloons : MonoBehaviour
{
    public float velocitaSalitaPompa = 2.0f;
    public float velocitaPressionePompa = 10.0f;
    public float durataPompaggio = 0.5f;
    public float velocitaSgonfio = 2.0f;
    public float velocitaGonfio = 10.0f;
    public float sogliaTempoPompa = 0.1f;
    public SkinnedMeshRenderer meshPompa;
    public SkinnedMeshRenderer meshPalloncino;
    /// <summary>
    /// Index of the balloon blend shape in use; Start and every pop overwrite it with a random
    /// index, so an Inspector value does not last.
    /// </summary>
    public int numPalloncino;
    public ParticleSystem particelle;
    public Color[] colori;
    public AudioClip suonoPompa;
    public AudioClip suonoEsplosione;
    public TextMesh scrittaPunti;
    private int pallonciniScoppiati;
    private float valorePompa;
    private float valorePalloncino;
    private bool isPumping;
    private bool pompaGiu;
    /// <summary>
    /// Seconds the pump has been held without a break; Update resets it to 0 on any frame where it
    /// is released.
    /// </summary>
    private float timerPompaGiu;
    /// <summary>
    /// Color used before the latest Colora call, handed on to the particle start color.
    /// </summary>
    private Color vecchioColore;
    private Color colore;
    // Start is called before the first frame update
    void Start()
    {
        Colora();
        numPalloncino = Random.Range(0, meshPalloncino.sharedMesh.blendShapeCount);
    }

    // Update is called once per frame
    void Update()
    {
        // Moves the shown shape toward valorePalloncino by a fraction deltaTime*10 each frame,
        // about a sixth at 60 fps, instead of jumping.
        meshPalloncino.SetBlendShapeWeight(numPalloncino, Mathf.Lerp(meshPalloncino.GetBlendShapeWeight(numPalloncino), valorePalloncino, Time.deltaTime * 10f));
        if (!pompaGiu)
            valorePompa -= Time.deltaTime * velocitaSalitaPompa;
        else
            valorePompa += Time.deltaTime * velocitaPressionePompa;
        valorePompa = Mathf.Clamp(valorePompa, 0, 100);
        if (pompaGiu)
            timerPompaGiu += Time.deltaTime;
        else
            timerPompaGiu = 0;
        // Inflation needs a hold longer than sogliaTempoPompa and stops once the handle weight
        // reaches 100, after which the balloon shrinks even while held.
        isPumping = timerPompaGiu > sogliaTempoPompa && pompaGiu && valorePompa != 100;
        // Growth per second is velocitaGonfio times hold time: with 10 and a 0.5 s hold it adds 5
        // per second, against 2 per second lost when not pumping.
        if (!isPumping)
            valorePalloncino -= Time.deltaTime * velocitaSgonfio;
        else
            valorePalloncino += Time.deltaTime * velocitaGonfio * timerPompaGiu;
        valorePalloncino = Mathf.Clamp(valorePalloncino, 0, 100);
        if (valorePalloncino >= 100)
        {
            StaccaPalloncino();
        }
        meshPompa.SetBlendShapeWeight(0, valorePompa);
    }

    public void ToccaPompa()
    {
        // Sound and vibration fire only when going from released to pressed, so repeated calls
        // while held stay silent.
        if (!pompaGiu)
            Pompa();
        pompaGiu = true;
        
    }

    public void LasciaPompa()
    {
        pompaGiu = false;
    }


    public void Pompa()
    {
        GestoreSuoni.Instance.Play(suonoPompa, 1, 0.1f, 1, 0);
        Controller.Instance.Vibra(4);
    }

    IEnumerator PompaCoroutine()
    {
        isPumping = true;
        yield return new WaitForSeconds(durataPompaggio);
        isPumping = false;
    }

    public void GonfiaPalloncino()
    {
        float angolo = meshPompa.GetBlendShapeWeight(0);
        // The lower the handle weight, the bigger the boost: weight 90 with velocitaGonfio 10 adds
        // 100 and pops at once, while a weight of 100 or more adds nothing.
        float gonfiaggio = (100f - angolo) * velocitaGonfio;
        if (gonfiaggio <= 0)
            gonfiaggio = 0;
        Debug.Log(gonfiaggio);
        valorePalloncino += gonfiaggio;
        if(valorePalloncino >= 100)
        {
            valorePalloncino = 100;
            StaccaPalloncino();
        }
    }

    public void StaccaPalloncino()
    {
        Debug.Log("Gonfiato!");
        GestoreSuoni.Instance.Play(suonoEsplosione, 1, 0, 1, 1);
        // Clears the old shape's weight before a new index is picked, otherwise that shape would
        // stay fully inflated.
        meshPalloncino.SetBlendShapeWeight(numPalloncino, 0);
        valorePalloncino = 0;
        particelle.Play();
        Controller.Instance.Vibra(15);
        numPalloncino = Random.Range(0, meshPalloncino.sharedMesh.blendShapeCount);
        Colora();
        pallonciniScoppiati++;
        scrittaPunti.text = pallonciniScoppiati.ToString();
    }

    void Colora()
    {
        colore = colori[Random.Range(0, colori.Length)];
        // Writing to sharedMaterial changes the color for every renderer that uses this material.
        meshPalloncino.sharedMaterial.color = colore;
        ParticleSystem.MainModule particleSettings = particelle.main;
        // After a pop, the particles get the color of the balloon that burst, while the material
        // already shows the new color.
        particleSettings.startColor = vecchioColore;
        vecchioColore = colore;
    }

}
