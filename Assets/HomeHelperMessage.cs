/*
 * Slides a helper message between two horizontal positions and bobs it vertically while it is
 * shown. MessageIn puts it at x -200 and starts the timer that Update uses to step the height.
 * MessageOut returns it to x 550, clears its text and stops the bobbing.
 */
using UnityEngine;

public class HomeHelperMessage : MonoBehaviour
{
	public GameObject	_goHomeHelperMessage;
	public T3DynamicFont _dfontMessage;

	private bool _bUpdate;
	private float _fTime;
	private float _fTimeDelay;

	private float _fStartY;
	private float _fMoveY;
	private float _fPlusY;

	private void Awake()
	{
		_bUpdate = false;
		_goHomeHelperMessage.transform.localPosition = new Vector3(550f, _goHomeHelperMessage.transform.localPosition.y, _goHomeHelperMessage.transform.localPosition.z);

		// The bob offset is always added to this baseline, which is read once here.
		_fStartY = _goHomeHelperMessage.transform.localPosition.y;
		_fMoveY = 0f;
		_fPlusY = 0.5f;
	}

	public void MessageIn()
	{
		_goHomeHelperMessage.transform.localPosition = new Vector3(-200f, _goHomeHelperMessage.transform.localPosition.y, _goHomeHelperMessage.transform.localPosition.z);

		_bUpdate = true;
		_fTime = 0f;
		_fTimeDelay = 0.2f;
	}

	public void MessageOut()
	{
		_goHomeHelperMessage.transform.localPosition = new Vector3(550f, _goHomeHelperMessage.transform.localPosition.y, _goHomeHelperMessage.transform.localPosition.z);
		AMisc.SetTextDynamic(_dfontMessage, string.Empty);
		_bUpdate = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (_bUpdate)
		{
			_fTime += Time.deltaTime;
			if (_fTimeDelay <= _fTime)
			{
				// Subtracting keeps leftover time, so timing carries over between steps.
				_fTime -= _fTimeDelay;
				_fMoveY += _fPlusY;
				// It flips only after passing a bound, so the offset runs 0.5, 1.0 … 2.5, then 2.0
				// … -0.5, and then rises again.
				if (0f > _fMoveY || 2f < _fMoveY)
				{
					_fPlusY *= -1f;
				}
				_goHomeHelperMessage.transform.localPosition = new Vector3(_goHomeHelperMessage.transform.localPosition.x, (_fStartY + _fMoveY), _goHomeHelperMessage.transform.localPosition.z);
			}	
		}
	}
}
