/*
 * Checks that HUD labels, reversed enables, the stamina slider and the watch list follow player
 * data and game state changes, including when formats or value types don't match.
 */
using UnityEngine;
using Xunit;

public class HudTest : GameTest {

	[Fact]
	public void AddCoinsChangesTheCoinsLabel() {
		Start();
		Do("add coins 100");
		Assert.Equal("100", Text("CoinsLabel"));
	}

	[Fact]
	public void LabelFormatsEachParameterIntoItsText() {
		Start();
		UIPropertyLabel label = new GameObject("L").AddComponent<UIPropertyLabel>();
		label.parameters.AddRange(new[] { UIPropertyType.int_OwnedCoins, UIPropertyType.float_TotalStamina, UIPropertyType.string_Score, UIPropertyType.bool_HasContinues });
		// Four parameters get three formats: the int with D3 gives 007, the float with F1 gives
		// 100.0, the string score refuses D2 and stays as is with a logged note, and the bool has
		// no format.
		label.formats.AddRange(new[] { "D3", "F1", "D2" });
		label.text = "{0}/{1}/{2}/{3}";
		label.formatEntireText = true;
		Host.Frame(1f);
		// Set after the first frame, the new coins value shows without a further frame.
		PlayerData.currency = 7;
		Assert.Equal("007/100.0/00000000/False", Text("L"));
		Assert.Contains("Formatting not supported for 00000000: System.String", Out);
	}

	[Fact]
	public void ReversedEnableHidesWhenItsBoolTurnsTrueAndIgnoresOtherTypes() {
		Start();
		UIEnable enable = new GameObject("E").AddComponent<UIEnable>();
		enable.property = UIPropertyType.bool_HasContinues;
		enable.reverse = true;
		Host.Frame(1f);
		Assert.True(enable.gameObject.activeSelf);
		// One gem during askForContinue makes HasContinues true, which hides the reversed object
		// at once.
		PlayerData.gems = 1;
		GameController.GetInstance().currentGameState = GameController.gameState.askForContinue;
		Assert.False(enable.gameObject.activeSelf);
		Assert.NotNull(GameObject.Find("ContinueButton"));
		// An int value for a bool property is refused with a message rather than an exception.
		Do("msg MenuController c_prop bool_HasContinues", "msg MenuController c_val 0:int");
		Assert.Contains("expecting bool", Out);
		Assert.DoesNotContain("Exception", Out);
	}

	[Fact]
	public void SliderShowsStaminaOverTotal() {
		Start();
		GameController.OnStaminaChanged(25f);
		GlobalSettings.GetInstance().staminaPerGame = 50f;
		// 25 stamina over the new total of 50 gives 0.5, so the slider also follows changes to the
		// total.
		Assert.Equal(0.5f, Find<UISlider>("StaminaSlider").sliderValue);
	}

	[Fact]
	public void WatchListMirrorsValuesOnlyWhileWatching() {
		Start();
		MenuController menu = MenuController.GetInstance();
		UIPropertyWatch coins = menu.list_watch_properties.Find(w => w.name == "int_OwnedCoins");
		PlayerData.currency = 5;
		// Values keep their old text until watchProperties is turned on.
		Assert.Equal("0", coins.value);
		menu.watchProperties = true;
		PlayerData.currency = 10;
		Assert.Equal("10", coins.value);
	}
}
