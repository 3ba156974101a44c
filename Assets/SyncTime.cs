/*
 * Steps _sprLoading through _listTexture, advancing once more than 0.1 seconds have built up and
 * wrapping to the first after the last; _this holds the most recently awakened instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class SyncTime : MonoBehaviour 
{
	public static SyncTime		_this;

	public exSprite				_sprLoading	= null;
	public List<Texture2D>		_listTexture = new List<Texture2D>();
	
	private float				_fTime	= 0;
	private int					_iIdx	= 0;

	void Awake()
	{
		_this =  this;
	}

	void Update()
	{
		_fTime += Time.deltaTime;

		if( _fTime > 0.1f )
		{
			_fTime = 0;

			AMisc.SetImage( _sprLoading, _listTexture[_iIdx], true );

			_iIdx++;

			if( _iIdx >= _listTexture.Count )
				_iIdx = 0;
		}
	}
}
