/*
 * Opens, stacks and removes views through the menu controller, by direct calls, game state changes
 * and console messages, and checks the top view and the owned views. The last case destroys
 * subscribed objects and checks that no static event still holds their handlers.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ViewTest : GameTest {

	[Fact]
	public void ConsoleAddViewOpensTheStore() {
		Start();
		Do("msg MenuController c_addView Store");
		Assert.Equal(UIViewType.Store, MenuController.GetInstance().GetTopView());
		Assert.NotNull(GameObject.Find("StoreView"));
	}

	[Fact]
	public void ViewsAreOwnedOnceAndPoppedFromTheTop() {
		Start();
		MenuController menu = MenuController.GetInstance();
		// A view is owned only once: a second add or a second remove of Store returns false.
		Assert.True(menu.AddView(UIViewType.Store));
		Assert.False(menu.AddView(UIViewType.Store));
		menu.AddView(UIViewType.IAP);
		Assert.Equal(UIViewType.IAP, menu.GetTopView());
		menu.PopView();
		Assert.Equal(UIViewType.Store, menu.GetTopView());
		Assert.True(menu.RemoveView(UIViewType.Store));
		Assert.False(menu.RemoveView(UIViewType.Store));
		Assert.False(menu.ContainsView(UIViewType.Store));
		// Popping an empty stack leaves None on top.
		menu.PopView();
		Assert.Equal(UIViewType.None, menu.GetTopView());
	}

	[Fact]
	public void PauseMenuAddsPauseAndLeavingItRemovesIt() {
		Start();
		MenuController menu = MenuController.GetInstance();
		Do("msg GameController set_currentGameState pauseMenu");
		// The pause state adds Pause, and moving to playing removes it and shows InGame.
		Assert.Equal(UIViewType.Pause, menu.currentView);
		Assert.True(menu.ContainsView(UIViewType.Pause));
		Do("msg GameController set_currentGameState playing");
		Assert.Equal(UIViewType.InGame, menu.currentView);
		Assert.False(menu.ContainsView(UIViewType.Pause));
	}

	[Fact]
	public void ConsoleViewAndPropertyCommandsReportEachCase() {
		Start();
		foreach (string c in new[] { "c_addView Store", "c_addView Store", "c_removeView Store", "c_removeView Store", "c_addView Nothing", "c_val 1:int", "c_prop Nothing", "c_prop int_OwnedCoins", "c_val 7:int" }) {
			Do("msg MenuController " + c);
		}
		// The output must hold each message in the order the commands ran: a c_val before any
		// c_prop asks for c_prop, and the last c_val sets coins to 7.
		Assert.Matches("adding view: Store(.|\n)*view already owned(.|\n)*removing view: Store(.|\n)*view not owned(.|\n)*name not defined for UIViewType(.|\n)*set using c_prop(.|\n)*name not defined for UIPropertyType(.|\n)*set c_type to int_OwnedCoins", Out);
		Assert.Equal("7", Text("CoinsLabel"));
	}

	[Fact]
	public void GameStartBlacksOutUntilFinished() {
		Start();
		// The start state shows the blackout view until its finished message removes it.
		Do("msg GameController set_currentGameState start");
		Assert.NotNull(GameObject.Find("BlackOutView"));
		Do("send UIBlackoutController onBlackOutFinished");
		Assert.False(MenuController.GetInstance().ContainsView(UIViewType.BlackOut));
	}

	[Fact]
	public void DestroyedViewsAndBombsLeaveTheStaticEvents() {
		Start();
		GameObject tile = BombsController.GetInstance().fetchTile(RoadCell.cellType.L_Tile).prefabInstance;
		Host.Frame(1f / 30f);
		// The tile's first child carries a bomb controller, whose object is destroyed along with
		// the three views.
		object[] dead = { Find<AddEnergyViewController>("AddEnergyViewController"), Find<EnergyViewController>("EnergyViewController"), MenuController.GetInstance(), tile.transform.Cast<Transform>().First().GetComponent<BombController>() };
		foreach (Component c in dead) UnityEngine.Object.Destroy(c.gameObject);
		// Unity's Destroy takes effect at the end of the frame, so one frame runs before the
		// events are inspected.
		Host.Frame(1f / 30f);
		Delegate[] events = { PlayerData.OnEnergyChanged, PlayerData.OnCurrencyChanged, PlayerData.OnGemChanged, PlayerData.OnUtilsAhead1000Changed, PlayerData.OnUtilsAhead2500Changed, PlayerData.OnUtilsResurrectChanged, GameController.OnStaminaChanged, GlobalSettings.StaminaPerGameChanged, PlayerController.PlayerEvent };
		// No handler left on these static events may target one of the destroyed components.
		Assert.DoesNotContain(events.Where(e => e != null).SelectMany(e => e.GetInvocationList()), h => dead.Contains(h.Target));
	}
}
