/*
 * Drives the continue and resume countdowns through the game's singletons and the text command
 * runner, then checks the state, the count label and the logged sounds. Each case starts the
 * scene, then kills the player or pauses, and advances simulated time with waits and frames. The
 * State property rereads the current game state on each access, so every assertion sees the latest
 * transition.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CountdownTest : GameTest {

	static GameController.gameState State { get { return GameController.GetInstance().currentGameState; } }

	[Fact]
	public void BombKillCountsDownFromThreeThenReportsTheMission() {
		Start();
		Do("msg PlayerController killPlayer hitBomb");
		Assert.Equal(GameController.gameState.askForContinue, State);
		Assert.Equal("3", Text("ContinueCountLabel"));
		// A tenth of a second after the kill the count tween has begun, so its factor is above
		// zero.
		Host.Frame(0.1f);
		Assert.True(Find<UITweener>("CountTween").factor > 0f);
		// 0.1 plus 1.4 seconds puts the clock past the first one-second step, so the label reads
		// 2.
		Do("wait 1.4");
		Assert.Equal("2", Text("ContinueCountLabel"));
		Do("wait 3");
		Assert.Equal(4, Count("plays ui_on_off_items"));
		Assert.Equal(1, Count("plays game_hit_obstacle"));
		Assert.Equal(GameController.gameState.missionReport, State);
		Assert.Equal(UIViewType.MissionReport, MenuController.GetInstance().currentView);
	}

	[Fact]
	public void ViewOnTopPausesTheCountdownAndClosingItAddsTheWindow() {
		Start();
		Find<PlayerController>("PlayerController").killPlayer(PlayerController.playerCollisionResult.hitBomb);
		Do("wait 1");
		MenuController.GetInstance().AddView(UIViewType.Store);
		// While the store sits on top, these ten seconds do not run the countdown down.
		Do("wait 10");
		Assert.Equal(GameController.gameState.askForContinue, State);
		MenuController.GetInstance().RemoveView(UIViewType.Store);
		// After the store closes, the report arrives between 5.8 and 6.1 seconds later, well past
		// the two seconds that were left when the store opened.
		Do("wait 5.8");
		Assert.Equal(GameController.gameState.askForContinue, State);
		Do("wait 0.3");
		Assert.Equal(GameController.gameState.missionReport, State);
	}

	[Fact]
	public void EscapeSkipsToTheNextSecond() {
		Start();
		Find<PlayerController>("PlayerController").killPlayer(PlayerController.playerCollisionResult.hitBomb);
		// Two presses from 3 land on 1, one second skipped per press, without waiting for the
		// timer.
		Do("key Escape", "key Escape", "wait 0.1");
		Assert.Equal("1", Text("ContinueCountLabel"));
	}

	[Fact]
	public void UnpauseInModeTwoCountsDownThenPlays() {
		Start();
		Do("msg GameController set_currentGameState pauseMenu");
		Assert.Contains(UIViewType.Pause, MenuController.GetInstance().ownedViews);
		Do("msg GameController guiEvent Unpause");
		Assert.Equal(GameController.gameState.resumeCountDown, State);
		Assert.DoesNotContain(UIViewType.Pause, MenuController.GetInstance().ownedViews);
		Assert.Equal("3", Text("ResumeCountLabel"));
		Do("wait 1");
		Assert.Equal("2", Text("ResumeCountLabel"));
		Do("wait 2");
		Assert.Equal(GameController.gameState.playing, State);
		Assert.Equal(3, Count("plays ui_on_off_items"));
	}

	[Fact]
	public void PauseOneUnpausesAtOnceAndUnpauseOutsidePauseDoesNothing() {
		Start();
		GameController.GetInstance().guiEvent(GuiEvents.GuiEventType.Unpause);
		Assert.Equal(GameController.gameState.startMenu, State);
		// With pause setting 1 the unpause goes straight to playing, and with setting 2 it enters
		// the resume countdown.
		Do("pause 1", "msg GameController set_currentGameState pauseMenu", "msg GameController guiEvent Unpause");
		Assert.Equal(GameController.gameState.playing, State);
		Do("pause 2", "msg GameController set_currentGameState pauseMenu", "msg GameController guiEvent Unpause");
		Assert.Equal(GameController.gameState.resumeCountDown, State);
	}
}
