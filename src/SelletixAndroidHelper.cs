using UnityEngine;

/// <summary>
/// Device helpers: connectivity, web and app store pages, and Android toasts.
/// </summary>
public class SelletixAndroidHelper : MonoBehaviour
{
    public string packageName; // this app's id on the store

    public bool IsPlayerOnline()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    public void OpenWebPage(string url)
    {
        Application.OpenURL(url);
    }

    public void OpenBazaarDeveloperPage(string developerId)
    {
        Application.OpenURL("https://cafebazaar.ir/developer/" + developerId);
    }

    public void OpenBazaarReviewPage()
    {
        Application.OpenURL("https://cafebazaar.ir/app/" + packageName);
    }

    /// <summary>
    /// An Android toast on the device; elsewhere the message is logged.
    /// </summary>
    public void ToastMessage(string message, ToastLength length)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            Debug.Log("Toast: " + message);
            return;
        }

        using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaClass toast = new AndroidJavaClass("android.widget.Toast"))
        {
            AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
            toast.CallStatic<AndroidJavaObject>("makeText", activity, message, (int)length).Call("show");
        }
    }
}
