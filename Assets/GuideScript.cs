#if UNITY_STANDALONE_WIN || UNITY_STANDALONE_OSX || UNITY_EDITOR
using UnityEngine;

[ExecuteInEditMode]
public class GuideCellForScrollView : MonoBehaviour
{

	public GuideCellForScrollView ()
	{
	}
}

[ExecuteInEditMode]
public class GuideSpriteForScrollView : MonoBehaviour
{
	[HideInInspector]public T3BaseScrollView _scrollView = null;
	exSprite _sprite = null;
	
	public float x = 0;
	public float y = 0;
	public float width = 0;
	public float height = 0;

	public GuideSpriteForScrollView ()
	{
	}

	// Use this for initialization
	void Start ()
	{
		if (Application.isPlaying) 
			Debug2.Log ("Guide Sprite 제거");
		
		_sprite = GetComponent<exSprite> ();

		x = _scrollView.transform.localPosition.x;
		y = _scrollView.transform.localPosition.y;
		width = _sprite.width;
		height = _sprite.height;
	}
	
	void Update ()
	{
		_sprite.width = this.width;
		_sprite.height = this.height;

		_scrollView.width = _sprite.width;
		_scrollView.height = _sprite.height;
		_scrollView.transform.localPosition = new Vector3 (this.x, this.y, _scrollView.transform.localPosition.z);
	}
}
#endif
