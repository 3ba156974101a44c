/*
 * Turns raw Unity touches into button and scroll-view events. Each frame UpdateKey casts a ray for
 * every touch through the registered cameras, highest depth first, and the first T3BaseButton hit
 * gets a press, release or move. List-view buttons have their press and release queued for
 * CHECK_SCROLL_TIME, so Update fires them later unless a drag cancels them first. The same touches
 * also go to the screen-level handlers, which hit-test registered scroll views and decide when a
 * drag becomes a scroll. Scene listeners added through AddSceneListener receive events through the
 * delegates, and _buttonDowned links the press, move and release steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class T3ButtonManager : MonoBehaviour
{
	/// <summary>
	/// Half extents of the accepted area, set by SetInSide; the 1080 by 640 passed in Awake gives
	/// ±540 and ±320.
	/// </summary>
	private float _fInsideX;
	private float _fInsideY;

	public delegate void DelegateTouch(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit);
	public delegate void DelegateTouchInScreen(int iTouchIdx, Vector2 vec2Hit, Camera camera);

	private List<Camera> _listCamera = new List<Camera>();	
	/// <summary>
	/// Last screen position of each touch, indexed by its position in Input.touches; the Moved
	/// phase uses it to skip touches that did not actually move.
	/// </summary>
	private Vector2[] _vec2LastTouch = new Vector2[10];

	private class STTouch
	{
		public int iTouchIdx;
		public T3BaseButton button = null;
		public Vector3 vec3Hit;
	}

	/// <summary>
	/// One slot per touch index, reset at the start of every UpdateKey; it holds the button, camera
	/// depth and ray origin found for that touch this frame.
	/// </summary>
	private STTouchCamera[] _stTouchCamera = null;

	private class STTouchCamera : STTouch
	{
		public float fDepth = 0;

		public void Clear()
		{
			iTouchIdx = 0;
			button = null;
			vec3Hit = Vector2.zero;
			fDepth = -101f;
		}
	}		

	private List<T3BaseButton> _listButtonListener = null;
	private List<T3BaseScrollView> _listScrollView = null;
	/// <summary>
	/// Deferred events for IN_LIST_VIEW buttons; Update drains them once their fire time passes,
	/// and they are all dropped as soon as a drag turns into a scroll.
	/// </summary>
	private List<STScrollTouch> _listScrollTouch = null;

	private DelegateTouch _delegateOnTouchDown;
	private DelegateTouch _delegateOnTouchUp;
	private DelegateTouch _delegateOnTouchMove;

	private DelegateTouchInScreen _delegateOnTouchDownInScreen;
	private DelegateTouchInScreen _delegateOnTouchUpInScreen;
	private DelegateTouchInScreen _delegateOnTouchMoveInScreen;
	
	/// <summary>
	/// The registered button currently pressed; OnTouchDown sets it, and OnTouchUp, scroll
	/// detection and AddButtonListener release it.
	/// </summary>
	private T3BaseButton _buttonDowned = null;

	/// <summary>
	/// True once the current drag has left the SCROLL_GAP box around the press point; reset by each
	/// screen-level press and release.
	/// </summary>
	private bool _bScroll = false;

	/// <summary>
	/// Only vec3Hit is used: it is the world-space press point that drags are measured against when
	/// deciding whether a scroll has started.
	/// </summary>
	private STTouch _stLongPressed = null;

	public enum TOUCH_TYPE
	{
		DOWN,
		UP,
		UP_IN_SCREEN,
	}

	private class STScrollTouch : STTouch
	{
		public float fTime = 0;
		public TOUCH_TYPE eType;

		public STScrollTouch(int iTouchIdx, T3BaseButton button, Vector2 vec2Hit, float fTime, TOUCH_TYPE eType)
		{
			this.iTouchIdx = iTouchIdx;
			this.button = button;
			this.vec3Hit = vec2Hit;
			this.fTime = fTime;
			this.eType = eType;
		}
	}

	/// <summary>
	/// SCROLL_GAP is in the same world units as ray origins; CHECK_SCROLL_TIME is the delay in
	/// seconds before a queued list-view event fires.
	/// </summary>
	private const int SCROLL_GAP = 30;
	private const float LONG_PRESS_TIME = 1.5f;
	private const float CHECK_SCROLL_TIME = 0.1f;

	/// <summary>
	/// All lists and the ten touch slots must exist before the first UpdateKey, and Camera.main
	/// becomes the first raycast camera.
	/// </summary>
	void Awake()
	{
		SetInSide(1080, 640);
		_stLongPressed = new STTouch();

		_stTouchCamera = new STTouchCamera[10];
		_listButtonListener = new List<T3BaseButton>();
		_listScrollView = new List<T3BaseScrollView>();
		_listScrollTouch = new List<STScrollTouch>();

		for (int i = 0; i < _stTouchCamera.Length; ++i)
		{
			_stTouchCamera[i] = new STTouchCamera();
		}

		Camera camera = Camera.main;
		AddCamera(camera);
	}

	/// <summary>
	/// Input is read first, then every queued list-view event whose time has come is dispatched in
	/// queue order.
	/// </summary>
	void Update()
	{
		UpdateKey();

		if (null != _listScrollTouch)
		{
			for (int i = 0; i < _listScrollTouch.Count;)
			{
				STScrollTouch stScrollTouch = _listScrollTouch[i];

				if (stScrollTouch.fTime <= Time.time)
				{
					switch (stScrollTouch.eType)
					{
					case TOUCH_TYPE.DOWN:
						OnTouchDown(stScrollTouch.button, stScrollTouch.iTouchIdx, stScrollTouch.vec3Hit);
						break;
					case TOUCH_TYPE.UP:
						OnTouchUp(stScrollTouch.button, stScrollTouch.iTouchIdx, stScrollTouch.vec3Hit);
						break;
					case TOUCH_TYPE.UP_IN_SCREEN:
						OnTouchUpInScreen(stScrollTouch.iTouchIdx, stScrollTouch.vec3Hit, Camera.main);
						break;
					}

					// RemoveAt without advancing i leaves the next entry at the same index, so
					// each due entry is fired once and none is skipped.
					_listScrollTouch.RemoveAt(i);
				}
				else
				{
					++i;
				}
			}
		}
	}

	/// <summary>
	/// Each of the six handlers is subscribed separately; a scene added twice receives each event
	/// twice.
	/// </summary>
	public void AddSceneListener(T3BaseTouchListener scene)
	{
		_delegateOnTouchDown += scene.OnTouchDown;
		_delegateOnTouchUp += scene.OnTouchUp;
		_delegateOnTouchMove += scene.OnTouchMove;

		_delegateOnTouchDownInScreen += scene.OnTouchDownInScreen;
		_delegateOnTouchUpInScreen += scene.OnTouchUpInScreen;
		_delegateOnTouchMoveInScreen += scene.OnTouchMoveInScreen;
	}

	public void RemoveSceneListener(T3BaseTouchListener scene)
	{
		_delegateOnTouchDown -= scene.OnTouchDown;
		_delegateOnTouchUp -= scene.OnTouchUp;
		_delegateOnTouchMove -= scene.OnTouchMove;

		_delegateOnTouchDownInScreen -= scene.OnTouchDownInScreen;
		_delegateOnTouchUpInScreen -= scene.OnTouchUpInScreen;
		_delegateOnTouchMoveInScreen -= scene.OnTouchMoveInScreen;
	}

	/// <summary>
	/// Clearing _buttonDowned here means the next release cannot match a press made before this
	/// registration.
	/// </summary>
	public void AddButtonListener(T3BaseButton button)
	{
		if (null != _buttonDowned)
		{
			_buttonDowned.OnTouchUpImage();
			_buttonDowned = null;
		}

		_listButtonListener.Add(button);
	}

	public void RemoveButtonListener(T3BaseButton button)
	{
		_listButtonListener.Remove(button);
	}

	/// <summary>
	/// A reference check keeps duplicates out, and the list is re-sorted by ascending z on each
	/// add, so the screen handlers test the smallest-z view first.
	/// </summary>
	public void AddScrollViewListener(T3BaseScrollView button)
	{
		foreach (T3BaseTouchListener value in _listScrollView)
		{
			if (value == button)
			{
				return;
			}
		}

		_listScrollView.Add(button);
		_listScrollView.Sort(new sortPosZ());
	}

	public void RemoveScrollViewListener(T3BaseScrollView button)
	{
		_listScrollView.Remove(button);
	}

	/// <summary>
	/// Cameras are kept sorted by descending depth, so UpdateKey casts through the top-most camera
	/// first; duplicates are not filtered.
	/// </summary>
	public void AddCamera(Camera camera)
	{
		_listCamera.Add(camera);
		_listCamera.Sort(new sortCamera());
	}

	public void RemoveCamera(Camera camera)
	{
		_listCamera.Remove(camera);
	}

	public void SetInSide(float fWidht , float fHeight)
	{
		_fInsideX = fWidht / 2f;
		_fInsideY = fHeight / 2f;
	}

	/// <summary>
	/// Bounds are inclusive: with the defaults, x = 540 is inside and x = 540.1 is not.
	/// </summary>
	private bool IsInside(Vector3 vec3Touch)
	{
		if (-_fInsideX <= vec3Touch.x && _fInsideX >= vec3Touch.x
		    && -_fInsideY <= vec3Touch.y && _fInsideY >= vec3Touch.y)
		{
			return true;
		}

		return false;
	}
	
	public class sortPosZ : IComparer<T3BaseScrollView>
	{
		public int Compare(T3BaseScrollView a, T3BaseScrollView b)
		{
			if (a.transform.position.z > b.transform.position.z)
			{
				return 1;
			}
			else if (a.transform.position.z < b.transform.position.z)
			{
				return -1;
			}

			return 0;
		}
	}
	
	public class sortCamera : IComparer<Camera>
	{
		public int Compare(Camera a, Camera b)
		{
			if (a.depth > b.depth)
			{
				return -1;
			}
			else if (a.depth < b.depth)
			{
				return 1;
			}
			
			return 0;
		}
	}

	/// <summary>
	/// Handles each touch whose fingerId is below 5, by phase; the iTouchIdx passed on is the
	/// touch's position in Input.touches, not its fingerId.
	/// </summary>
	private void UpdateKey()
	{
		if (null != _stTouchCamera)
		{
			for (int i = 0; i < _stTouchCamera.Length; ++i)
			{
				_stTouchCamera[i].Clear();
			}
		}
		
		bool bInside = false;
		int iIdx = 0;

		for (int i = 0; i < Input.touchCount; ++i)
		{
			Touch touch = Input.GetTouch(i);

			if (5 <= touch.fingerId)
			{
				continue;
			}

			iIdx = i;

			Vector2 vec2Hit = touch.position;
			
			if (touch.phase.Equals(TouchPhase.Began))
			{
				// The press point for scroll detection defaults to the main camera's ray origin;
				// for list-view buttons it is replaced by the hit camera's origin.
				_stLongPressed.vec3Hit = Camera.main.ScreenPointToRay (new Vector3 (vec2Hit.x, vec2Hit.y)).origin;

				foreach (Camera camera in _listCamera)
				{
					Ray ray = camera.ScreenPointToRay (new Vector3 (vec2Hit.x, vec2Hit.y));

					// A ray origin outside the inside rectangle returns from UpdateKey altogether,
					// so this touch and any later ones in the frame get no events.
					if (!IsInside(ray.origin))
					{
						return;
					}
					
					RaycastHit hit;

					// The raycast is limited to the camera's far plane and culling mask, so only
					// objects that camera draws can be hit.
					if (Physics.Raycast (ray, out hit, camera.farClipPlane, camera.cullingMask))
					{
						bInside = false;
						T3BaseButton button = hit.transform.gameObject.GetComponent<T3BaseButton>();

						if (null != button)
						{
							_stTouchCamera[iIdx].fDepth = camera.depth;
							_stTouchCamera[iIdx].button = button;
							_stTouchCamera[iIdx].vec3Hit = ray.origin;
							_stTouchCamera[iIdx].iTouchIdx = iIdx;

							// List-view buttons are not pressed at once: the press is queued for
							// CHECK_SCROLL_TIME, and a drag past SCROLL_GAP in that time clears
							// the queue, so the button never receives it.
							if (_stTouchCamera[iIdx].button._eButtonType == T3BaseButton.eBUTTON_TYPE.IN_LIST_VIEW)
							{
								_stLongPressed.vec3Hit = _stTouchCamera[iIdx].vec3Hit;
								_listScrollTouch.Add(new STScrollTouch(iIdx, _stTouchCamera[iIdx].button, _stTouchCamera[iIdx].vec3Hit, Time.time + CHECK_SCROLL_TIME, TOUCH_TYPE.DOWN));
							}
							else
							{
								OnTouchDown(_stTouchCamera[iIdx].button, iIdx, _stTouchCamera[iIdx].vec3Hit);
								bInside = true;
							}

							// The first camera whose hit carries a button wins; cameras of lower
							// depth are not tested.
							break;
						}
					}
				}

				Ray rayInScreen = Camera.main.ScreenPointToRay (new Vector3 (vec2Hit.x, vec2Hit.y));

				// Screen-level press handling, which picks the scroll view to drag, runs only when
				// no ordinary button took the press; scene listeners get the screen press either
				// way.
				if (false == bInside)
				{
					OnTouchDownInScreen(iIdx, rayInScreen.origin, Camera.main);
				}

				if (_delegateOnTouchDownInScreen != null)
					_delegateOnTouchDownInScreen(iIdx, rayInScreen.origin, Camera.main);
			}
			else if (touch.phase.Equals(TouchPhase.Ended) || touch.phase.Equals(TouchPhase.Canceled))
			{
				foreach (Camera camera in _listCamera)
				{
					Ray ray = camera.ScreenPointToRay (new Vector3 (touch.position.x, touch.position.y));
					RaycastHit hit;

					if (Physics.Raycast (ray, out hit, camera.farClipPlane, camera.cullingMask))
					{
						T3BaseButton button = hit.transform.gameObject.GetComponent<T3BaseButton>();

						if (null != button)
						{
							_stTouchCamera[iIdx].fDepth = camera.depth;
							_stTouchCamera[iIdx].button = button;
							_stTouchCamera[iIdx].vec3Hit = ray.origin;
							_stTouchCamera[iIdx].iTouchIdx = 0;

							bInside = false;

							if (_stTouchCamera[iIdx].button._eButtonType == T3BaseButton.eBUTTON_TYPE.IN_LIST_VIEW)
							{
								_listScrollTouch.Add(new STScrollTouch(iIdx, _stTouchCamera[iIdx].button, _stTouchCamera[iIdx].vec3Hit, Time.time + CHECK_SCROLL_TIME, TOUCH_TYPE.UP));
							}
							else
							{
								OnTouchUp(_stTouchCamera[iIdx].button, iIdx, _stTouchCamera[iIdx].vec3Hit);
								bInside = true;
							}

							break;
						}
					}
				}

				Ray rayInScreen = Camera.main.ScreenPointToRay (new Vector3 (vec2Hit.x, vec2Hit.y));

				// Without a button, the screen release happens at once; on a list-view button it
				// happens at once if scrolling has started, otherwise it is queued after the
				// button's own queued release.
				if (false == bInside)
				{
					if (null == _stTouchCamera[iIdx].button)
					{
						OnTouchUpInScreen(iIdx, rayInScreen.origin, Camera.main);
					}
					else if (_stTouchCamera[iIdx].button._eButtonType == T3BaseButton.eBUTTON_TYPE.IN_LIST_VIEW)
					{
						if (_bScroll)
						{
							OnTouchUpInScreen(iIdx, rayInScreen.origin, Camera.main);
						}
						else
						{
							_listScrollTouch.Add(new STScrollTouch(iIdx, null, rayInScreen.origin, Time.time + CHECK_SCROLL_TIME, TOUCH_TYPE.UP_IN_SCREEN));
						}
					}
					else
					{
						OnTouchUpInScreen(iIdx, rayInScreen.origin, Camera.main);
					}
				}

				if (_delegateOnTouchUpInScreen != null)
					_delegateOnTouchUpInScreen(iIdx, rayInScreen.origin, Camera.main);
			}
			
			if (touch.phase.Equals(TouchPhase.Moved))
			{
				// A position unchanged since the last frame returns from UpdateKey, ending touch
				// processing for this frame.
				if (_vec2LastTouch[i] == vec2Hit)
				{
					return;
				}

				foreach (Camera camera in _listCamera)
				{
					Ray ray = camera.ScreenPointToRay (new Vector3 (vec2Hit.x, vec2Hit.y));
					RaycastHit hit;
					
					if (Physics.Raycast (ray, out hit, camera.farClipPlane, camera.cullingMask))
					{
						T3BaseButton button = hit.transform.gameObject.GetComponent<T3BaseButton>();
						
						if (null != button)
						{
							// Moves over a button are reported even when it is not the pressed
							// one, as long as it is registered.
							OnTouchMove(button, iIdx, ray.origin);
							break;
						}
					}
				}

				Ray rayInScreen = Camera.main.ScreenPointToRay (new Vector3 (vec2Hit.x, vec2Hit.y));

				// Scroll detection and scroll-view dragging run on every move, whether or not a
				// button was hit.
				OnTouchMoveInScreen(iIdx, rayInScreen.origin, Camera.main);

				if (_delegateOnTouchUpInScreen != null)
					_delegateOnTouchMoveInScreen(iIdx, rayInScreen.origin, Camera.main);
			}

			// Recorded for every processed touch, giving the next frame's Moved check its point of
			// comparison.
			_vec2LastTouch[i] = touch.position;
		}
	}

	/// <summary>
	/// Returns the registered instance equal to button, or null if it was never added or has been
	/// removed.
	/// </summary>
	T3BaseButton IsHave(T3BaseButton button)
	{
		for (int i = 0; i < _listButtonListener.Count; ++i)
		{
			if (_listButtonListener[i] == button)
			{
				return _listButtonListener[i];
			}
		}
		
		return null;
	}

	/// <summary>
	/// Only registered buttons become _buttonDowned; with iTag 0 the button is remembered as
	/// pressed, but neither it nor the scene listeners are told.
	/// </summary>
	private void OnTouchDown(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		_buttonDowned = IsHave(button);

		if (null == _buttonDowned)
		{	
			return;
		}
		
		if (button.iTag != 0)
		{
			_buttonDowned.OnTouchDown();

			_delegateOnTouchDown(button, iTouchIdx, vec2Hit);
		}
	}

	/// <summary>
	/// A release over a button other than the pressed one only clears the pressed look; the scene
	/// hears of the release only when it lands on the pressed button.
	/// </summary>
	private void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		if (_buttonDowned != button)
		{
			if (null != _buttonDowned)
			{
				_buttonDowned.OnTouchUpImage();
				_buttonDowned = null;
			}

			return;
		}

		if (button == _buttonDowned)
		{
			_delegateOnTouchUp(button, iTouchIdx, vec2Hit);
		}
		
		if (null != _buttonDowned)
		{
			_buttonDowned.OnTouchUp();
			_buttonDowned = null;
		}
	}

	private void OnTouchMove(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		T3BaseButton buttonCheck = IsHave(button);

		if (null == buttonCheck)
			return;

		_delegateOnTouchMove(button, iTouchIdx, vec2Hit);
	}

	/// <summary>
	/// Each visible scroll view on a layer the camera draws gets the press, and then its rectangle
	/// is tested; the first view containing the point is marked _bOnScroll and the loop stops, so
	/// later views receive nothing.
	/// </summary>
	private void OnTouchDownInScreen(int iTouchIdx, Vector3 vec3Hit, Camera camera)
	{
		_bScroll = false;

		for (int i = 0; i < _listScrollView.Count; ++i)
		{
			// Only scroll views on a layer the camera draws are considered.
			if (0 == (camera.cullingMask & (1 << _listScrollView[i].gameObject.layer)))
			{
				continue;
			}

			if (!_listScrollView[i].bVisible)
			{
				continue;
			}

			_listScrollView[i].OnTouchDownInScreen(iTouchIdx, vec3Hit, camera);

			if (0 != _listScrollView[i].width)
			{
				Vector3 pos = _listScrollView[i].GetGameObjectPosition();
				float fWidth = _listScrollView[i].width / 2;
				float fHeight = _listScrollView[i].height / 2;

				// With CENTER, pos (0,0), width 200 and height 100, the point must lie in x
				// (-100,100) and y (-50,50); TOP keeps x centred but spans y (pos.y - height,
				// pos.y); LEFT_TOP also spans x (pos.x, pos.x + width). Edges are excluded.
				if (_listScrollView[i]._eAnchor == T3BaseScrollView.eANCHOR.CENTER)
				{
					if ((vec3Hit.x > pos.x - fWidth) && (vec3Hit.x < pos.x + fWidth) && 
					    (vec3Hit.y > pos.y - fHeight) && (vec3Hit.y < pos.y + fHeight))
					{
						_listScrollView[i]._bOnScroll = true;
						break;
					}
				}
				else if (_listScrollView[i]._eAnchor == T3BaseScrollView.eANCHOR.TOP)
				{
					if ((vec3Hit.x > pos.x - fWidth) && (vec3Hit.x < pos.x + fWidth) && 
					    (vec3Hit.y > pos.y - _listScrollView[i].height) && (vec3Hit.y < pos.y))
					{
						_listScrollView[i]._bOnScroll = true;
						break;
					}
				}
				else if (_listScrollView[i]._eAnchor == T3BaseScrollView.eANCHOR.LEFT_TOP)
				{
					if ((vec3Hit.x > pos.x) && (vec3Hit.x < pos.x + _listScrollView[i].width) && 
					    (vec3Hit.y > pos.y - _listScrollView[i].height) && (vec3Hit.y < pos.y))
					{
						_listScrollView[i]._bOnScroll = true;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// The pressed button loses its highlight unless it is checked, but it stays as _buttonDowned;
	/// every visible view on a drawn layer then gets the release and drops its _bOnScroll flag.
	/// </summary>
	private void OnTouchUpInScreen(int iTouchIdx, Vector2 vec2Hit, Camera camera)
	{
		if (null != _buttonDowned)
		{
			if (false == _buttonDowned.IsChecked)
			{
				_buttonDowned.OnTouchUpImage();
			}
		}

		if (_bScroll)
		{
			_bScroll = false;
		}

		for (int i = 0; i < _listScrollView.Count; ++i)
		{
			if (0 == (camera.cullingMask & (1 << _listScrollView[i].gameObject.layer)))
			{
				continue;
			}

			if (!_listScrollView[i].bVisible)
			{
				continue;
			}
		
			if (0 != (camera.cullingMask & (1 << _listScrollView[i].gameObject.layer)))
			{
				_listScrollView[i].OnTouchUpInScreen(iTouchIdx, vec2Hit, camera);
			}

			_listScrollView[i]._bOnScroll = false;
		}
	}

	/// <summary>
	/// A drag counts as scrolling once it leaves the open box of ±SCROLL_GAP around the press
	/// point: pressing at (0,0) and moving to (30,0) starts scrolling, while (29,0) does not.
	/// </summary>
	private void OnTouchMoveInScreen(int iTouchIdx, Vector2 vec2Hit, Camera camera)
	{
		if (!_bScroll)
		{
			if (false == (_stLongPressed.vec3Hit.x + SCROLL_GAP > vec2Hit.x && _stLongPressed.vec3Hit.x - SCROLL_GAP < vec2Hit.x &&
			              _stLongPressed.vec3Hit.y + SCROLL_GAP > vec2Hit.y && _stLongPressed.vec3Hit.y - SCROLL_GAP < vec2Hit.y))
			{
				_bScroll = true;
			}
		}

		if (_bScroll)
		{
			// Dropping the queued events means a dragged list-view button never gets its deferred
			// press or release.
			_listScrollTouch.Clear();

			if (null != _buttonDowned)
			{
				// The pressed button is released when the point reaches or leaves its half-sprite
				// box; half extents are truncated to ints, so a sprite 51 wide gives ±25.
				Vector3 pos = _buttonDowned.gameObject.transform.position;
				int nWidth = (int)(_buttonDowned.sprite.width * 0.5f);
				int nHeight = (int)(_buttonDowned.sprite.height * 0.5f);

				if (pos.x - nWidth >= vec2Hit.x ||
				    pos.x + nWidth <= vec2Hit.x ||
				    pos.y - nHeight >= vec2Hit.y ||
				    pos.y + nHeight <= vec2Hit.y)
				{
					_buttonDowned.OnTouchUpImage();

					_buttonDowned = null;
				}
			}

			for (int i = 0; i < _listScrollView.Count; ++i)
			{
				if (0 == (camera.cullingMask & (1 << _listScrollView[i].gameObject.layer)))
				{
					continue;
				}

				if (!_listScrollView[i].bVisible)
				{
					continue;
				}

				// Views marked on press, and views with _bCustomScrollBar, get the drag; the loop
				// ends at the first marked view.
				if ((_listScrollView[i]._bOnScroll || _listScrollView[i]._bCustomScrollBar))
				{
					if (0 != (camera.cullingMask & (1 << _listScrollView[i].gameObject.layer)))
					{
						_listScrollView[i].OnTouchMoveInScreen(iTouchIdx, vec2Hit, camera);
					}

					if (_listScrollView[i]._bOnScroll)
					{
						break;
					}
				}
			}
		}
	}
}
