/*
 * Runs each turn inside a modal event window. processAction or processQuest sets a processing flag
 * and isActive, and OnGUI then checks the flags in a fixed order. Each OK or option click clears
 * one flag and sets the next. An action goes to endTurn, then to a random event, then to allDone,
 * which hands input back to IngameGUI. A quest goes through questDone into endTurn and then on to
 * a random event. When gameOver is set, the button stores elderPoints as Score and loads scene 2.
 */
using UnityEngine;

public class EventHandler : MonoBehaviour {

	private EventData eventDataScript;
	private GameControl gameControlScript;
	private IngameGUI ingameGUIScript;
	
	public GUISkin skin;
	public Texture eventBG;
	
	/// <summary>
	/// Each stage overwrites this text, and endTurn appends the tribute line to it.
	/// </summary>
	private string eventText = string.Empty;
	
	public bool isActive = false;
	private bool processingAction = false;
	private bool processingEndTurn = false;
	private bool processingRandomEvent = false;
	private bool processingQuestEvent = false;
	private bool gameOver = false;
	private bool allDone = false;
	private bool questDone = false;
	
	/// <summary>
	/// Indexes rndEvents or questEvents, whichever is being processed; OnGUI reads it every frame
	/// to rebuild the option buttons.
	/// </summary>
	private int rndEventNum;
	
	void SaveState() {
		
	}
	
	// Use this for initialization
	void Start () {
		// The references are cached once, so the tagged objects must exist when Start runs.
		eventDataScript = GameObject.FindWithTag("EventData").GetComponent(typeof(EventData)) as EventData;
		gameControlScript = GameObject.FindWithTag("GameControl").GetComponent(typeof(GameControl)) as GameControl;
		ingameGUIScript = GameObject.FindWithTag("IngameGUI").GetComponent(typeof(IngameGUI)) as IngameGUI;
	}
	
	/// <summary>
	/// Feeds the villagers and then pays gold tribute based on housing. The food need is
	/// ceil(villagers × 0.6), so 5 villagers need 3 and 7 need ceil(4.2) = 5. With 7 villagers and
	/// 2 food, the shortfall of 3 becomes 3 deaths and food drops to 0.
	/// </summary>
	public void endTurn() {
		processingEndTurn = true;
		
		int foodNeedPerDay = (Mathf.CeilToInt(gameControlScript.Villagers*0.6f));
		if(gameControlScript.Food >= foodNeedPerDay) {
			eventText = "Your villagers eat after a long day's work. (-"+foodNeedPerDay.ToString()+" food)";
			gameControlScript.Food -= foodNeedPerDay;
		} else {
			eventText = "There is not enough food for everyone in the village! "+(foodNeedPerDay - gameControlScript.Food).ToString()+" villagers die of starvation!";
			// The shortfall must be read before Food is zeroed on the next line; the Villagers
			// setter removes one scene object per lost villager.
			gameControlScript.Villagers -= foodNeedPerDay - gameControlScript.Food;
			gameControlScript.Food = 0;
		}
		
		
		
		
		
		// An emptied village ends the game, and clearing processingEndTurn lets OnGUI fall through
		// to the gameOver button.
		if(gameControlScript.Villagers < 1) {
			eventText += "There are no villagers left in your village...";
			processingEndTurn = false;
			gameOver = true;
		} else {
			// Tribute tiers by crowding: if houses ≥ villagers, pay the villager count; if houses
			// × 1.5 ≥ villagers, pay floor(0.6 × villagers); if houses × 2 ≥ villagers, pay
			// floor(0.3 × villagers); otherwise pay nothing. For example, with 2 houses and 4
			// villagers, 2 and 3 fall short but 4 ≥ 4, so the tribute is floor(1.2) = 1 gold.
			if(gameControlScript.Houses >= gameControlScript.Villagers) {
				int tribute = Mathf.FloorToInt(gameControlScript.Villagers);		
				eventText = eventText+"\nYour villagers pays a tribute of "+tribute.ToString()+" gold before retreating to their spacious homes.";
				gameControlScript.Gold += tribute;
			} else {
				if(gameControlScript.Houses*1.5 >= gameControlScript.Villagers) {
					int tribute = Mathf.FloorToInt(gameControlScript.Villagers*.6f);		
					eventText = eventText+"\nYour villagers pays a tribute of "+tribute.ToString()+" gold before retreating to their homes.";
					gameControlScript.Gold += tribute;
				} else {
					if(gameControlScript.Houses*2 >= gameControlScript.Villagers) {
						int tribute = Mathf.FloorToInt(gameControlScript.Villagers*.3f);		
						eventText = eventText+"\nYour villagers pays tribute of "+tribute.ToString()+" gold before retreating to their crowded quarters.";
						gameControlScript.Gold += tribute;	
					} else {
						eventText = eventText+"\nAfter eating, your villagers forget to pay any tribute and are more worried about where they will sleep tonight";	
					}
				}
			}
		}
		
	}
	
