using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Pressing shrinks the icon and plays a sound and a vibration. Releasing over the button runs
/// evento. Leaving while pressed cancels without running it.
/// </summary>
public class Bottone : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IDragHandler
{
    /// <summary>
    /// Seconds each sprite frame is shown. For example, four sprites at 0.05 take 0.2 seconds.
    /// </summary>
    public float velocitaAnimazione;
    public float intervalloClick;
    public float sogliaQueue;
    public AudioClip suonoPremuto;
    public AudioClip suonoLasciato;
    public float randomPitchPremuto;
    public float randomPitchLasciato;
    public GameObject icona;
    public Image iconaEsplosione;
    public Image sfondo;
    public Transform pulsante;
    public AnimationCurve curvaIcona;

    public Sprite[] spritePremuto;
    public Sprite[] spriteRelease;
    public Sprite[] spriteCancel;

    public bool isPressing;
    public bool isReleasing;
    public bool isCancelling;

    bool pressQueue;
    float queueTime;
    bool canPress = true;

    public bool premuto;
    public UnityEvent evento;

    public bool bottoneMenu;

    /// <summary>
    /// Implementing IDragHandler, even with an empty body, makes this object the target of drags
    /// that start on it, so they do not reach a parent handler such as a ScrollRect.
    /// </summary>
    public void OnDrag(PointerEventData data)
    {
    }

    public void OnPointerDown(PointerEventData data)
    {
        Premuto();
    }

    //Funzione privata interna privata esclusiva
    private void CancellaAnimazioni()
    {
        //Ferma tutte le coroutine in esecuzione
        StopAllCoroutines();

        // The flags are reset here because a stopped coroutine never reaches its own line that
        // clears them.
        if (isReleasing == true)
        {
            StopCoroutine(AnimazioneRelease());
            //Metti false per poter chiamarla un'altra volta
            isReleasing = false;
        }

        if (isPressing == true)
        {
            StopCoroutine(AnimazionePremuto());
            isPressing = false;
        }

        if (isCancelling == true)
        {
            StopCoroutine(AnimazioneCancel());
            isCancelling = false;
        }
    }

    public void Premuto()
    {
        canPress = false;
        premuto = true;
        //Ferma ogni animazione
        CancellaAnimazioni();
        // Started after CancellaAnimazioni, whose StopAllCoroutines would otherwise stop it at
        // once.
        StartCoroutine(AnimazionePremuto());
        if (icona) LeanTween.scale(icona, new Vector3(0.9f, 0.9f, 0.9f), 0.07f);

        if (suonoPremuto) Singleton<GestoreSuoni>.Instance.Play(suonoPremuto, 1.0f, randomPitchPremuto, 1.0f, 0, false);
        Singleton<Controller>.Instance.Vibra(20);
    }

    //Funzione di rilascio del pulsante: suona il suono di rilascio ed esegue l'animazione di rilascio del pulsante
    //Esegue poi l'evento impostato nell'editor
    public void Lasciato()
    {
        CancellaAnimazioni();

        canPress = true;

        premuto = false;

        StartCoroutine(AnimazioneRelease());
        if (icona) LeanTween.scale(icona, Vector3.one, 0.07f).setEase(curvaIcona);

        if (suonoLasciato) Singleton<GestoreSuoni>.Instance.Play(suonoLasciato, 1.0f, randomPitchLasciato, 1.0f, 0, false);
        // The event runs on release, after the release animation and sound have started.
        evento.Invoke();
    }


    //Usato quando si esce dal pulsante mentre è premuto: annulla il rilascio ed esegue l'animazione di annullamento
    public void Cancellato()
    {
        CancellaAnimazioni();

        canPress = true;

        StartCoroutine(AnimazioneCancel());
        if (icona) LeanTween.scale(icona, Vector3.one, 0.07f).setEase(curvaIcona);
        premuto = false;
    }

    //chiamata quando si rilascia un tasto premuto
    public void OnPointerUp(PointerEventData data)
    {
        // OnPointerExit clears premuto, so a release after leaving the button does not run the
        // event.
        if (premuto)
        {
            Lasciato();
        }
    }

    //chiamata quando si esce con un tasto premuto, questa annulla la funzione del rilascio normale.
    public void OnPointerExit(PointerEventData data)
    {
        //Controlla se il tasto è premuto
        if (premuto)
        {
            //Chiama l'annullamento del press del pulsante
            Cancellato();
        }
    }

    /// <summary>
    /// Waits in real time, so the sprites also play while Time.timeScale is 0. An empty sprite
    /// array finishes at once.
    /// </summary>
    IEnumerator AnimazionePremuto()
    {
        //Da utilizzare nel caso spritePremuto != null
        isPressing = true;
        //Faccio scorrere tutta la lista di animazioni
        for (int i = 0; i < spritePremuto.Length; i++)
        {
            //assegno alla sprite node lo sprite dell'iterazione
            sfondo.sprite = spritePremuto[i];
            //Se vuoi velocizzare o ritardare le animazioni fai uso di questa variabile
            yield return new WaitForSecondsRealtime(velocitaAnimazione);
        }
        isPressing = false;
        canPress = true;
    }

    IEnumerator AnimazioneRelease()
    {
        //Da utilizzare nel caso spriteRelease != null
        isReleasing = true;
        //Faccio scorrere tutta la lista di animazioni
        for (int i = 0; i < spriteRelease.Length; i++)
        {
            //assegno alla sprite node lo sprite dell'iterazione
            sfondo.sprite = spriteRelease[i];
            //Se vuoi velocizzare o ritardare le animazioni fai uso di questa variabile
            yield return new WaitForSecondsRealtime(velocitaAnimazione);
        }
        isReleasing = false;
    }

    IEnumerator AnimazioneCancel()
    {
        //Da utilizzare nel caso spriteCancel != null
        isCancelling = true;
        //Faccio scorrere tutta la lista di animazioni
        for (int i = 0; i < spriteCancel.Length; i++)
        {
            //assegno alla sprite node lo sprite dell'iterazione
            sfondo.sprite = spriteCancel[i];
            //Se vuoi velocizzare o ritardare le animazioni fai uso di questa variabile
            yield return new WaitForSecondsRealtime(velocitaAnimazione);
        }
        isCancelling = false;
    }

    public void PrintaStatus()
    {
        print("canPress=" + canPress + "   premuto=" + premuto + "isReleasing" + isReleasing);
    }
}
