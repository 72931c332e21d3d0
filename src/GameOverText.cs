/*
 * Shows the final score read from PlayerPrefs under Score, adds a remark for scores 0 to 3, and
 * reloads scene 0 while space is held.
 */
using UnityEngine;

public class GameOverText : MonoBehaviour {
private int score;
	// Use this for initialization
	void Start () {
		score = PlayerPrefs.GetInt("Score");
		GetComponent<GUIText>().text = "You managed to aquire "+score.ToString()+" points for your performance as a village elder.";
		// Other scores, such as 4 or more, get no remark line.
		if(score == 0) {
			GetComponent<GUIText>().text += "\n\nBad elder!";
		} else if(score == 1) {
			GetComponent<GUIText>().text += "\n\nA for effort!";
		} else if(score == 2) {
			GetComponent<GUIText>().text += "\n\nAchievement unlocked: Not the worst elder in the world.";
		} else if(score == 3) {
			GetComponent<GUIText>().text += "\n\nSo close. You just needed one more point to win.";
		}
		GetComponent<GUIText>().text += "\n\nPress space to apply for next years elder training program.";
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.Space)) {
			Application.LoadLevel(0);
		}
	}
}
