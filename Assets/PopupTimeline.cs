/*
 * Shows a scale-in popup whose description depends on a type, and calls an optional callback after
 * the OK button closes it. Cancel clears the callback before the close tween, so OnComplete only
 * fires it on the OK path. OnComplete then destroys the object.
 */
using System.Linq;
using UnityEngine;

public class PopupTimeline : PopupScene
{
	private static GameObject _goPopup = null;
	private static int	_iEsType;
	public T3DynamicFont	_dfontTitle;
	public T3DynamicFont	_dfontDescription;
	public T3DynamicFont	_dfontOk;
	public T3DynamicFont	_dfontClose;

	public delegate void SendTimeline();
	private SendTimeline _delSendTimeline;

	private bool _bGuestLogin;

	static GameObject _goPopupPopup;

	public static PopupTimeline InstantiatePrefab(GameObject goParent, int iEsType)
	{
		// Set before Instantiate so Awake, which runs during instantiation, can read it.
		_iEsType = iEsType;
		_goPopup = (GameObject)Instantiate(Resources.Load("Prefab/Popup/PopupTimeline"));
		_goPopup.name = "PopupTimeline";
		_goPopup.transform.parent = goParent.transform;

		// Found by path, so it depends on the name set just above.
		_goPopupPopup = GameObject.Find("PopupTimeline/Popup");
		_goPopupPopup.transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
		iTween.ScaleTo(_goPopupPopup, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeInOutQuart, "time", 0.3f));

		return _goPopup.GetComponent<PopupTimeline>();
	}
	
	public override void Awake()
	{
		base.Awake();

		AMiscGame.SetGameText(_dfontTitle, 9100);
		AMiscGame.SetGameText(_dfontOk, 9101);
		AMiscGame.SetGameText(_dfontClose, 9102);

		_bGuestLogin = false;
		Debug2.Log(">>>> PopupTimeline.Awake >> " + _bGuestLogin);
		// Text ID is 9000 plus the type: type 3 gives 9003.
		AMiscGame.SetGameText(_dfontDescription, 9000 + _iEsType);
	}

	public override void Update()
	{
		// Calls Login every frame while the plugin reports a login in progress and its activity
		// name contains the checked string.
		if(T3LinePlugin.IsProcessLogin() && T3LinePlugin.GetNameActivity().Contains("com.linecorp.LGFCMM.AndroidPlugin"))
		{
			T3LinePlugin.Login();
		}
	}

	public void SetSendTimeline(SendTimeline delSendTimeline)
	{
		_delSendTimeline = delSendTimeline;
	}



	public override void OnTouchDown(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
			// 취소 버튼
			case 9000:
			iTween.ScaleTo(_goPopupPopup, iTween.Hash("x", 0.0f, "y", 0.0f, "easeType", iTween.EaseType.easeInOutQuart, "time", 0.3f,
				"oncompletetarget", gameObject, "oncomplete", "OnComplete"));
			_delSendTimeline = null;
				break;

			// 확인버튼
			case 9001:
			if(!_bGuestLogin)
			{
				iTween.ScaleTo(_goPopupPopup, iTween.Hash("x", 0.0f, "y", 0.0f, "easeType", iTween.EaseType.easeInOutQuart, "time", 0.3f,
				"oncompletetarget", gameObject, "oncomplete", "OnComplete"));
			}
			break;
		}
	}
	private void OnComplete()
	{
		if (_delSendTimeline != null)
		{
			_delSendTimeline();
			// Cleared after one call so a repeated completion cannot run it twice.
			_delSendTimeline = null;
		}
		DestroyImmediate(gameObject);
		
	}
}
