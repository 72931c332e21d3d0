/*
 * Drives the game the way Program does, calling Host.Frame and reading Host.Screen, the lines the
 * last frame drew. A button is clicked by finding its label on screen and passing its number to
 * the next frame. The constructor loads the menu, presses GO!, keeps the village's GameControl and
 * EventData, and swaps the food and random pools for single calm rows so each outcome is fixed.
 * Host's scene, PlayerPrefs and Time are static and shared between tests, so the tests run one at
 * a time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as the program does: play's scenes, scene 0, then GO! clicked on the menu.
public class GameTests {
	/// <summary>
	/// Only grows; tests add to it to jump the clock, and Host.Frame copies it into Time.time.
	/// </summary>
	float time;
	GameControl control;
	EventData data;

	/// <summary>
	/// The first Step runs a frame that builds the pending level 0 at its end, then a frame in
	/// which the menu starts and draws GO!. Score is set to 3 here so a test can see GO! reset it
	/// to 0.
	/// </summary>
	public GameTests() {
		Scenes.Register();
		Application.LoadLevel(0);
		Step();
		PlayerPrefs.SetInt("Score", 3);
		Click("GO!");
		control = GameObject.FindWithTag("GameControl").GetComponent<GameControl>();
		data = GameObject.FindWithTag("EventData").GetComponent<EventData>();
		// Random.Range(0, 1) returns 0, so a one-row pool always yields that row.
		data.foodEvents = new ActionEvents[] { new ActionEvents { eventDesc = "Berries" } };
		data.rndEvents = new RandomEvents[] { new RandomEvents { eventDesc = "Calm", options = new Option[] { new Option { optionDesc = "Rest", resultDesc = "Rested" } } } };
	}

	/// <summary>
	/// The click counts only in the first frame; a level loaded then is built at its end, and the
	/// second, quiet frame lets its scripts start and draw, so the screen read afterwards shows the
	/// result with no button pressed.
	/// </summary>
	void Step(int click = 0, bool space = false) {
		Host.Frame(time += 0.02f, click, space);
		Host.Frame(time += 0.02f, 0, false);
	}

	void Click(string label) {
		// Single throws unless exactly one line ends with the label, so a missing or doubled
		// button fails the test; "[3] Gather food" gives 3.
		string line = Host.Screen.Single(shown => shown.EndsWith("] " + label));
		Step(int.Parse(line.Substring(1, line.IndexOf(']') - 1)));
	}

	bool Shows(string text) {
		return Host.Screen.Any(line => line.Contains(text));
	}

	bool HasButton(string label) {
		// Matching the "] " before the label counts only buttons, not a plain line holding the
		// same words.
		return Host.Screen.Any(line => line.EndsWith("] " + label));
	}

	[Fact]
	public void GoStoresTheStartAndBuildsTheVillage() {
		// Score reads 0 though the constructor stored 3, so GO! resets it along with setting the
		// starting stores.
		Assert.Equal(new[] { 5, 2, 15, 0, 0 }, new[] { "Villagers", "Houses", "Food", "Gold", "Score" }.Select(PlayerPrefs.GetInt));
		Assert.Contains("Village: Villager(Clone) x5, House(Clone) x2, Tree(Clone) x10", Host.Screen);
		// The counter lines match the stores in the order villagers, houses, food, gold.
		Assert.Equal(new[] { "x5", "x2", "x15", "x0" }, Host.Screen.Where(line => line.StartsWith("x")));
	}

	[Theory]
	[InlineData("Gather food", "Food row", 5, 2, 19)]
	[InlineData("Build house", "Build row", 5, 3, 15)]
	[InlineData("Fornicate", "Fornicate row", 6, 2, 15)]
	public void AnActionAppliesOneRowOfItsKind(string action, string text, int villagers, int houses, int food) {
		// One row per action pins the result: Gather food takes food from 15 to 19, Build house
		// houses from 2 to 3, Fornicate villagers from 5 to 6.
		data.foodEvents = new ActionEvents[] { new ActionEvents { eventDesc = "Food row", foodChange = 4 } };
		data.buildEvents = new ActionEvents[] { new ActionEvents { eventDesc = "Build row", houseChange = 1 } };
		data.fornicateEvents = new ActionEvents[] { new ActionEvents { eventDesc = "Fornicate row", villagerChange = 1 } };
		Click(action);
		Assert.True(Shows(text));
		Assert.Equal(new[] { villagers, houses, food }, new[] { control.Villagers, control.Houses, control.Food });
		Assert.Contains("Village: Villager(Clone) x" + villagers + ", House(Clone) x" + houses + ", Tree(Clone) x10", Host.Screen);
	}

	[Fact]
	public void ALoneVillagerCannotFornicateAndNoVillagerEndsTheGame() {
		control.Villagers = 1;
		Click("Fornicate");
		Assert.True(Shows("Your lone villager tries to fornicate"));
		Assert.Equal(1, control.Villagers);
		// These clicks walk through the rest of the turn, including the calm event's Rest option,
		// before the villager count is set to 0.
		Click("OK");
		Click("OK");
		Click("Rest");
		Click("OK");
		control.Villagers = 0;
		Click("Gather food");
		Assert.True(Shows("There are no villagers left to do anything!"));
		Assert.True(HasButton("Oh shit"));
	}

	/// <summary>
	/// Read across a row: with 5 villagers food drops from 15 to 12, and tribute falls with fewer
	/// houses, 5 houses giving 5 gold and 2 giving none; with only 1 food, 2 of the 5 villagers die
	/// and food ends at 0.
	/// </summary>
	[Theory]
	[InlineData(5, 5, 15, 5, 12, 5, "spacious homes")]
	[InlineData(5, 4, 15, 5, 12, 3, "retreating to their homes")]
	[InlineData(5, 3, 15, 5, 12, 1, "crowded quarters")]
	[InlineData(5, 2, 15, 5, 12, 0, "forget to pay any tribute")]
	[InlineData(5, 2, 1, 3, 0, 1, "2 villagers die of starvation!")]
	[InlineData(1, 0, 0, 0, 0, 0, "There are no villagers left in your village")]
	public void EndOfTurnFeedsThenPaysTributeByHousing(int villagers, int houses, int food, int villagersAfter, int foodAfter, int gold, string text) {
		control.Villagers = villagers;
		control.Houses = houses;
		control.Food = food;
		Click("Gather food");
		Click("OK");
		Assert.True(Shows(text));
		Assert.Equal(new[] { villagersAfter, foodAfter, gold }, new[] { control.Villagers, control.Food, control.Gold });
		Assert.Equal(villagersAfter == 0, HasButton("Oh shit"));
	}

	[Fact]
	public void ARandomEventOffersOnlyAffordableOptionsAndGrantsItems() {
		// After the turn's meal food is 12 and gold 0, since 2 houses pay no tribute, so "Buy
		// everything" is exactly affordable and leaves 0 food, while "Buy a house", asking 1 gold,
		// is hidden.
		data.rndEvents = new RandomEvents[] { new RandomEvents { eventDesc = "Traders", options = new Option[] {
			new Option { optionDesc = "Wave them on" },
			new Option { optionDesc = "Buy everything", foodReq = 12, foodChange = -12, goldChange = 1, swordItem = true, headItem = true, shieldItem = true, waterchipItem = true, resultDesc = "Bought" },
			new Option { optionDesc = "Buy a house", goldReq = 1, houseChange = 1 } } } };
		Click("Gather food");
		Click("OK");
		Click("OK");
		Assert.True(Shows("Traders"));
		Assert.True(HasButton("Wave them on"));
		Assert.False(HasButton("Buy a house"));
		Click("Buy everything");
		Assert.True(Shows("Bought"));
		Assert.Equal(new[] { 0, 1 }, new[] { control.Food, control.Gold });
		Click("OK");
		// Item counts show in the order sword, shield, head, device, and holding items brings the
		// Accept visitor! button.
		Assert.Equal(new[] { "1x Sword", "1x Shield", "1x Head", "1x Device" }, Host.Screen.Where(line => line.StartsWith("1x")));
		Assert.True(HasButton("Accept visitor!"));
	}

	[Fact]
	public void AVisitorTakesTheItemsOfTheChosenOptionAndACorrectOneScores() {
		Assert.False(HasButton("Accept visitor!"));
		control.sword = 1;
		data.questEvents = new QuestEvents[] { new QuestEvents { eventDesc = "A knight", qOptions = new QuestOption[] {
			new QuestOption { optionDesc = "Give the head", headNeeded = 1, isCorrectChoice = true },
			new QuestOption { optionDesc = "Give the sword", swordNeeded = 1, isCorrectChoice = true, resultDesc = "Thanks" } } } };
		// With a sword now held, one frame brings the button that was absent before.
		Step();
		Click("Accept visitor!");
		Assert.True(Shows("A knight"));
		// The head option stays hidden because no head is held, though it is also marked correct.
		Assert.False(HasButton("Give the head"));
		Click("Give the sword");
		// Choosing the sword takes it from 1 to 0 and, being correct, gives one elder point.
		Assert.Equal(new[] { 0, 1 }, new[] { control.sword, control.elderPoints });
		Assert.True(Shows("Thanks"));
		Click("OK");
		Assert.True(Shows("Your villagers eat after a long day's work."));
	}

	[Fact]
	public void GameOverShowsTheScoreAndSpaceReturnsToTheMenu() {
		control.elderPoints = 2;
		control.Villagers = 0;
		Click("Gather food");
		Click("Oh shit");
		Assert.Equal(2, PlayerPrefs.GetInt("Score"));
		Assert.True(Shows("You managed to aquire 2 points for your performance as a village elder.\n\nAchievement unlocked"));
		// Holding space for one frame goes back to a menu with only the GO! button.
		Step(space: true);
		Assert.Equal(new[] { "[1] GO!" }, Host.Screen);
	}

	[Fact]
	public void FourElderPointsWinAndTheScreenChangesEveryWaitTime() {
		control.elderPoints = 4;
		Step();
		// Screen[0] is the win camera's background line and Screen[1] the picture.
		string background = Host.Screen[0];
		Assert.Equal("<endgame1>", Host.Screen[1]);
		// Adding 10 seconds changes both the background colour and the picture.
		time += 10;
		Step();
		Assert.NotEqual(background, Host.Screen[0]);
		Assert.Equal("<endgame2>", Host.Screen[1]);
		time += 10;
		Step();
		Assert.Equal("<endgame1>", Host.Screen[1]);
		Step(space: true);
		Assert.Equal(new[] { "[1] GO!" }, Host.Screen);
	}

	[Fact]
	public void VillagersAndSceneryStandOnTheGroundFacingTheCameraAndVillagersHop() {
		Transform cam = GameObject.FindWithTag("MainCamera").transform;
		GameObject villager = GameObject.Find("Villager(Clone)"), house = GameObject.Find("House(Clone)"), tree = GameObject.Find("Tree(Clone)");
		// The ground's top is at y 0.5, and the villager, house and tree stand at 1.5, 2.5 and
		// 4.5.
		Assert.Equal(new[] { 1.5f, 2.5f, 4.5f }, new[] { villager.transform.position.y, house.transform.position.y, tree.transform.position.y });
		foreach(GameObject go in new[] { villager, house }) {
			Vector3 toCamera = cam.position - go.transform.position;
			toCamera.Normalize();
			Assert.Equal(0, (toCamera - go.transform.forward).magnitude, 4);
		}
		// The house ends up without its box collider while the villager keeps its sphere.
		Assert.Null(house.GetComponent<BoxCollider>());
		Assert.NotNull(villager.GetComponent<SphereCollider>());
		Material look = villager.GetComponent<Renderer>().material;
		// Jumps the clock 3 seconds, then steps until a villager moves faster than 2, giving up
		// after 1000 frames.
		time += 3;
		for(int i = 0; i < 1000 && villager.GetComponent<Rigidbody>().velocity.magnitude <= 2; i++) {
			Host.Frame(time += 0.02f, 0, false);
		}
		Host.Frame(time, 0, false);
		Assert.Contains(look.mainTexture.name, new[] { "walk1", "walk2", "walk3" });
		// With the clock frozen, drag alone scales speed by 0.9 per frame, to about 1.5 percent
		// over 40 frames, and the villager is back on walk0.
		for(int i = 0; i < 40; i++) {
			Host.Frame(time, 0, false);
		}
		Assert.Equal("walk0", look.mainTexture.name);
		// Lowering the counts and stepping leaves 3 villager and 1 house clones, so the extra ones
		// are removed.
		control.Villagers = 3;
		control.Houses = 1;
		Step();
		Assert.Contains("Village: Villager(Clone) x3, House(Clone) x1, Tree(Clone) x10", Host.Screen);
	}
}
