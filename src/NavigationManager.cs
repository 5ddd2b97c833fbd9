/*
 * Handles scene navigation for one screen. The back and next buttons load named scenes behind a
 * loading panel. The Escape key, which Android sends for its back button, goes back; on the title
 * scene it opens the exit dialog instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NavigationManager : MonoBehaviour {
	
	public string sceneToGoBack;
	public string sceneToGoNext;


	public bool isTitleScene;
	public GameObject exitDialog;

    public GameObject loadingPanel;
	
	// Use this for initialization
	void Start () {
		if(exitDialog != null) {
			exitDialog.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// TAP BACK BUTTON ON ANDROID (WINDOWS EDITOR)
		if(Input.GetKeyDown(KeyCode.Escape)) {
			
			if(isTitleScene) {
				exitDialog.SetActive(true);
			} else {
				ButtonBackClick();
			}
		}
	}
	
	public void ButtonNextClick() {
		
        loadingPanel.SetActive(true);
        SceneManager.LoadScene(sceneToGoNext);
    }
	
	public void ButtonBackClick() {
		
        loadingPanel.SetActive(true);
        SceneManager.LoadScene(sceneToGoBack);
    }
	
	public void ExitGame() {
		
		
		exitDialog.SetActive(false);
		
		using (AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
			// moveTaskToBack sends the app to the background through the Android activity instead
			// of quitting it.
			activity.Call<bool>("moveTaskToBack", true);
		}
		
		
	}
	
	public void CloseExitDialog() {
		exitDialog.SetActive(false);
	}
}
