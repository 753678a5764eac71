using UnityEngine;

public class SplashScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Holds the splash for two seconds before loading the main menu.
		Invoke ("loadScene", 2f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void loadScene() {
		Application.LoadLevel (Constant.Scenes.MainMenu.ToString());
	}
}
