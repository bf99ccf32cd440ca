/*
 * Circles a camera around a target at a fixed distance and height, advancing the angle by
 * orbitSpeed degrees per second and turning to face the target every frame.
 */
using UnityEngine;

public class Camera_Orbit : MonoBehaviour {
	
	public GameObject target;
	public float orbitDistance;
	public float orbitHeight;
	public float orbitSpeed;
	private float _angle;

	void Update () 
	{
		// The angle grows without bound, which is harmless because Cos and Sin repeat every 360
		// degrees.
		_angle += Time.deltaTime * orbitSpeed;
		
		// Deg2Rad turns degrees to radians; at 90 degrees x is 0 and z is orbitDistance.
		float x = Mathf.Cos( _angle * Mathf.Deg2Rad ) * orbitDistance;
		float z = Mathf.Sin( _angle * Mathf.Deg2Rad ) * orbitDistance;
		
		// Offsets are added to the target's current position, so the orbit follows a moving
		// target.
		Vector3 orbitTransform = new Vector3( target.transform.position.x + x, target.transform.position.y + orbitHeight, target.transform.position.z + z );
		transform.position = orbitTransform;
		
		transform.LookAt( target.transform.position );
	}
	
}
