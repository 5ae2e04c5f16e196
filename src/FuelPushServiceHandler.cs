/*
 * Forwards app lifecycle events to a Java push-notification class through Unity's Android JNI
 * bridge. Start keeps one persistent instance, attaches the thread to the Java VM and sends an
 * initial appExit call. On pause or quit, the remaining energy time from EnergyHandler is
 * converted to milliseconds and passed to appExit; on resume, AppResume calls the Java StopService
 * method instead.
 */
using UnityEngine;

public class FuelPushServiceHandler : MonoBehaviour {
    public static AndroidJavaObject fuelPushServiceApi;    

    // Use this for initialization
    void Start()
    {
        // A copy that starts while another object tagged FuelServiceManager already exists
        // destroys itself, so only one handler survives across scene loads.
        if(GameObject.FindGameObjectsWithTag("FuelServiceManager").Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        AndroidJNI.AttachCurrentThread();
        AppExit(-5000);

    }

    // Update is called once per frame
    void Update()
    {


    }

    /// <summary>
    /// Calls the static Java appExit with the given delay, a second argument of 24*60*60 (86400)
    /// and three empty strings.
    /// </summary>
    public void AppExit(int timeToNotify)
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject objActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {

                using (AndroidJavaClass pushManager = new AndroidJavaClass("com.velmevo.fuelPushManager.MainActivity"))
                    pushManager.CallStatic("appExit", timeToNotify, 24 * 60 * 60, string.Empty, string.Empty, string.Empty);
            }
        }

    }

    public void AppResume()
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject objActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaClass pushManager = new AndroidJavaClass("com.velmevo.fuelPushManager.MainActivity"))
                    pushManager.CallStatic("StopService");
            }
        }

    }

    void OnApplicationPause(bool pauseStatus)
    {

        if (pauseStatus)
        {
            Debug.Log("EnergyTime" + EnergyHandler.REMAINING_TIME_IN_SECONDS);
            // With more than 5 seconds left, the seconds are converted to whole milliseconds, so
            // 12.5 becomes 12500; otherwise a fixed negative value is sent.
            if (EnergyHandler.REMAINING_TIME_IN_SECONDS > 5f)
            {
                print("OnApplicationPAUSE.... Timer" + EnergyHandler.REMAINING_TIME_IN_SECONDS);
                AppExit((int)(EnergyHandler.REMAINING_TIME_IN_SECONDS * 1000));
            }
            else
            {
                AppExit(-2000);
            }
        }
        else
        {
            print("OnApplicationRESUME.... Timer" + EnergyHandler.REMAINING_TIME_IN_SECONDS);
            print("OnApplicationResume");
            AppResume();
        }
    }


    /// <summary>
    /// Quitting sends the remaining time in milliseconds with no 5-second threshold, so a small or
    /// zero remainder is passed as is.
    /// </summary>
    void OnApplicationQuit()
    {
        AppExit((int)(EnergyHandler.REMAINING_TIME_IN_SECONDS * 1000));
    }


}
