using UnityEngine;

/// <summary>
/// Holds a reference to a red player marker; Start and Update do nothing yet.
/// </summary>
public class MiniMap : MonoBehaviour {	
	public GameObject _playermini_red;
	
	// Use this for initialization
	void Start () {
   }
	
	// Update is called once per frame
	void Update () {
	}
}
