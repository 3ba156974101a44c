/*
 * Shows the position-upgrade effect. Start spawns a button effect and fires the update delegate at
 * once. When a position index was set, it also places an arrow over that slot and raises the
 * depths of the two card cameras. After 1.6 s, Update restores the depths, disables the component
 * and fires the end delegate.
 */
using UnityEngine;

public class CardEffectPosition : CardEffectBase
{
	private GameObject			_goEffectPositionButton;
	private GameObject			_goEffectPositionArrow;

	/// <summary>
	/// Slot index; SetPositionIndex must set it before Start runs, and a negative value means no
	/// arrow is shown.
	/// </summary>
	private int _iIndex = -1;
	
	private float[]			_afX = new float[] { 113.5f, 69f, 158f };
	private float[]			_afY = new float[] { 112.5f, 82f, 51.5f, 21f, -9.5f, -40f  };

	void Destroy()
	{
		if(null != _goEffectPositionButton)
		{
			Destroy(_goEffectPositionButton);
			_goEffectPositionButton = null;
		}

		if(null != _goEffectPositionArrow)
		{
			Destroy(_goEffectPositionArrow);
			_goEffectPositionArrow = null;
			
			SCard._this._cameraCard.depth = 9f;
			SCard._this._cameraCardBack.depth = 8f;
		}
	}

	// Use this for initialization
	void Start()
	{
		_fTime = 1.6f;

		if(0 <= _iIndex)
		{
			// Slots form a grid three wide and six rows deep, so valid indices are 0 to 17. For
			// example, index 4 gives column 1 and row 1, which places the arrow at (69, 82).
			float fX = _afX[_iIndex%3];
			float fY = _afY[_iIndex/3];

			_goEffectPositionArrow = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardup/PositionUp_arrow")));
			_goEffectPositionArrow.transform.name = "EffectPositionArrow";
			_goEffectPositionArrow.transform.parent = gameObject.transform;
			_goEffectPositionArrow.transform.localPosition = new Vector3(fX, fY, 50f);			
			
			// 버튼 effect 때문에 보이는 현상을 차단
			SCard._this._cameraCard.depth = 10f;
			SCard._this._cameraCardBack.depth = 9f;
		}

		// 버튼
		_goEffectPositionButton = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardup/PositionUp_buttom")));
		_goEffectPositionButton.transform.name = "EffectPositionButton";
		_goEffectPositionButton.transform.parent = gameObject.transform;
		_goEffectPositionButton.transform.localPosition = new Vector3(108.5f, 27f, -20f);

		if(null != _delEffectUpdate)
			_delEffectUpdate();
	}

	// Update is called once per frame
	void Update()
	{
		_fTime -= Time.deltaTime;
		if(0f >= _fTime)
		{
			// Disabling the component stops Update, so the end delegate fires only once; the
			// depths are restored here even when no arrow was shown.
			enabled = false;

			SCard._this._cameraCard.depth = 9f;
			SCard._this._cameraCardBack.depth = 8f;
			
			if(null != _delEffectEnd)
				_delEffectEnd();
		}
	}

	public void SetPositionIndex(int iIndex)	{	_iIndex = iIndex;	}
}
