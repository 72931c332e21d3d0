using UnityEngine;

public class MainMenu : MonoBehaviour {

	public GUISkin gSkin;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI() {
		GUI.skin = gSkin;
		if(GUI.Button(new Rect(100,25,200,50), "GO!")) {
			// Seeds the starting state that GameControl.Start reads from PlayerPrefs; Score is
			// reset so an old result is not shown.
			PlayerPrefs.SetInt("Villagers",5);
			PlayerPrefs.SetInt("Houses",2);
			PlayerPrefs.SetInt("Food",15);
			PlayerPrefs.SetInt("Gold",0);
			PlayerPrefs.SetInt("Score",0);
			Application.LoadLevel(1);
		}
	}
}
