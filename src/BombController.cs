/*
 * Drives one bomb: it spins while visible and, on each player state change, kills a nearby player
 * that is neither invisible nor boosting, then hides itself and plays its sound.
 */
using UnityEngine;

public class BombController : MonoBehaviour {

	void Start () 
	{
		// Gives each bomb a random starting heading around the vertical axis.
		transform.rotation = Quaternion.Euler( 0, Random.Range( 0f, 360f ), 0 );
		
		// Subscribes to a static event, which OnDestroy leaves again.
		PlayerController.PlayerEvent += playerEvent;

        audio.volume = PlayerData.settingsSoundVolume;
	}

	void OnDestroy ()
	{
		PlayerController.PlayerEvent -= playerEvent;
	}
	
	void Update () 
	{
		if( renderer.isVisible )
		{
			transform.RotateAround( Vector3.up, Time.deltaTime * 5.0f );
		}
	}

	public void playerEvent( PlayerController.playerEventType eventType, PlayerController player )
	{
		if( eventType == PlayerController.playerEventType.stateChange && renderer.enabled )
		{
			Vector3 playerPosition = player.transform.position;

			// Only within 0.25 units; hiding the renderer makes later events skip this bomb
			// through the enabled check above.
			if(  Vector3.Distance( transform.position, playerPosition ) < 0.25f && ! player.isInvisible && ! player.isBoosting  )
			{
				audio.Play();

				renderer.enabled = false;
				
				// Kill the player
				player.killPlayer( PlayerController.playerCollisionResult.hitBomb );
			}
		}
	}
}
