/*
 * Checks that ActiveAll shows its hidden children and that a tiled sprite reports the tiled type.
 */
using UnityEngine;
using Xunit;

public class SceneObjectTest : GameTest {

	[Fact]
	public void ActiveAllTurnsOnItsHiddenChildren() {
		Start();
		Find<ActiveAll>("ActiveAll").Active();
		Assert.NotNull(GameObject.Find("HiddenPanel"));
	}

	[Fact]
	public void TiledSpriteReportsTiled() {
		Assert.Equal(UISprite.Type.Tiled, new GameObject("T").AddComponent<UITiledSprite>().type);
	}
}
