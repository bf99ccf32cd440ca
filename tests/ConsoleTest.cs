/*
 * Tests the in-game log console run by LogController: the long press that shows or hides the log
 * panel, the newest-first log text, typed commands, and msg, which calls a named method on a named
 * object with a parsed argument. Suggestions types text into the input, runs two frames and joins
 * the labels of the suggestion buttons with '|'.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ConsoleTest : GameTest {

	static bool LogShown { get { return LogController.GetInstance().logDisplay.activeSelf; } }

	static string Suggestions(string typed) {
		Host.Type(typed);
		Host.Frame(0.03f);
		Host.Frame(0.03f);
		return string.Join("|", Find<UIGrid>("LogSuggestions").transform.Cast<Transform>().Select(t => t.GetComponent<LogSuggestionButton>().label.text));
	}

	[Fact]
	public void LongPressOpensTheLogPanelAndAPressClosesIt() {
		Start();
		// A 0.9 second press of Menu leaves the panel hidden and a 1.5 second press opens it, so
		// the threshold lies between the two.
		Do("key Menu 0.9");
		Assert.False(LogShown);
		Do("key Menu 1.5");
		Assert.True(LogShown);
		Do("key Menu");
		Assert.False(LogShown);
		// Hold time does not carry across releases: two separate 0.6 second presses leave the
		// panel hidden.
		Do("send LogController hiddenLogPressTrue", "wait 0.6", "send LogController hiddenLogPressFalse", "send LogController hiddenLogPressTrue", "wait 0.6");
		Assert.False(LogShown);
		// The second press is held for 1.2 seconds in all, which opens the panel on release.
		Do("wait 0.6", "send LogController hiddenLogPressFalse");
		Assert.True(LogShown);
		Do("send LogController hiddenLogPressTrue");
		Assert.False(LogShown);
	}

	[Fact]
	public void LogPutsNewestFirstAndWipesPast5000Chars() {
		Start();
		// The 5000 x's and their newline go over 5000 chars, so the next entry wipes them, and old
		// and new then stack newest first.
		LogController.Log(new string('x', 5000));
		LogController.Log("old");
		LogController.Log("new");
		Assert.Equal("new\nold\n", LogController.GetInstance().uiLabel_log.text);
	}

	[Fact]
	public void CommandsReachTheGame() {
		Start();
		// difficulty_start sets the I_Tile starting value, while msg c_setDiffStartVal below sets
		// the None entry.
		Do("add coins 100", "add gems 3", "speed 2", "difficulty_inc 1.5", "difficulty_start 4", "has_obstacle_space true", "flurry off", "muneris off");
		Assert.Equal("100", Text("CoinsLabel"));
		Assert.Equal(3, PlayerData.gems);
		Assert.Equal(2f, Time.timeScale);
		RoadController road = RoadController.GetInstance();
		Assert.Equal(1.5f, road.diffLerp);
		Assert.Equal(4, road.diffStartVals[RoadCell.cellType.I_Tile]);
		Assert.True(road.alwaysITilesBetweenObstacles);
		Assert.False(FlurryController.enabled);
		Assert.False(MunerisController.GetInstance().enabled);
		// A non-numeric amount leaves the currency at 100.
		Do("flurry on", "muneris on", "add coins x");
		Assert.True(FlurryController.enabled && MunerisController.GetInstance().enabled);
		Assert.Equal(100, PlayerData.currency);
	}

	[Fact]
	public void MsgParsesEachParameterTypeAndReportsErrors() {
		Start();
		// The controller is disabled first so that set_enabled true, called through msg with a
		// bool argument, has an effect to check.
		Find<EnergyController>("EnergyController").enabled = false;
		Do("msg RoadController c_setDiffStartVal 2", "msg GlobalSettings setSpeed 1.5", "msg MenuController c_addView Store", "msg EnergyController set_enabled true");
		Assert.Equal(2, RoadController.GetInstance().diffStartVals[RoadCell.cellType.None]);
		Assert.Equal(1.5f, Time.timeScale);
		Assert.Contains(UIViewType.Store, MenuController.GetInstance().ownedViews);
		Assert.True(Find<EnergyController>("EnergyController").enabled);
		// c_prop selects a typed property by name and c_val sets it from value:type; 50:float on
		// stamina shows as slider value 0.5.
		Do("msg MenuController c_prop int_OwnedCoins", "msg MenuController c_val 42:int");
		Assert.Equal("42", Text("CoinsLabel"));
		Do("msg MenuController c_prop float_CurrentStamina", "msg MenuController c_val 50:float", "msg MenuController c_prop bool_HasContinues", "msg MenuController c_val true:bool");
		Assert.Equal(0.5f, Find<UISlider>("StaminaSlider").sliderValue);
		Assert.True(GameObject.Find("ContinueButton").activeSelf);
		// Each command fails in its own way: unknown object, unknown method, an argument that does
		// not parse as a float, and a value that does not parse as an int.
		Do("msg Nothing go", "msg GameController go", "msg GlobalSettings setSpeed fast", "msg MenuController c_val x:int");
		Assert.Contains("msg Nothing go\n[LogController] game object not found: Nothing", Out);
		Assert.Contains("method go not found from GameController", Out);
		Assert.Contains("signature mismatch in method setSpeed", Out);
		Assert.Contains("signature mismatch in method c_val", Out);
	}

	[Fact]
	public void CommandsAreReadWithoutTheInputCaret() {
		Start();
		// With a caret character set, the commands still work, and toggleLog with a trailing space
		// is read as carrying an argument, so it gives a signature mismatch.
		Find<UIInput>("LogInput").caratChar = "|";
		Do("speed 2", "msg GameController guiEvent MissionReport", "msg LogController toggleLog", "msg LogController toggleLog ");
		Assert.Equal(2f, Time.timeScale);
		Assert.Equal(GameController.gameState.missionReport, GameController.GetInstance().currentGameState);
		Assert.True(LogShown);
		Assert.Contains("signature mismatch in method toggleLog", Out);
	}

	[Fact]
	public void SuggestionsFollowTheTypedCommandAndAClickFillsTheInput() {
		Start();
		Assert.Equal(13, Suggestions("/").Split('|').Length);
		new GameObject("SpareController");
		new GameObject("SpareController");
		// The backspace removes the typed slash and leaves msg and a space, so object names are
		// suggested, including the two spare objects.
		string objects = Suggestions("\bmsg ");
		Assert.Contains("|GameController|GlobalSettings|", objects);
		Assert.Contains("|SpareController|", objects);
		Assert.Contains("|guiEvent: GuiEvents+GuiEventType |", Suggestions("GameController "));
		Assert.Equal("MissionReport|Unpause", Suggestions("guiEvent "));
		// Clicking the first suggestion, MissionReport, fills the input with the whole command;
		// the newline typed next runs it and empties the suggestions.
		Find<UIGrid>("LogSuggestions").transform.Cast<Transform>().First().gameObject.SendMessage("OnClick");
		Assert.Equal("msg GameController guiEvent MissionReport", Find<UIInput>("LogInput").text);
		Assert.Equal("", Suggestions("\n"));
		Assert.Equal(GameController.gameState.missionReport, GameController.GetInstance().currentGameState);
	}

	[Fact]
	public void LogAllMethodsListsPublicMethodsWithTheirParameter() {
		Start();
		Do("msg LogController LogAllMethods GameController", "msg LogController LogAllMethods Nothing");
		Assert.Contains("guiEvent: GuiEvents+GuiEventType\n", Out);
		Assert.Contains("Game object not found", Out);
	}
}
