/*
 * While exactly one finger touches the screen and the spinner turns faster than 5, a ray is cast
 * from the touch point. While the ray hits layerMask within 100 units, time accumulates, and the
 * device vibrates each time it passes sogliaTimer. Lifting the finger or slowing down pauses the
 * count without resetting it.
 */
using UnityEngine;

public class CentroSpinner : MonoBehaviour
{
    public Spinner spinner;
    private int numTocchi;
    private bool inputOn;
    private Vector3 inputPosition;
    private Camera teleCamera;
    public LayerMask layerMask;
    private float velocita,timer;
    public float sogliaTimer;

    void Start()
    {
        teleCamera = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            inputOn = true;
            inputPosition = new Vector3(touch.position.x,touch.position.y,0);
        }
        else
            inputOn = false;

        velocita = spinner.angoloInerzia;

        if (inputOn && Mathf.Abs(velocita)>5)
        {
            Ray ray = teleCamera.ScreenPointToRay(inputPosition);
            RaycastHit hit;

            //controllo il raycast e la sua distanza
            if (Physics.Raycast(ray, out hit, 100f, layerMask))
            {
                timer += Time.deltaTime;
                if (timer > sogliaTimer)
                {
                    Singleton<Controller>.Instance.Vibra(3);
                    // Resetting gives one vibration per sogliaTimer seconds of continuous contact.
                    timer = 0;
                }
            }
        }
    }
}
