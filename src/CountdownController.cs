/*
 * Runs a visible seconds countdown while the game waits for the player to continue, and when it
 * runs out plays a game-over sound and raises the MissionReport GUI event. OnEnable starts it only
 * in the askForContinue state. Update lowers a float timer and, each time its whole-second part
 * drops, refreshes the label, replays the tweens and plays a tick sound. Menu view events pause
 * the countdown while any view is on top and resume it with extra time once none is. Escape jumps
 * straight to the next tick.
 */
using UnityEngine;

public class CountdownController : MonoBehaviour {
	public UITweener[] countDownTweens;
	public UILabel countDownLabel;
	public int startSeconds;
	private int currentSeconds;
	private float currentDelta;
	private bool countDownActive;

	public string sfx = "ui_on_off_items";
	public string gameoverSfx = "game_hit_obstacle";

	public float switchViewTimeWindow = 3f;

	void Awake()
	{
		MenuController.OnViewAdded += HandleMenuControllerOnViewAdded;
		MenuController.OnViewRemoved += HandleMenuControllerOnViewRemoved;
	}
	void OnDestroy()
	{
		MenuController.OnViewAdded -= HandleMenuControllerOnViewAdded;
		MenuController.OnViewRemoved -= HandleMenuControllerOnViewRemoved;
	}

	void HandleMenuControllerOnViewAdded (UIViewType view)
	{
		if(MenuController.GetInstance().GetTopView() != UIViewType.None)
		{
			countDownActive = false;
		}
	}

	void HandleMenuControllerOnViewRemoved (UIViewType view)
	{
		if(MenuController.GetInstance().GetTopView() == UIViewType.None && GameController.GetInstance().currentGameState == GameController.gameState.askForContinue)
		{
			countDownActive = true;
			// Extra time for coming back from a view, 3 seconds by default. The label does not
			// jump up: a timer at 1.5 resumes at 4.5, but ticks only fire once the whole part
			// falls below currentSeconds (1), so the added time passes with the label unchanged.
			currentDelta += switchViewTimeWindow;
		}
	}

	void Update()
	{
		if(countDownActive)
		{
			currentDelta -= Time.deltaTime;
			if(currentDelta < 0f)
			{
				// The label is hidden on timeout in every case, but game over is only triggered if
				// the state is still askForContinue.
				countDownLabel.gameObject.SetActive(false);
				if(GameController.GetInstance().currentGameState == GameController.gameState.askForContinue)
				{
					AudioController.GetInstance().uiAudio.volume = PlayerData.settingsSoundVolume;
					AudioController.GetInstance().uiAudio.PlayOneShot(AudioContainer.getAudioClip(gameoverSfx));
					GameController.GetInstance().guiEvent(GuiEvents.GuiEventType.MissionReport);
				}
				countDownActive = false;
			}
			else if((int)currentDelta < currentSeconds)
			{
				// Fires once per whole second. With startSeconds 5 the timer starts at 5.999; at
				// 4.99 the cast gives 4, which is less than 5, so the label shows 4.
				currentSeconds = (int) currentDelta;
				countDownLabel.text = currentSeconds.ToString();
				for(int i = 0; i < countDownTweens.Length; i++)
				{
					countDownTweens[i].Reset();
					countDownTweens[i].Play(true);
				}
				AudioController.GetInstance().uiAudio.volume = PlayerData.settingsSoundVolume;
				AudioController.GetInstance().uiAudio.PlayOneShot(AudioContainer.getAudioClip(sfx));
			}
		}

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			SkipOnce();
		}
	}

	void OnEnable()
	{
		countDownLabel.gameObject.SetActive(false);
		countDownActive = false;
		if(GameController.GetInstance().currentGameState == GameController.gameState.askForContinue)
		{
			countDownLabel.gameObject.SetActive(true);
			// The .999 keeps the first number on screen for almost a full second before the first
			// tick.
			currentDelta = startSeconds + .999f;
			currentSeconds = startSeconds;
			countDownActive = true;
			countDownLabel.text = currentSeconds.ToString();
			for(int i = 0; i < countDownTweens.Length; i++)
			{
				countDownTweens[i].Reset();
				countDownTweens[i].Play(true);
			}
			AudioController.GetInstance().uiAudio.PlayOneShot(AudioContainer.getAudioClip(sfx));
		}
	}

	private void SkipOnce()
	{
		if(countDownActive && currentDelta > 0f)
		{
			// Puts the timer just under the shown number so the next Update ticks. At 3.7 with
			// label 3 it becomes 2.99 and the label shows 2; at label 0 it becomes -0.01 and the
			// countdown ends.
			currentDelta = currentSeconds - .01f;
		}
	}
}
