using System.Collections;
using UnityEngine;

public class Fader : MonoBehaviour
{
    public RectTransform fader;
    public CanvasGroup faderGroup; // Make sure this is assigned in the inspector.
    public float velocita = 1;
    IEnumerator Start() {
        // Kept across the load so the overlay stays over the incoming scene.
        DontDestroyOnLoad(this.gameObject);
        yield return new WaitForSeconds(0.1f);
        LeanTween.scale(fader, Vector3.one, 0.1f);
        StartCoroutine(LoadScene());
        yield return new WaitForSeconds(0.4f);
        StartCoroutine(FadeOut());
    }

    IEnumerator FadeOut() {
        float inizio = Time.time;
        while (faderGroup.alpha != 0)
        {
            // Counted from the start of the fade. With velocita 1, alpha is 0.4 after 0.6 seconds
            // and reaches 0 after 1 second. Lerp clamps its input, so the loop ends.
            faderGroup.alpha = Mathf.Lerp(1.0f, 0.0f, (Time.time - inizio) * velocita);
            yield return new WaitForSeconds(0.016f);
        }
        this.gameObject.SetActive(false);
    }

    IEnumerator LoadScene() {
        AsyncOperation async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Main");
        // While activation is held back, progress stops at 0.9. The loop waits for that point and
        // then lets the scene switch.
        async.allowSceneActivation = false;

        while (async.progress <= 0.89f)
            yield return null;
        async.allowSceneActivation = true;
    }

}
