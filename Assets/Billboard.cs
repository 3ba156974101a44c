/*
 * Each frame, rotates the object to match the main camera's facing and up direction.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
	public Camera _Camera;
	
	void Awake ()
	{
		_Camera = Camera.main;
	}

	// Update is called once per frame
	void Update ()
	{
		this.transform.LookAt(this.transform.position + _Camera.transform.rotation * Vector3.forward,
							  _Camera.transform.rotation * Vector3.up);
	}
}
