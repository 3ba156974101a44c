/*
 * Keeps this camera at a set distance and height around a target. InitPos places it at once and
 * enables the given collider, LateUpdate eases it toward the same goal each frame, and
 * StopCeremoney disables that collider.
 */
using UnityEngine;


public class SmoothFollow : MonoBehaviour
{
	public Transform	target = null; 
	public float		distance = 10f; 
	public float		height = 5f; 
	public float		heightLook = 5f;
	/// <summary>
	/// Added to the target's yaw. With 0 the camera sits behind the target's facing; with 160 it
	/// sits 20 degrees off straight in front, looking back at it.
	/// </summary>
	public float		AngleOffset = 160;
	public float		heightDamping = 2f; 
	public float		rotationDamping = 3f; 

	protected SphereCollider	collider = null;

	public void StopCeremoney( )
	{
		if( collider != null )
			collider.enabled = false;
	}

	public void InitPos( Transform trTarget, SphereCollider col ) 
	{
		collider				= col;
		
		if( collider != null )
			collider.enabled = true;

		target					= trTarget;
		float wantedRotationAngle = target.eulerAngles.y + AngleOffset;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y; 
		float currentHeight = transform.position.y; 
		
		Quaternion currentRotation = Quaternion.Euler( 0, currentRotationAngle, 0 ); 
		
		Quaternion wantedRotation = Quaternion.Euler( 0, wantedRotationAngle, 0 ); 
		
		currentRotation = wantedRotation; 
		currentHeight = wantedHeight; 
		// The snap uses distance + 5, so the camera starts 5 units farther out than LateUpdate's
		// goal and is then drawn inward over the next frames.
		Vector3 pos = target.position - ( currentRotation * Vector3.forward * ( distance + 5 ) ); 

		pos.y = currentHeight; 
		transform.position = pos; 
		
		Vector3 look = target.position; 
		look.y += heightLook; 
		Quaternion  look_wanted = Quaternion.LookRotation( look - transform.position ); 

		transform.rotation = look_wanted; 
	}
	
	void LateUpdate()
	{
		if( !target )
			return;
		
		float wantedRotationAngle = target.eulerAngles.y + AngleOffset; 
		float wantedHeight = target.position.y + height; 
		
		float currentRotationAngle = transform.eulerAngles.y; 
		float currentHeight = transform.position.y; 
		
		Quaternion currentRotation = Quaternion.Euler( 0, currentRotationAngle, 0 ); 

		Quaternion wantedRotation = Quaternion.Euler( 0, wantedRotationAngle, 0 ); 
		
		// Damping times deltaTime is the fraction of the remaining gap closed this frame. With
		// rotationDamping 3 at 60 fps that is 0.05, and it reaches 1, a full snap, when a frame
		// lasts a third of a second.
		currentRotation = Quaternion.Slerp( currentRotation, wantedRotation, rotationDamping * Time.deltaTime ); 
		currentHeight = Mathf.Lerp( currentHeight, wantedHeight, heightDamping * Time.deltaTime ); 
		
		Vector3 pos = target.position-( currentRotation * Vector3.forward * distance ); 
		pos.y = currentHeight; 
		transform.position = Vector3.Lerp( transform.position, pos, heightDamping * Time.deltaTime ); 
		
		Vector3 look = target.position; 
		look.y += heightLook; 
		Quaternion look_wanted = Quaternion.LookRotation( look - transform.position ); 
		transform.rotation = Quaternion.Slerp( transform.rotation, look_wanted, Time.deltaTime * rotationDamping ); 
	}
}
