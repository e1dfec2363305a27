using UnityEngine;
using System.Collections;
using System;
using System.IO;

/// <summary>
/// Captures the screen as a PNG and hands it to the Android share sheet along with the score text.
/// </summary>
public class Share : MonoBehaviour
{
    Manager manager;
    bool isProcessing = false;

	// Use this for initialization
	void Start () 
    {
        manager = GameObject.Find("Manager").GetComponent<Manager>();
    }
    void OnMouseDown()
    {
        StartCoroutine(ShareScreenshot());
    }

     public IEnumerator ShareScreenshot()
	    {
		    // isProcessing is set here but never read.
		    isProcessing = true;
		
		//wait for graphics to render
		    yield return new WaitForEndOfFrame();
		
		//create a texture to pass to encoding
		    Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		
		//put buffer into texture
		    screenTexture.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
		    screenTexture.Apply();
		
		    // Apply must run before encoding so the pixels read in are uploaded to the texture.
		    byte[] dataToSave = screenTexture.EncodeToPNG();
		    Destroy(screenTexture);
		
		//create a file name for it all based on current Time (format is yyyy-mm-dd-hhmmss)
		    string destination = Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
		
		//write PNG file
		    File.WriteAllBytes(destination, dataToSave);
		
		    // The Java bridge exists only on device, so the editor just writes the file.
		    if (!Application.isEditor)
		    {
			    //block to open the file and share it ------------START
			    AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			    AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			    intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			
			    AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			    AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse","file://" + destination);
			
			    intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "I just scored " + manager.ScoreInt + " points on " + manager.name+ "!. Check this out :) ...");
			    intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), manager.ScoreInt+" points on "+manager.name);
			    intentObject.Call<AndroidJavaObject>("setType", "image/png");

			    AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			    AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			    currentActivity.Call("startActivity", intentObject);
			    //block to open the file and share it ------------END
		    }
		
		    isProcessing = false;
	    }
}
