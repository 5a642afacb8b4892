/*
 * Detects device shakes by comparing raw acceleration with a slowly low-pass filtered copy,
 * invoking callbackShake on each detection and callbackFineShake once no shake is seen for
 * tempoPrimaDiConsiderareConclusoLoShake seconds.
 */
using UnityEngine;
using UnityEngine.Events;

public class ShakeTrigger : MonoBehaviour
{

	public UnityEvent callbackShake;
	public UnityEvent callbackFineShake;

    public float tempoPrimaDiConsiderareConclusoLoShake = 0.7f;

	float timerShake;

	bool hasShaken;

    #region Old shake trigger
	float lowPassFilterFactor;
	
	Vector3 deltaAcceleration;
	Vector3 acceleration;
	Vector3 lowPassValue;
	#endregion



	// Laundry list of control-vars:

    #region New shake trigger
    [Header("Adjust threshold")]
    public float accelerometerUpdateInterval = (1.0f / 60.0f);
	
	public float lowPassKernelWidthInSeconds = 1.0f;
	public float shakeDetectionThreshold = 2f; // // 2x2 g seems a reasonable level
	#endregion

	void Start () {
        #region New shake trigger
        // With the defaults the factor is 1/60, so the filtered value follows the raw one slowly.
        lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
        // Squared once so Update can compare against sqrMagnitude; a threshold of 2 becomes 4.
        // Values edited after Start are therefore read as squared.
        shakeDetectionThreshold *= shakeDetectionThreshold;
        lowPassValue = Input.acceleration;
        #endregion
	}

    void Update () {
        #region New shake trigger
        acceleration = Input.acceleration;
        lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);
        deltaAcceleration = acceleration - lowPassValue;

        // This fires on every frame the deviation stays above threshold, each time restarting the
        // end timer.
        if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold) {
            // Perform your "shaking actions" here,
            // with suitable guards in the if check above,
            // if necessary to not, you know, shake too often :)
            Shake ();
        }

		if (hasShaken) {
			// Unscaled time keeps the end timer running even when Time.timeScale is zero.
			timerShake += Time.unscaledDeltaTime;
			if (timerShake > tempoPrimaDiConsiderareConclusoLoShake) {
				FineShake ();
			}
		}
        #endregion
    }

	public void Shake () {
		callbackShake.Invoke ();
		hasShaken = true;
		timerShake = 0;
	}

	public void FineShake () {
		callbackFineShake.Invoke ();
		hasShaken = false;
	}
}
