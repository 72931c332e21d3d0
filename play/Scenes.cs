// The four scenes that the scripts load by number, set up in code with the objects, tags and
// Inspector values that the scripts look up; in Unity they live in the editor's scene files.
// The textures are blank placeholders for the art.
using UnityEngine;

/// <summary>
/// Builds each scene in code by its number; Program and the tests call Register before
/// Application.LoadLevel(0), because Host.Frame looks the pending number up in its dictionary at
/// the end of the frame, and an unregistered number throws KeyNotFoundException there.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Dictionary assignment replaces an earlier builder, so registering again for every test is
	/// harmless; the numbers are the ones the scripts pass to LoadLevel.
	/// </summary>
	public static void Register() {
		Host.Register(0, MainMenuScene);
		Host.Register(1, VillageScene);
		Host.Register(2, GameOverScene);
		Host.Register(3, WinScene);
	}

	/// <summary>
	/// The texture carries only a name, which GUI.Label and Host's GUITexture pass print as
	/// "&lt;name&gt;"; the tests match on that text, e.g. "&lt;endgame1&gt;".
	/// </summary>
	static Texture Tex(string name) {
		return new Texture { name = name };
	}

	/// <summary>
	/// The GameObject constructor already adds the object to Host.scene, so FindWithTag sees it at
	/// once; FindWithTag returns the first match in scene order, so each tag here goes to one
	/// object only.
	/// </summary>
	static GameObject Tagged(string name, string tag) {
		GameObject go = new GameObject(name);
		go.tag = tag;
		return go;
	}

	static void MainMenuScene() {
		// Alone in scene 0, the menu's button is the first one drawn and so is numbered 1, which
		// the tests expect as "[1] GO!".
		new GameObject("Main Menu").AddComponent<MainMenu>().gSkin = new GUISkin();
	}

	static void VillageScene() {
		Tagged("Main Camera", "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 8, -30);
		Tagged("Root", "Root").transform.position = new Vector3(0, 10, 0);
		GameObject ground = new GameObject("Ground");
		// Physics.Raycast tests layerMask & (1 << layer), so a ray needs a mask holding 256 to hit
		// the ground; the 60 x 1 x 60 box, centred on the origin, has its top face at y 0.5.
		ground.layer = 8;
		ground.AddComponent<BoxCollider>().size = new Vector3(60, 1, 60);
		GameControl control = Tagged("GameControl", "GameControl").AddComponent<GameControl>();
		// Host.Prefab takes the template out of the scene, so its scripts do not run and the
		// "Village:" count sees only clones.
		control.VillagerPrefab = Host.Prefab(new GameObject("Villager"));
		// Instantiate reads the clone's material.mainTexture to give it a fresh Material, so a
		// prefab renderer left without a material would throw NullReferenceException there.
		control.VillagerPrefab.AddComponent<Renderer>().material = new Material();
		control.VillagerPrefab.AddComponent<SphereCollider>();
		// Move scales velocity by max(0, 1 - drag x 0.02) each frame, here 0.9, and AddForce
		// divides by the mass of 5, so a force of 50 for one frame adds 0.2 to the speed.
		Rigidbody body = control.VillagerPrefab.AddComponent<Rigidbody>();
		body.mass = 5;
		body.drag = 5;
		// Four walk frames; the tests expect walk0 at rest and one of walk1 to walk3 while a
		// villager moves fast.
		control.VillagerPrefab.AddComponent<VillageCharacter>().anims = new Texture[] { Tex("walk0"), Tex("walk1"), Tex("walk2"), Tex("walk3") };
		control.HousePrefab = Scenery("House", 2);
		control.TreePrefab = Scenery("Tree", 4);
		Events(Tagged("EventData", "EventData").AddComponent<EventData>());
		IngameGUI bar = Tagged("IngameGUI", "IngameGUI").AddComponent<IngameGUI>();
		bar.skin = new GUISkin();
		bar.foodTex = Tex("food");
		bar.peopleTex = Tex("villagers");
		bar.housesTex = Tex("houses");
		bar.waterTex = Tex("water");
		bar.goldTex = Tex("gold");
		bar.swordTex = Tex("sword");
		bar.headTex = Tex("head");
		bar.shieldTex = Tex("shield");
		bar.waterchipTex = Tex("device");
		EventHandler panel = Tagged("EventHandler", "EventHandler").AddComponent<EventHandler>();
		panel.skin = new GUISkin();
		panel.eventBG = Tex("event");
	}

	/// <summary>
	/// Each piece of scenery is a box 2 wide and height tall, kept out of the scene as a template
	/// like the villager.
	/// </summary>
	static GameObject Scenery(string name, float height) {
		GameObject prefab = Host.Prefab(new GameObject(name));
		prefab.AddComponent<Renderer>().material = new Material();
		prefab.AddComponent<BoxCollider>().size = new Vector3(2, height, 2);
		prefab.AddComponent<VillageStatic>();
		return prefab;
	}

	/// <summary>
	/// Fields left unset stay 0 or false, so a row without changes, like the quarrel, only shows
	/// its text; the figures in each text are written by hand and must be kept in step with the
	/// fields.
	/// </summary>
	static void Events(EventData data) {
		data.foodEvents = new ActionEvents[] {
			new ActionEvents { eventDesc = "Your villagers pick berries in the forest. (+6 food)", foodChange = 6 },
			new ActionEvents { eventDesc = "The hunters bring home a deer. (+9 food)", foodChange = 9 },
			new ActionEvents { eventDesc = "Wolves attack the hunters. (+3 food, -1 villager)", foodChange = 3, villagerChange = -1 }
		};
		data.buildEvents = new ActionEvents[] {
			new ActionEvents { eventDesc = "Your villagers build a new house. (+1 house, -2 food)", houseChange = 1, foodChange = -2 },
			new ActionEvents { eventDesc = "A house goes up and the spare timber is sold. (+1 house, +2 gold)", houseChange = 1, goldChange = 2 },
			new ActionEvents { eventDesc = "The builders quarrel and nothing gets built." }
		};
		data.fornicateEvents = new ActionEvents[] {
			new ActionEvents { eventDesc = "A child is born! (+1 villager)", villagerChange = 1 },
			new ActionEvents { eventDesc = "Twins are born! (+2 villagers, -2 food)", villagerChange = 2, foodChange = -2 },
			new ActionEvents { eventDesc = "Nothing comes of it but a lot of noise." }
		};
		// The Req fields are thresholds: the tests show an option hidden while the village has
		// less than it asks, e.g. the tinker sale asks houseReq 3.
		data.rndEvents = new RandomEvents[] {
			new RandomEvents { eventDesc = "A stranger collapses at the gate, a sword on his back.", options = new Option[] {
				new Option { optionDesc = "Take his sword.", swordItem = true, resultDesc = "He will not miss it. You now have a sword." },
				new Option { optionDesc = "Nurse him back to health. (-5 food)", foodReq = 5, foodChange = -5, villagerChange = 1, resultDesc = "He recovers and settles in your village. (+1 villager)" } } },
			new RandomEvents { eventDesc = "A severed head is found in the well.", options = new Option[] {
				new Option { optionDesc = "Keep it.", headItem = true, resultDesc = "You now have a head. Nobody asks why." },
				new Option { optionDesc = "Pay a priest to bury it. (-2 gold)", goldReq = 2, goldChange = -2, foodChange = 4, resultDesc = "The grateful priest shares his supper. (+4 food)" } } },
			new RandomEvents { eventDesc = "Traders pass by with a shield.", options = new Option[] {
				new Option { optionDesc = "Trade 4 food for the shield.", foodReq = 4, foodChange = -4, shieldItem = true, resultDesc = "You now have a shield." },
				new Option { optionDesc = "Wave them on.", resultDesc = "The traders move on." } } },
			new RandomEvents { eventDesc = "A strange device falls from the sky.", options = new Option[] {
				new Option { optionDesc = "Pick it up.", waterchipItem = true, resultDesc = "You now have a device. It hums." },
				new Option { optionDesc = "Sell it to a tinker. (needs 3 houses)", houseReq = 3, goldChange = 3, resultDesc = "The tinker pays well. (+3 gold)" } } }
		};
		// The second argument is the index of the item each visitor wants, in the order sword,
		// head, shield, device, giving one quest for each item.
		data.questEvents = new QuestEvents[] {
			Quest("A knight asks for help to slay a dragon.", 0, "The knight slays the dragon and praises your wisdom."),
			Quest("A witch wants something gruesome for her brew.", 1, "The witch cackles with delight and blesses your village."),
			Quest("A soldier must hold a bridge against an army.", 2, "The soldier holds the bridge and sings of your foresight."),
			Quest("A thirsty wanderer searches for water in the wasteland.", 3, "The device finds water. The wanderer hails you as a true elder.")
		};
	}

	// One option per item, each needing one of it; only the item at correct earns an elder point.
	static QuestEvents Quest(string desc, int correct, string thanks) {
		string[] items = { "sword", "head", "shield", "device" };
		QuestOption[] options = new QuestOption[4];
		for(int i = 0; i < 4; i++) {
			// For Quest(..., 1, ...) option 1 reads "Offer the head." with headNeeded 1,
			// isCorrectChoice true and the thanks as result, while option 0 needs a sword and
			// answers "The visitor takes the sword and leaves, unimpressed."
			options[i] = new QuestOption { optionDesc = "Offer the " + items[i] + ".", swordNeeded = i == 0 ? 1 : 0, headNeeded = i == 1 ? 1 : 0, shieldNeeded = i == 2 ? 1 : 0, waterchipNeeded = i == 3 ? 1 : 0, isCorrectChoice = i == correct, resultDesc = i == correct ? thanks : "The visitor takes the " + items[i] + " and leaves, unimpressed." };
		}
		return new QuestEvents { eventDesc = desc, qOptions = options };
	}

	static void GameOverScene() {
		GameObject words = new GameObject("Game Over Text");
		// Host prints each GUIText's text every frame; GameOverText fills it in, and the tests
		// read the score message from it.
		words.AddComponent<GUIText>();
		words.AddComponent<GameOverText>();
	}

	static void WinScene() {
		// Host prints one "Background:" line per camera before any picture, so this camera's
		// colour is Screen[0] in the win test; Win sits on the camera object.
		new GameObject("Main Camera").AddComponent<Camera>().gameObject.AddComponent<Win>();
		GameObject art = new GameObject("Endgame Art");
		art.AddComponent<GUITexture>().texture = Tex("endgame1");
		// The GUITexture starts on endgame1, and the tests see it alternate with endgame2 each
		// time the clock moves on by 10 seconds.
		art.AddComponent<EndgameTextureSwitch>().tex = new Texture[] { Tex("endgame1"), Tex("endgame2") };
	}
}
