/*
 * A loading screen derived from Main that loads Main.sceneToLoad asynchronously and mirrors
 * progress in an optional slider and label. Awake registers an empty back action, which OnDestroy
 * removes, and caches the localized loading text. Start begins the load only when the scene name
 * is non-empty, otherwise it logs an error.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Dummy : Main {
    [Header("Dummy")]
	public Slider progressBar = null;
	public Text progressLabel = null;
	
	private string loadingText;
	public string loadingLocalizationKey = "loading";

    protected override void Awake()
    {
        base.Awake();

        Main.AddEmptyBackAction();
        
		loadingText = Localization.GetText(loadingLocalizationKey);
    }
	
    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        if ((Main.sceneToLoad == null) || (Main.sceneToLoad == string.Empty))
		{
			Debug.LogError("Bad scene name");
		}
		else
		{
		    StartCoroutine(LoadNewLevel());
		}

    }
	
    IEnumerator LoadNewLevel() {
		
        // Waits one frame, so the load starts after this frame's Start calls have finished.
        yield return null;
		
        AsyncOperation async = Application.LoadLevelAsync(sceneToLoad);

        while (!async.isDone) {
			
            if (progressLabel != null)
			{
				// The cast truncates, so progress 0.456 shows loadingText followed by " 45%".
				progressLabel.text = loadingText + " " + ((int)(async.progress * 100.0f)).ToString() + "%";
			}
            
			if (progressBar != null)
			{
				progressBar.value = async.progress;
			}
			
            yield return null;
        }

        // Set explicitly after isDone, since the last value shown inside the loop can be below 1.
        if (progressLabel != null)
        {
            progressLabel.text = loadingText + " 100%";
        }
		
		if (progressBar != null)
		{
			progressBar.value = 1; 
		}
    }
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		Main.RemoveBackAction();
	}
}
