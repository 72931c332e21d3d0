/*
 * Draws the resource readout every frame and, while isActive, the action buttons. A click clears
 * isActive and hands the turn to EventHandler, which sets isActive back once its flow ends. Item
 * rows appear only when their count is positive, and the visitor button needs at least one item.
 * Reaching four elder points loads scene 3.
 */
using UnityEngine;

public class IngameGUI : MonoBehaviour {
	
	public GUISkin skin;
	private EventHandler eventHandlerScript;
	private GameControl gameControlScript;
	public Texture foodTex;
	public Texture peopleTex;	// villagers
	public Texture housesTex;
	public Texture waterTex;
	public Texture goldTex;
	public Texture swordTex;
	public Texture headTex;
	public Texture shieldTex;
	public Texture waterchipTex;
	/// <summary>
	/// Acts as a turn lock: the buttons stay hidden until EventHandler sets this true after a
	/// random event's OK.
	/// </summary>
	public bool isActive = true;
	/// <summary>
	/// xSpace is the left margin, and ySpacing is both the top margin and the row pitch, so with 10
	/// row n sits at y = 10 × n, from 10 down to 80.
	/// </summary>
	public float xSpace = 10.0f;
	public float ySpacing = 10.0f;
	
	// Use this for initialization
	void Start () {
		gameControlScript = GameObject.FindWithTag("GameControl").GetComponent(typeof(GameControl)) as GameControl;
		eventHandlerScript = GameObject.FindWithTag("EventHandler").GetComponent(typeof(EventHandler)) as EventHandler;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnGUI() {
		GUI.skin = skin;
		// start of icons
		GUI.Label(new Rect(xSpace,ySpacing,32,32), peopleTex);
		// Each count sits 32 to the right of its icon and 4 lower.
		GUI.Label(new Rect(xSpace+32,ySpacing+4,120,32), "x"+gameControlScript.Villagers);
		GUI.Label(new Rect(xSpace,ySpacing*2,32,32), housesTex);
		GUI.Label(new Rect(xSpace+32,ySpacing*2+4,120,32), "x"+gameControlScript.Houses);
		GUI.Label(new Rect(xSpace,ySpacing*3,32,32), foodTex);
		GUI.Label(new Rect(xSpace+32,ySpacing*3+4,120,32), "x"+gameControlScript.Food);
		GUI.Label(new Rect(xSpace,ySpacing*4,32,32), goldTex);
		GUI.Label(new Rect(xSpace+32,ySpacing*4+4,120,32), "x"+gameControlScript.Gold);
		if(gameControlScript.sword > 0) {
			GUI.Label(new Rect(xSpace,ySpacing*5,32,32), swordTex);
			GUI.Label(new Rect(xSpace+32,ySpacing*5+4,120,32), gameControlScript.sword.ToString()+"x Sword");
		}
		
		if(gameControlScript.shield > 0) {
			GUI.Label(new Rect(xSpace,ySpacing*6,32,32), shieldTex);
			GUI.Label(new Rect(xSpace+32,ySpacing*6+4,120,32), gameControlScript.shield.ToString()+"x Shield");
		}
		
		if(gameControlScript.head > 0) {
			GUI.Label(new Rect(xSpace,ySpacing*7,32,32), headTex);
			GUI.Label(new Rect(xSpace+32,ySpacing*7+4,120,32), gameControlScript.head.ToString()+"x Head");
		}
		
		if(gameControlScript.waterchip > 0) {
			GUI.Label(new Rect(xSpace,ySpacing*8,32,32), waterchipTex);
			GUI.Label(new Rect(xSpace+32,ySpacing*8+4,120,32), gameControlScript.waterchip.ToString()+"x Device");
		}
		
		// eoi icons
		
		// elder pointer
		if(gameControlScript.elderPoints > 0 && isActive) {
			GUI.Label(new Rect(750,ySpacing,250,32), "You have "+ gameControlScript.elderPoints.ToString() + " out of 4 elder points!");
		}
		// eoi ep
		
		if(isActive) {
			if(GUI.Button(new Rect(10,400,120,32), "Gather food")) {
				isActive = false;
				eventHandlerScript.processAction("food");
			}
			if(GUI.Button(new Rect(150,400,120,32), "Build house")) {
				isActive = false;
				eventHandlerScript.processAction("build");
			}
			if(GUI.Button(new Rect(290,400,120,32), "Fornicate")) {
				isActive = false;
				eventHandlerScript.processAction("fornicate");
			}
			// The visitor button appears only when the four item counts sum to more than zero.
			if((gameControlScript.sword + gameControlScript.shield + gameControlScript.head + gameControlScript.waterchip) > 0) {
				if(GUI.Button(new Rect(430,400,120,32), "Accept visitor!")) {
					isActive = false;
					eventHandlerScript.processQuest();
				}
			}
			// This is checked only while isActive, so the win scene loads after the event window
			// has closed.
			if(gameControlScript.elderPoints >= 4) {
				Application.LoadLevel(3);
			}
		}
	}
}
