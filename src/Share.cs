using UnityEngine;
using System.IO;
using System.Linq;

public class Share : MonoBehaviour
{
    public string subject = "Amazing app Cute Doll Dress Up Puzzle";
    string body = string.Empty;
    string url;

    public string urlIOS;
    public string urlAndroid;
    bool useOldAPI = false;
    NativeShare nativeShare;

    // Use this for initialization
    void Start()
    {
        this.body = "Cute Doll Dress Up Puzzle - Enjoy this awesome app.";
#if UNITY_IPHONE
        this.url = urlIOS;
#else
        this.url = urlAndroid;
#endif
        this.body += " Get in on Google Play store at: " + url;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public bool DoShare(string imagePath = "")
    {
        if (useOldAPI)
        {
            return DoShare2(imagePath);
        }

        if (this.nativeShare == null)
        {
            this.nativeShare = new NativeShare();
        }

        try
        {
            this.nativeShare.Share(this.body, imagePath, this.subject);
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
            return false;
        }

        return true;
    }


    bool DoShare2(string imagePath = "") {
        Debug.Log("DoShare2 imagePath = " + imagePath);

        if (imagePath != null && imagePath.Any())
        {
            try
            {
                var intentClass = new AndroidJavaClass("android.content.Intent");
                var shareIntent = new AndroidJavaObject("android.content.Intent");
                shareIntent.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
                shareIntent.Call<AndroidJavaObject>("setType", "image/*");
                shareIntent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), this.subject);
                shareIntent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), this.subject);
                shareIntent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), this.body);

                var uriClass = new AndroidJavaClass("android.net.Uri");
                var fileObject = new AndroidJavaObject("java.io.File", imagePath);//Pass the Image Path                               


                var uriObject = uriClass.CallStatic<AndroidJavaObject>("fromFile", fileObject);
                bool isExist = fileObject.Call<bool>("exists");

                Debug.Log("File exist : " + isExist);
                if (isExist)
                {
                    shareIntent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
                }

                var unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

                currentActivity.Call("startActivity", shareIntent);
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
                return false;
            }

            return true;
        }

        return false;
    }
}
