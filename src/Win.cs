/*
 * Changes the camera background to a random color every waitTime seconds and reloads scene 0 while
 * space is held.
 */
using UnityEngine;

public class Win : MonoBehaviour {
	private float currentTime;
	private float origTime;
	public float waitTime = 10.0f;

	
	// Use this for initialization
	void Start () {
		origTime = Time.time+waitTime;
	}
	
	// Update is called once per frame
	void Update () {
		currentTime=Time.time;
		if(currentTime>origTime)
		{
		
		
		// Each channel is drawn from 0 to 0.9.
		camera.backgroundColor = new Color(Random.Range(0.0f,0.9f),Random.Range(0.0f,0.9f),Random.Range(0.0f,0.9f),0);
		origTime=Time.time+waitTime;
		}
		if(Input.GetKey(KeyCode.Space)) {
			Application.LoadLevel(0);
		}
	}
}
