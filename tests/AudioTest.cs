/*
 * Tests the audio registry that AudioContainer serves through static lookups by ID: a null result
 * and a warning for unknown IDs, the first registration winning over a repeated ID, and the
 * per-frame move of staged clips into the named lists.
 */
using UnityEngine;
using Xunit;

public class AudioTest : GameTest {

	[Fact]
	public void CountdownPlaysItsClipFromTheRegistryAndAnUnknownIdGivesNull() {
		Start();
		// In this test, killing the player with hitBomb is the event that makes AudioController
		// play ui_on_off_items at volume 1.
		Do("msg PlayerController killPlayer hitBomb");
		Assert.Contains("[Audio] AudioController plays ui_on_off_items at volume 1", Out);
		Assert.Null(AudioContainer.getAudioClip("nope"));
		Assert.Contains("Warning: No Target SFX:nope", Out);
	}

	[Fact]
	public void TheFirstIdWinsAndStagedClipsAreMovedOverUnderTheirNames() {
		Start();
		GameObject go = new GameObject("MoreAudio");
		// The object is made inactive before the container is added, so both lists are filled
		// before SetActive(true) wakes the container and it registers them.
		go.SetActive(false);
		AudioContainer more = go.AddComponent<AudioContainer>();
		AudioClip theme = new AudioClip("theme");
		more.list_sfxList.Add(new SFXSet { ID = "bomb_explode", audioClip = new AudioClip("bang") });
		more.list_musicList.Add(new SFXSet { ID = "theme", audioClip = theme });
		more.list_musicList.Add(new SFXSet { ID = "theme", audioClip = new AudioClip("tune") });
		go.SetActive(true);
		// The clip already registered under bomb_explode stays, so the lookup gives that clip's
		// name and not bang.
		Assert.Equal("bomb_explode", AudioContainer.getAudioClip("bomb_explode").name);
		Assert.Same(theme, AudioContainer.getMusic("theme"));
		Assert.Null(AudioContainer.getMusic("none"));
		Assert.Contains("Warning: Doubled SFX : bomb_explode", Out);
		Assert.Contains("Warning: Doubled BGM : theme", Out);
		Assert.Contains("Warning: No Target BGM:none", Out);
		more.d_audioList.Add(new AudioClip("jump"));
		more.d_musicList.Add(new AudioClip("song"));
		Host.Frame(1f / 30f);
		Assert.Empty(more.d_audioList);
		Assert.Empty(more.d_musicList);
		// One frame appends each staged clip to its list under the clip's own name: index 1
		// follows bang, and index 2 follows theme and tune.
		Assert.Equal("jump", more.list_sfxList[1].ID);
		Assert.Equal("song", more.list_musicList[2].ID);
		// ResetAllNames sets each ID to its clip's name, so the second theme entry becomes tune.
		go.SendMessage("ResetAllNames");
		Assert.Equal(new[] { "bang", "jump" }, more.list_sfxList.ConvertAll(s => s.ID));
		Assert.Equal(new[] { "theme", "tune", "song" }, more.list_musicList.ConvertAll(s => s.ID));
	}
}
