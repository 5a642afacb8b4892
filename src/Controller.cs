using UnityEngine;

/// <summary>
/// Phone services shared by every toy.
/// </summary>
public class Controller : Singleton<Controller>
{
    /// <summary>
    /// Vibrates the phone for milli milliseconds. Unity's Handheld.Vibrate has no duration, so the
    /// Android vibrator service is asked directly.
    /// </summary>
    public void Vibra(long milli)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject vibratore = activity.Call<AndroidJavaObject>("getSystemService", "vibrator");
        vibratore.Call("vibrate", milli);
    }
}
