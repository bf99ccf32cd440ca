using UnityEngine;
using Xunit;

public class StartTest : GameTest {

	[Fact]
	public void StartWakesTheSceneAndOpensTheTitle() {
		UIViewType announced = UIViewType.Resume;
		MenuController.OnViewChanged += (from, to) => { if (from == UIViewType.None) announced = to; };
		Start();
		Assert.Equal(UIViewType.Title, announced);
		Assert.Equal("v1.2.0", Text("VersionLabel"));
		Assert.Equal("00000000", Text("ScoreLabel"));
		Assert.Equal("5", Text("EnergyLabel"));
		Assert.Equal(GameController.gameState.startMenu, GameController.GetInstance().currentGameState);
	}
}
