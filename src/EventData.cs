/*
 * Holds serializable event tables that EventHandler reads. Action events apply fixed resource
 * deltas. Random events offer options gated by resource requirements, and those options may grant
 * items. Quest events offer options gated by item counts.
 */
using UnityEngine;

[System.Serializable]
public class ActionEvents {
	
	public string eventDesc;
	public int foodChange;
	public int villagerChange;
	public int goldChange;
	public int houseChange;
	
}

[System.Serializable]
public class RandomEvents {
	
	public string eventDesc;
	public Option[] options;
	
	
}

[System.Serializable]
public class Option {
	public string optionDesc;
	public int foodReq;
	public int villagerReq;
	public int goldReq;
	public int houseReq;
	public int foodChange;
	public int villagerChange;
	public int goldChange;
	public int houseChange;
	/// <summary>
	/// Each flag that is true adds one of the matching item to GameControl when this option is
	/// chosen.
	/// </summary>
	public bool swordItem;
	public bool headItem;
	public bool shieldItem;
	public bool waterchipItem;
	public string resultDesc;
	
}

[System.Serializable]
public class QuestEvents {
	
	public string eventDesc;
	public QuestOption[] qOptions;
	
	
}

[System.Serializable]
public class QuestOption {
	public string optionDesc;
	public int swordNeeded;
	public int headNeeded;
	public int shieldNeeded;
	public int waterchipNeeded;
	public string resultDesc;
	/// <summary>
	/// When the chosen quest option has this set, GameControl.elderPoints rises by one.
	/// </summary>
	public bool isCorrectChoice;
	
}


public class EventData : MonoBehaviour {
	
	public ActionEvents[] foodEvents;
	public ActionEvents[] buildEvents;
	public ActionEvents[] fornicateEvents;
	
	public RandomEvents[] rndEvents;
	public QuestEvents[] questEvents;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	
	
}
