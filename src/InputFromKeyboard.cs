using UnityEngine;
using UnityEngine.Events;
/// <summary>
/// Invokes callback once on the frame the chosen key goes down.
/// </summary>
public class InputFromKeyboard : MonoBehaviour
{
    public KeyCode tasto;
    public UnityEvent callback;
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(tasto))
        {
            callback.Invoke();
        }
    }
}
