/*
 * Runs an on-screen countdown when its object is enabled during the resumeCountDown state, then
 * unpauses the game. OnEnable starts the count from startSeconds and Update lowers a float timer
 * each frame. Each step to a new whole second updates the label, replays the tweens and plays the
 * sound.
 */
using UnityEngine;

public class ResumeCountdownController : MonoBehaviour {

	public UITweener[] countDownTweens;
	public UILabel countDownLabel;
	public int startSeconds;
	private int currentSeconds;
	private float currentDelta;
	private bool countDownActive;

	public string sfx = "ui_on_off_items";
	
	void Awake () {
	}
	
	void OnDestroy() {
	}
		
	void Update()
	{
		if(countDownActive)
		{
			currentDelta-=Time.deltaTime;
			if(currentDelta<0f) // countdown is up
			{
				countDownLabel.gameObject.SetActive(false);
				// Unpauses only if the state is still resumeCountDown, so a state change made
				// during the count is left alone.
				if(GameController.GetInstance().currentGameState == GameController.gameState.resumeCountDown)
				{
					GameController.GetInstance().guiEvent(GuiEvents.GuiEventType.Unpause);
				}
				countDownActive = false;
			}
			else if((int)(currentDelta+1f) < currentSeconds) // countdown is not up but we moved to the next second
			{
				// (int)(delta+1) rounds the remaining time up, so 1.4 seconds left shows 2. The
				// tick fires when this drops below the number shown.
				currentSeconds = (int)(currentDelta+1f);
				countDownLabel.text = currentSeconds.ToString();
				for( int i=0; i<countDownTweens.Length; i++)
				{
					countDownTweens[i].Reset();		
					countDownTweens[i].Play(true);
				}
				AudioController.GetInstance().uiAudio.PlayOneShot(AudioContainer.getAudioClip(sfx));
			}
		}
		
	}
	
	// Called when UI is Activated
	void OnEnable()
	{
		countDownLabel.gameObject.SetActive(false);
		countDownActive = false;
		if(GameController.GetInstance().currentGameState == GameController.gameState.resumeCountDown)
		{
			countDownLabel.gameObject.SetActive(true);
			// Starting just under startSeconds keeps the shown value equal to it: 3 gives 2.999,
			// which shows 3. The first tick therefore comes about one second later.
			currentDelta = startSeconds-0.001f;
			currentSeconds = startSeconds;
			countDownActive = true;
			countDownLabel.text = currentSeconds.ToString();
			for( int i=0; i<countDownTweens.Length; i++)
			{
				countDownTweens[i].Reset();		
				countDownTweens[i].Play(true);
			}
			AudioController.GetInstance().uiAudio.PlayOneShot(AudioContainer.getAudioClip(sfx));			
		}
	}
}
