/*
 * Alternates this object's GUITexture between the first two entries of tex, swapping every
 * waitTime seconds. origTime holds the time of the next swap, and activeTex holds which entry is
 * currently shown.
 */
using UnityEngine;

public class EndgameTextureSwitch : MonoBehaviour {
	
	public Texture[] tex;
	private float currentTime;
	private float origTime;
	private int activeTex;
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
			if(activeTex==0)
			{
			
				gameObject.GetComponent<GUITexture>().texture = tex[1];
				activeTex=1;
				origTime=Time.time+waitTime;
			}
			else
			{
				gameObject.GetComponent<GUITexture>().texture = tex[0];
				activeTex=0;
				origTime=Time.time+waitTime;
			}
		}
		}
}
