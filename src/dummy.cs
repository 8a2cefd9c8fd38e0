 /*
  * Acts as a loading screen: on start it loads the scene named by sceneToLoad asynchronously and
  * shows progress on an optional slider. A second path loads scenes from asset bundles. It first
  * points the bundle manager at a source chosen by payment, then loads from the scene bundle.
  */
 using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using AssetBundles;

public class dummy : Main {
	private bool once = false;

	public Slider progressBar;
    public Image backImage;
	public string TryLoad = string.Empty;

	protected override void Start() {
		once = false;
		TryLoad = sceneToLoad;
		StartCoroutine(LoadNewLevel());
	}


	IEnumerator LoadNewLevel() {
		// Waits one frame so the loading screen is drawn once before the load begins.
		yield return null;
		AsyncOperation async = Application.LoadLevelAsync(TryLoad);
		while(!async.isDone) {
			if(progressBar != null)
				progressBar.value = async.progress;

			yield return null;
		}
		if(progressBar != null)
			progressBar.value = 1f;
	}

	IEnumerator loadLevelFromAssets(string sceneName)
    {
        yield return StartCoroutine(Initialize());
        yield return StartCoroutine(InitializeLevelAsync(sceneName, false));
    }
	
	/// <summary>
	/// Must finish before InitializeLevelAsync, which needs the manager's source set and
	/// initialized; loadLevelFromAssets keeps that order.
	/// </summary>
	protected IEnumerator Initialize()
    {
		if(payment == "pro") {
        	AssetBundleManager.SetSourceAssetBundleURL("http://bundles.example/stickman_fighting/files/SF1Pro/AssetBundles/");
		}
		else {
        	AssetBundleManager.SetSourceAssetBundleURL("http://bundles.example/stickman_fighting/files/SF1Free/AssetBundles/");
		}
        var request = AssetBundleManager.Initialize();
        if (request != null)
            yield return StartCoroutine(request);
    }

    protected IEnumerator InitializeLevelAsync(string levelName, bool isAdditive)
    {
        float startTime = Time.realtimeSinceStartup;
        var request = AssetBundleManager.LoadLevelAsync("stickman_scenes", levelName, isAdditive);
        if (request == null)
            yield break;
        yield return StartCoroutine(request);
        float elapsedTime = Time.realtimeSinceStartup - startTime;
        Debug.Log("Finished loading scene " + levelName + " in " + elapsedTime + " seconds");
    }

    void OnDestroy() {
		// Clears the saved LoadScene key once this loader goes away.
		PlayerPrefs.DeleteKey("LoadScene");
    }
}
