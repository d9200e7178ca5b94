// Stand-in for the bridge to the Android side, an outside part: prints the message it would pass.
using UnityEngine;

public class CallAndroidUtil
{
    static readonly CallAndroidUtil instance = new CallAndroidUtil();

    public static CallAndroidUtil GetInstance => instance;

    public void CallAndroid(string message)
    {
        Debug.Log("Android: " + message);
    }
}
