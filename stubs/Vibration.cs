// Stand-in for the Vibration plug-in (the phone's vibrator): logs each vibration.
public static class Vibration
{
    public static void Vibrate(long milliseconds) { UnityEngine.Debug.Log("vibrate " + milliseconds + " ms"); }
}
