/*
 * Sends the typed suggestion as a form POST to a web endpoint, shrinks the send button while it
 * goes, then shows a thank-you message and hides the container a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class Suggestion : MonoBehaviour
{
    public InputField textField;
    public GameObject pulsanteInvia;
    public GameObject container;

    public void SendCoroutine()
    {
        // Text shorter than two characters is ignored, with no request and no feedback.
        if (!string.IsNullOrEmpty(textField.text) && textField.text.Length >= 2)
        {
            StartCoroutine(Send());
        }
    }

    public IEnumerator Send()
    {
        // The tween runs by itself, so the request starts without waiting for the half-second
        // shrink.
        LeanTween.scale(pulsanteInvia, new Vector3(0, 0, 0), 0.5f).setEase(LeanTweenType.easeInSine);
        WWWForm form = new WWWForm();
        form.AddField("Suggestion", textField.text);
        WWW w = new WWW("https://www.feedback-host.example/Antistress/SuggerimentiAntistress.php", form);
        // Execution resumes once the request ends, and the thank-you text is shown without
        // checking for an error.
        yield return w;
        textField.text = "THANK YOU!";
        yield return new WaitForSeconds(1f);
        container.SetActive(false);
    }

    private void OnEnable()
    {
        gameObject.SetActive(false);
    }

    public void Update()
    {
        container.SetActive(false);
    }
}