	public void getRandomEvent() {
		// Random.Range with int bounds excludes the upper bound, so the index stays inside
		// rndEvents, which must not be empty.
		rndEventNum = Random.Range(0,eventDataScript.rndEvents.Length);
		eventText = eventDataScript.rndEvents[rndEventNum].eventDesc;
		processingRandomEvent = true;
	}
	
	/// <summary>
	/// Picks a quest event at random and opens the window at once; the turn continues only after a
	/// qOption is chosen.
	/// </summary>
	public void processQuest() {
		rndEventNum = Random.Range(0,eventDataScript.questEvents.Length);
		Debug.Log("eventNum: "+rndEventNum);
		Debug.Log(eventDataScript.questEvents[rndEventNum].eventDesc);
		eventText = eventDataScript.questEvents[rndEventNum].eventDesc;
		processingQuestEvent = true;
		isActive = true;
	}
	
	/// <summary>
	/// Applies one random entry of the table named by action, adding its deltas through
	/// GameControl's clamping setters. Any other string leaves the state and text unchanged but
	/// still opens the window, and its OK leads to endTurn.
	/// </summary>
	public void processAction(string action) {
		
		processingAction = true;
		
		// Checked first so that an empty village ends the game instead of acting; processingAction
		// is cleared so OnGUI reaches the gameOver button.
		if(gameControlScript.Villagers < 1) {
			eventText = "There are no villagers left to do anything!";
			processingAction = false;
			gameOver = true;
		} else {
			if(action == "food") {
				int eventNum = Random.Range(0,eventDataScript.foodEvents.Length);
				eventText = eventDataScript.foodEvents[eventNum].eventDesc;
				gameControlScript.Food += eventDataScript.foodEvents[eventNum].foodChange;
				gameControlScript.Villagers += eventDataScript.foodEvents[eventNum].villagerChange;
				gameControlScript.Houses += eventDataScript.foodEvents[eventNum].houseChange;
				gameControlScript.Gold += eventDataScript.foodEvents[eventNum].goldChange;
			} else {
				if(action == "build") {
					int eventNum = Random.Range(0,eventDataScript.buildEvents.Length);
					eventText = eventDataScript.buildEvents[eventNum].eventDesc;
					gameControlScript.Food += eventDataScript.buildEvents[eventNum].foodChange;
					gameControlScript.Villagers += eventDataScript.buildEvents[eventNum].villagerChange;
					gameControlScript.Houses += eventDataScript.buildEvents[eventNum].houseChange;
					gameControlScript.Gold += eventDataScript.buildEvents[eventNum].goldChange;
				} else {
					if(action == "fornicate") {
						// A single villager does not draw from the fornicate table, so only the
						// text is set and resources stay the same.
						if(gameControlScript.Villagers == 1) {
							eventText = "Your lone villager tries to fornicate as best he can, but to no avail.";
						} else {
							int eventNum = Random.Range(0,eventDataScript.fornicateEvents.Length);
							eventText = eventDataScript.fornicateEvents[eventNum].eventDesc;
							gameControlScript.Food += eventDataScript.fornicateEvents[eventNum].foodChange;
							gameControlScript.Villagers += eventDataScript.fornicateEvents[eventNum].villagerChange;
							gameControlScript.Houses += eventDataScript.fornicateEvents[eventNum].houseChange;
							gameControlScript.Gold += eventDataScript.fornicateEvents[eventNum].goldChange;
						}
					}
				}
			}
		}		
		
		// Opening the window after any branch lets OnGUI drive the rest of the turn.
		isActive = true;
		
		
	}

	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnGUI() {
		GUI.skin = skin;
		if(isActive) {
			GUI.Label(new Rect(160,10,700,450),eventBG);
			GUI.Label(new Rect(170,100,670,200),eventText);
			// Only the first set flag in the order action, end turn, random event, quest, allDone,
			// questDone, gameOver gets a button, so together the flags act as one state value.
			if(processingAction) {
			if(GUI.Button(new Rect(450,400,100,32),"OK")) {
				processingAction = false;
				endTurn();
			}
		} else {
			if(processingEndTurn) {
				if(GUI.Button(new Rect(450,400,100,32),"OK")) {
					processingEndTurn = false;
					getRandomEvent();
				}
			} else {
				if(processingRandomEvent) {
					// Only options whose four resource requirements are all met get a button. The
					// row offset follows the array index, so hidden options leave gaps.
					for(int i = 0; i < eventDataScript.rndEvents[rndEventNum].options.Length; i++) {
						if(gameControlScript.Villagers >= eventDataScript.rndEvents[rndEventNum].options[i].villagerReq && gameControlScript.Food >= eventDataScript.rndEvents[rndEventNum].options[i].foodReq && gameControlScript.Houses >= eventDataScript.rndEvents[rndEventNum].options[i].houseReq && gameControlScript.Gold >= eventDataScript.rndEvents[rndEventNum].options[i].goldReq) {
							if(GUI.Button(new Rect(190, 320+(i*32),620,21), eventDataScript.rndEvents[rndEventNum].options[i].optionDesc)) {
								// The deltas go through GameControl's setters, so negative totals
								// clamp to zero and villager and house objects are spawned or
								// removed.
								gameControlScript.Food += eventDataScript.rndEvents[rndEventNum].options[i].foodChange;
								gameControlScript.Villagers += eventDataScript.rndEvents[rndEventNum].options[i].villagerChange;
								gameControlScript.Gold += eventDataScript.rndEvents[rndEventNum].options[i].goldChange;
								gameControlScript.Houses += eventDataScript.rndEvents[rndEventNum].options[i].houseChange;
								// items
								if(eventDataScript.rndEvents[rndEventNum].options[i].swordItem) {
									gameControlScript.sword += 1;
								}
								if(eventDataScript.rndEvents[rndEventNum].options[i].headItem) {
									gameControlScript.head += 1;
								}
								if(eventDataScript.rndEvents[rndEventNum].options[i].shieldItem) {
									gameControlScript.shield += 1;
								}
								if(eventDataScript.rndEvents[rndEventNum].options[i].waterchipItem) {
									gameControlScript.waterchip += 1;
								}
								// eoi items
								eventText = eventDataScript.rndEvents[rndEventNum].options[i].resultDesc;
								// allDone makes the next frame show an OK that returns control to
								// IngameGUI.
								allDone = true;
								processingRandomEvent = false;
							}
						}
					}
				} else {
					if(processingQuestEvent) {
						for(int i = 0; i < eventDataScript.questEvents[rndEventNum].qOptions.Length; i++) {
							// A quest option needs enough of each item, and choosing it consumes
							// the required counts.
							if(gameControlScript.sword >= eventDataScript.questEvents[rndEventNum].qOptions[i].swordNeeded && gameControlScript.head >= eventDataScript.questEvents[rndEventNum].qOptions[i].headNeeded && gameControlScript.shield >= eventDataScript.questEvents[rndEventNum].qOptions[i].shieldNeeded && gameControlScript.waterchip >= eventDataScript.questEvents[rndEventNum].qOptions[i].waterchipNeeded) {
								if(GUI.Button(new Rect(190, 320+(i*32),620,21), eventDataScript.questEvents[rndEventNum].qOptions[i].optionDesc)) {
									gameControlScript.sword -= eventDataScript.questEvents[rndEventNum].qOptions[i].swordNeeded;
									gameControlScript.head -= eventDataScript.questEvents[rndEventNum].qOptions[i].headNeeded;
									gameControlScript.shield -= eventDataScript.questEvents[rndEventNum].qOptions[i].shieldNeeded;
									gameControlScript.waterchip -= eventDataScript.questEvents[rndEventNum].qOptions[i].waterchipNeeded;
									if(eventDataScript.questEvents[rndEventNum].qOptions[i].isCorrectChoice) {
										gameControlScript.elderPoints += 1;
									}
									eventText = eventDataScript.questEvents[rndEventNum].qOptions[i].resultDesc;
									// questDone leads to endTurn, so accepting a visitor also
									// triggers feeding and tribute.
									questDone = true;
									processingQuestEvent = false;
								}
							}
						}
					} else {
						if(allDone) {
							if(GUI.Button(new Rect(450,400,100,32),"OK")) {
								allDone = false;
								isActive = false;
								// Hands input back to IngameGUI, which shows its action buttons
								// again.
								ingameGUIScript.isActive = true;
							}
						} else {
							if(questDone) {
								if(GUI.Button(new Rect(450,400,100,32),"OK")) {
									questDone = false;
									endTurn();
								}
							} else {
								if(gameOver) {
									if(GUI.Button(new Rect(450,400,100,32),"Oh shit")) {
										// Score goes into PlayerPrefs under the key that
										// GameOverText reads.
										PlayerPrefs.SetInt("Score", gameControlScript.elderPoints);
										Application.LoadLevel(2);
									}
								}
							}
						}
					}
				}
			}
		}
	   }
	}
}
