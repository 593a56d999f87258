/*
 * Handles end-screen buttons: opening a developer page and a video page in the browser, returning
 * to scene 0 behind a two-second loading panel, and asking an installed Android store app to open
 * the game's rating page. Which store is used comes from two integer flags in PlayerPrefs, and
 * when neither is 1 the store buttons do nothing.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class End_Scene : MonoBehaviour
{
    [SerializeField] GameObject Loading_Next;

    public void OtherGames()
    {
        // The flag checked first wins if both are 1; getRateToGame checks them in the opposite
        // order, so in that case the two buttons reach different stores.
        if (PlayerPrefs.GetInt("Myket") == 1)
        {
            Application.OpenURL("https://myket.ir/developer/dev-00000");
        }
        else if (PlayerPrefs.GetInt("CafeBazaar") == 1)
        {
            Application.OpenURL("https://cafebazaar.ir/developer/000000000000");
        }
    }
    public void Aparat_Url()
    {
        Application.OpenURL("https://www.aparat.com/DravaLio");
    }


    public void Loading()
    {
        Loading_Next.SetActive(true);
        // Invoke counts scaled time, so this delay stretches if timeScale is below 1.
        Invoke("Next", 2f);
    }
    public void Next()
    {
        SceneManager.LoadScene(0);
    }

    public void getRateToGame()
    {

        if (PlayerPrefs.GetInt("CafeBazaar") == 1)
        {
            string url = "bazaar://details?id=com.dravalio.majidaghayegoal";

            // Any failure while creating or starting the intent, such as no app handling it, is
            // caught and only logged, so the button does nothing.
            try
            {
                // Builds an Android Intent through the Java bridge; this branch uses ACTION_EDIT
                // and pins the target package, so only that one app can receive it.
                AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
                AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
                AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
                intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_EDIT"));
                intentObject.Call<AndroidJavaObject>("setData", uriClass.CallStatic<AndroidJavaObject>("parse", url));
                intentObject.Call<AndroidJavaObject>("setPackage", "com.farsitel.bazaar");
                AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call("startActivity", intentObject);
            }
            catch (Exception exception)
            {
                print("bazaar or myket nasb nist!");
            }
        }
        else if (PlayerPrefs.GetInt("Myket") == 1)
        {
            string url = "myket://comment?id=com.dravalio.majidaghayegoal";

            try
            {
                AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
                AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
                AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
                // ACTION_VIEW without a package lets Android pick whichever app handles the
                // scheme.
                intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_VIEW"));
                intentObject.Call<AndroidJavaObject>("setData", uriClass.CallStatic<AndroidJavaObject>("parse", url));

                AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call("startActivity", intentObject);
            }
            catch (Exception exception)
            {
                print("bazaar or myket nasb nist!");
            }
        }
    }



}
