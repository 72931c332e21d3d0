/*
 * Holds the village's resources, item counts and elder points, and keeps the scene in step with
 * them. Setting Villagers or Houses spawns or destroys clone objects near the Root-tagged object,
 * while Gold and Food only clamp at zero. Start loads the starting counts from PlayerPrefs, which
 * builds the initial objects, and then scatters ten trees.
 */
using UnityEngine;

public class GameControl : MonoBehaviour {

	public int myVillagers;
	public int myHouses;
	public int myGold;
	public int myFood;
	
	public int sword; 
	public int head;
	public int shield;
	public int waterchip;
	
	public int elderPoints = 0;
	
	public GameObject VillagerPrefab;
	public GameObject HousePrefab;
	public GameObject TreePrefab;
	
	private GameObject rootPlacer;
	
	/// <summary>
	/// Setter keeps one Villager(Clone) object per villager; negative values clamp to zero.
	/// </summary>
	public int Villagers {
		get {
			return myVillagers;
		}
		set {
			if(value >= 0) {
				// change is the difference to the new count; going from 5 to 3 runs the removal
				// loop twice, and each pass destroys one object found by the name Villager(Clone).
				int change = value - myVillagers;
				if(change > 0) {
					for(int i = 0; i < change; i++) {
						makeStuff(VillagerPrefab);
					}
				} else {
					Debug.Log("change is "+change);
					for(int i = change; i < 0; i++) {
						GameObject kill = GameObject.Find("Villager(Clone)");
						// DestroyImmediate removes the object at once, so the next Find in the
						// loop returns a different clone.
						DestroyImmediate(kill);
					}
				}
				myVillagers = value;
			} else {
				// A negative value becomes a recursive set to 0, which removes every villager
				// object.
				Villagers = 0;
			}
		}
	}
	
	public int Houses {
		get {
			return myHouses;
		}
		set {
			if(value >=0) {
				int change = value - myHouses;
				if(change > 0) {
					for(int i =0; i < change; i++) {
						makeStuff(HousePrefab);
					}
				} else {
					for(int i = change; i < 0; i++) {
						GameObject kill = GameObject.Find("House(Clone)");
						Debug.Log("killing a haos: "+kill.name);
						DestroyImmediate(kill);
					}
				}
				myHouses = value;
			} else {
				Houses = 0;
			}
		}
	}
	
	public int Gold {
		get {
			return myGold;
		}
		set {
			if(value >= 0) {
				myGold = value;
			} else {
				myGold = 0;
			}
		}
	}
	
	public int Food {
		get {
			return myFood;
		}
		set {
			if(value >= 0) {
				myFood = value;
			} else {
				myFood = 0;
			}
		}
	}
	
	
	// Use this for initialization
	void Start () {
		// This must run before the setters below, because makeStuff places objects relative to it.
		rootPlacer = GameObject.FindWithTag("Root");
		Villagers = PlayerPrefs.GetInt("Villagers");
		Houses = PlayerPrefs.GetInt("Houses");
		Food = PlayerPrefs.GetInt("Food");
		Gold = PlayerPrefs.GetInt("Gold");
		for(int i = 0; i < Villagers; i++) {
		}
		for(int i = 0; i < Houses; i++) {
		}
		for(int i=0; i < 10; i++) {
			// Trees use a spread of -25 to 24 around the root on x and z, wider than the -10 to 9
			// that makeStuff uses.
			Instantiate(TreePrefab,new Vector3(rootPlacer.transform.position.x+Random.Range(-25,25), rootPlacer.transform.position.y, rootPlacer.transform.position.z+Random.Range(-25,25)), Quaternion.identity);
		}
	}
	
	private void makeStuff(GameObject fab) {
		Instantiate(fab,new Vector3(rootPlacer.transform.position.x+Random.Range(-10,10), rootPlacer.transform.position.y, rootPlacer.transform.position.z+Random.Range(-10,10)), Quaternion.identity);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
