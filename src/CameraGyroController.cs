/*
 * Turns the device's sensors into rotation for a camera pivot. Start turns on compass and gyro,
 * falls back to accelerometer-only mode if either is missing, and sets the starting pitch. With
 * the compass it also waits for a steady heading before setting yaw. Update then either aims the
 * pivot from smoothed acceleration or applies gyro rates each frame, and the gyro path waits for
 * calibration when the compass is used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraGyroController : MonoBehaviour
{
    public float sensibilita = 60.0f;
    public float smoothnessAccelerazione = 5.0f;
    public float sensibilitaToccoRuotaVisuale = 10000;
    public Transform pernoCamera;
    public Transform telecameraTrans;
    [Header("Per i telefoni più vecchi o per non chiedere autorizzazioni")]
    public bool useOnlyAccelerometer = false;
    [Header("Accelerometro")]
    public Vector3 accelerazione;
    public float rotazioneYaw;
    private Vector3 accelerazioneSmooth;
    private Vector3 deltaAccelerazione;
    private Vector3 deltaAccelerazioneSmooth;
    [Header("Mondo orientato sempre nella stessa direzione")]
    public bool useCompass = true;
    /// <summary>
    /// -999 is the marker for "no heading read yet".
    /// </summary>
    private float bussola = -999;
    private bool hasBussola;
    private bool bussolaOttenuta;
    private float secondiStabilizzazioneBussola = 1.5f;
    private float timerStabilizzazioneBussola;
    private float erroreGradiAllowed = 45;
    private bool hasGyro;
    private bool pitchIniziale;
    private float deltaTime;
    private int initialOrientationX;
    private int initialOrientationY;
    private int initialOrientationZ;
    IEnumerator Start()
    {
        Input.compass.enabled = true;
        // Reads the flag back after setting it, so it is false when the device cannot turn the
        // compass on.
        hasBussola = Input.compass.enabled;
        Input.gyro.enabled = true;
        hasGyro = SystemInfo.supportsGyroscope;
        if (!hasBussola || !hasGyro)
            useOnlyAccelerometer = true;
        if (hasGyro)
        {
            // Gyro rates are truncated to whole numbers, and Update adds them every frame as a
            // constant term.
            initialOrientationX = (int)Input.gyro.rotationRateUnbiased.x;
            initialOrientationY = (int)Input.gyro.rotationRateUnbiased.y;
            initialOrientationZ = (int)-Input.gyro.rotationRateUnbiased.z;
        }
        // Waits one frame before reading Input.acceleration for the starting pitch.
        yield return null;
        if (useOnlyAccelerometer)
        {
            // Pitch is acceleration z times -90: z = -0.5 gives 45 degrees.
            pernoCamera.eulerAngles = new Vector3(Input.acceleration.z * -90.0f, pernoCamera.eulerAngles.y, pernoCamera.eulerAngles.z);
        }
        else if(hasBussola && useCompass)
        {
            while(bussola == -999)
            {
                bussola = Input.compass.magneticHeading;
                yield return null;
            }
            // Needs 1.5 s of consecutive frames in which the heading moves 45 degrees or less
            // between frames; a larger jump resets the timer.
            while(timerStabilizzazioneBussola < secondiStabilizzazioneBussola)
            {
                if (Mathf.Abs(bussola - Input.compass.magneticHeading) > erroreGradiAllowed)
                    timerStabilizzazioneBussola = 0;
                Debug.Log("Differenza " + Mathf.Abs(bussola - Input.compass.magneticHeading));
                Debug.Log("Stabilizzazione: " + timerStabilizzazioneBussola);
                timerStabilizzazioneBussola += Time.deltaTime;
                bussola = Input.compass.magneticHeading;
                yield return null;
            }
            pernoCamera.eulerAngles = new Vector3(Input.acceleration.z * -90.0f, pernoCamera.eulerAngles.y, pernoCamera.eulerAngles.z);
            Debug.Log("Bussola calibrata!");
            bussolaOttenuta = true;
            // Yaw is set to the stable magnetic heading, which fixes the world's direction.
            pernoCamera.eulerAngles = new Vector3(pernoCamera.eulerAngles.x, Input.compass.magneticHeading, pernoCamera.eulerAngles.z);
        }
        else
        {
            pernoCamera.eulerAngles = new Vector3(Input.acceleration.z * -90.0f, pernoCamera.eulerAngles.y, pernoCamera.eulerAngles.z);
        }
    }
    private void Update()
    {
        deltaTime = Time.deltaTime;
        deltaAccelerazione = Input.acceleration - accelerazione;
        accelerazione = Input.acceleration;
        // With smoothness 5 at 60 fps, each frame moves about 8% of the way toward the new
        // reading.
        deltaAccelerazioneSmooth = Vector3.Lerp(deltaAccelerazioneSmooth, deltaAccelerazione, Time.deltaTime * smoothnessAccelerazione);
        accelerazioneSmooth = Vector3.Lerp(accelerazioneSmooth, accelerazione, Time.deltaTime * smoothnessAccelerazione);
        if (useOnlyAccelerometer)
        {
            // Builds a direction from the smoothed y and z readings, then turns it by rotazioneYaw
            // around the vertical axis.
            Vector3 direction = new Vector3(0, accelerazioneSmooth.z, accelerazioneSmooth.y);
            direction = direction.normalized;
            direction = Quaternion.AngleAxis(rotazioneYaw, Vector3.up) * direction;
            // The up vector flips with the sign of y so LookAt does not turn the view upside down.
            pernoCamera.LookAt(direction, accelerazioneSmooth.y < 0 ? Vector3.up : -Vector3.up);
            // Roll is acceleration x times -90.
            telecameraTrans.localEulerAngles = new Vector3(telecameraTrans.localEulerAngles.x, telecameraTrans.localEulerAngles.y, accelerazioneSmooth.x * -90.0f);
        }
        else if (!useCompass || (useCompass && bussolaOttenuta) )
        {
            // The x and y rates are negated and z is kept; for example, x = 0.5 rad/s, dt = 0.016
            // and sensitivity 60 give -0.48 degrees that frame, plus initialOrientationX.
            pernoCamera.Rotate(initialOrientationX - Input.gyro.rotationRateUnbiased.x * deltaTime * sensibilita, initialOrientationY - Input.gyro.rotationRateUnbiased.y * deltaTime * sensibilita, initialOrientationZ + Input.gyro.rotationRateUnbiased.z * deltaTime * sensibilita);
        }
    }

}
