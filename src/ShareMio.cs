/*
 * Share takes a screenshot of the screen, saves it as a PNG in the temporary cache folder and
 * passes it to NativeShare with subject and text.
 */
using UnityEngine;
using System.IO;
using System.Collections;

public class ShareMio : MonoBehaviour {
    public string subject, text;
    public void Share() {
        StartCoroutine(TakeSSAndShare());

    }



    private IEnumerator TakeSSAndShare() {
        // Waits until the frame has finished rendering, so ReadPixels copies the complete frame.
        yield return new WaitForEndOfFrame();

        Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        ss.Apply();

        // The same file name is used each time, so every share overwrites the previous image.
        string filePath = Path.Combine(Application.temporaryCachePath, "shared img.png"); 
        File.WriteAllBytes(filePath, ss.EncodeToPNG());

        // To avoid memory leaks
        Destroy(ss);

        new NativeShare().AddFile(filePath).SetSubject(subject).SetText(text).Share();
    }
}
