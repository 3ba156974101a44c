/*
 * Runs a five-page team-creation wizard. A static instance holds the server-supplied player and
 * pack lists and the user's picks, and each page component reads them when that page opens. Touch
 * tags 7001 and 7002 move the page index back or forward within 1..5. Each move closes the old
 * page, opens the new one, redraws the top step bar and slides the page container. Server calls go
 * through Request, which shows a progress indicator and forwards to the cache proxy. The matching
 * Response methods store the results, may advance the page, and hide the progress indicator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Defines;

public class STeamCreate : GameScene
{
	/// <summary>
	/// Values start at 1 and are the request states passed to Request; RequestPage4 and
	/// RequestPage5 pass them as the literals 2 and 3.
	/// </summary>
	public enum E_REQUEST_TYPE
	{
		E_REQUEST_RESERVE_TEAMNAME	= 1,
		E_REQUEST_PRECREATETEAM,
		E_REQUEST_CREATETEAM,
	}

	/// <summary>
	/// Assigned in Awake so page components such as TCP1 can reach this scene without holding a
	/// reference; it points to the most recently awakened instance.
	/// </summary>
	public static STeamCreate	_this;
	public List<STPlayer> 		_listPlayer6;
	public List<STPlayerPack> 	_listPlayerPack;
	/// <summary>
	/// Players the user picked on page 2; RequestPage4 reads the first two entries, so at least two
	/// must be present by then.
	/// </summary>
	public List<STPlayer> 		_listPlayer6Select;
	public STPlayerPack 		_stPlayerPackSelect;
	public List<STPlayer>		_listPlayer;
	/// <summary>
	/// One-based index of the current page; MoveNextPage keeps it within 1..5.
	/// </summary>
	public int					_iPage;
	exSpriteAnimation			_aniFinger;
	public string 				_strTeamName = string.Empty;
	public T3DynamicFont		_dfontPrev;
	public T3DynamicFont		_dfontNext;
	TCP2 						_tcp2;
	TCP3						_tcp3;
	GameObject					_goBtnLeft;
	GameObject 					_gobtnRight;
	
	public override void Awake()
	{
		base.Awake();

		_this = this;

		_aniFinger		 	= GameObject.Find("finger").GetComponent<exSpriteAnimation>();
		_listPlayer6Select	= new List<STPlayer>();
		_stPlayerPackSelect = new STPlayerPack();
		_listPlayer 		= new List<STPlayer>();
		// -1 means no pack has been chosen yet.
		_stPlayerPackSelect._iIndex = -1;
		
		_strTeamName 		= string.Empty;
		_iPage 				= 1;


		AMiscGame.SetGameText(_dfontPrev, 578);
		AMiscGame.SetGameText(_dfontNext, 577);
	}
	
	public override void Start ()
	{
		base.Start();

		SRoot._this.SetBG("bg_shop");

		SetTeamName(string.Empty);

		SetFinger (false, gameObject, new Vector3(350f, -200f, -10f), Quaternion.Euler(0, 0, 0));
		OpenPage(_iPage);

		AMisc.Progress(false, true, -1);
	}

	public void SetFinger(bool bPlay, GameObject goParent, Vector3 vec3Pos, Quaternion Qua)
	{
		if (bPlay) {
			_aniFinger.gameObject.SetActive( true );
			T3BaseObject.SetParent(_aniFinger.gameObject, goParent, vec3Pos);
			_aniFinger.transform.localRotation = Qua;
		}
		else
		{
			_aniFinger.gameObject.SetActive( false );
		}
	}

	public void RequestPage5()
	{
		Request(3, new object[0]);
	}
	public void RequestPage4()
	{
		// Sends the pre-create request with the first two selected license numbers and the pack
		// index cast to short, which matches the casts Request applies to aParam.
		Request(2, new object[]{_listPlayer6Select[0].iLicenseNumber,_listPlayer6Select[1].iLicenseNumber, (short)_stPlayerPackSelect._iIndex});
	}
	
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		// Ignores taps while loading is running.
		if (T3Loading.IsRun()) {	return;	}
		
		switch(button.iTag)
		{
		case 7001:	{	MoveNextPage(false);	}break;
		case 7002:	
		{	
			switch(_iPage)
			{
			// On page 3 the forward button does not advance; ResponsePreCreateTeam moves to page 4
			// when the reply arrives.
			case 3:{	RequestPage4();	}break;
			default:{	MoveNextPage(true);		}break;
			}
		}break;
		}
	}
	
	public void TeamCreateComplete()
	{
		FBPlugin.instance.Log_Registration();
		StartCoroutine(MoveHome()); 
	}

	IEnumerator MoveHome()
	{
		AMisc.Progress(true, true, -1);
		// Waiting for the end of the frame lets the progress indicator shown above be drawn before
		// GoHome runs.
		yield return new WaitForEndOfFrame();
		SRoot._this.GoHome();
	}

	public void MoveNextPage(bool bNext)
	{
		Debug2.Log ("MoveNextPage");
		ClosePage(_iPage);
		if (bNext) {	_iPage++;	}
		else 	   {	_iPage--;	}
		
		// Pressing back on page 1 gives 0, which is clamped back to 1, so page 1 is closed and
		// then reopened.
		if ( 1 > _iPage)
			_iPage = 1;
		else if (5 < _iPage)
			_iPage = 5;

		OpenPage(_iPage);
		// Pages are laid out 1300 units apart; moving to page 3 slides the container to local x =
		// -2600.
		iTween.MoveTo(GameObject.Find("STeamCreate/Pages"), iTween.Hash("x", -1300 * (_iPage - 1),
		                                                                "islocal", true,
		                                                                "easeType", iTween.EaseType.easeOutQuad,
		                                                                "time", 0.2f));
	}

	/// <summary>
	/// Only page 2 needs teardown; its component is looked up again before Disable is called.
	/// </summary>
	void ClosePage(int iPage)
	{
		switch(iPage)
		{
		case 2: 
			_tcp2 = GameObject.Find("P2").GetComponent<TCP2>();
			_tcp2.Disable();
			break;
		}
	}

	void OpenPage(int iPage)
	{
		switch(iPage)
		{
		case 1: { GameObject.Find("P1").GetComponent<TCP1>().Visible();	}break;
		case 2:
		{
			// Scrolling is blocked on the list of the page being left and unblocked on the page
			// being shown, so two lists never scroll at once.
			if (null != _tcp2)
				_tcp2._listView.ScrollPrevent(false);
			if (null != _tcp3)
				_tcp3._listView.ScrollPrevent(true);
			
			_tcp2 = GameObject.Find("P2").GetComponent<TCP2>();
			// The lists are passed by ref, so TCP2 can replace either list held here.
			_tcp2.Visible(ref _listPlayer6, ref _listPlayer6Select);
		}break;
		case 3:
		{
			if (null != _tcp2)
				_tcp2._listView.ScrollPrevent(true);
			if (null != _tcp3)
				_tcp3._listView.ScrollPrevent(false);

			_tcp3 = GameObject.Find("P3").GetComponent<TCP3>();
			_tcp3.SetPlayerPack(ref _listPlayerPack);
			_tcp3.Visible();
		}break;
		case 4:
		{
			TCP4 tcp4 = GameObject.Find("P4").GetComponent<TCP4>();
			tcp4.SetPlayer(_listPlayer6Select, _listPlayer);
			tcp4.Visible();
		}break;
		case 5:
		{
			TCP5 tcp5 = GameObject.Find("P5").GetComponent<TCP5>();
			tcp5.SetPlayer(_strTeamName, _listPlayer6Select, _listPlayer);
			tcp5.Visible();
		}break;
		}
		
		SetTopBar(iPage);
	}

	public void SetTeamName(string strTeamName)
	{
		T3BaseButton btn = GameObject.Find("STeamCreate/Pages/P1/btnOK").GetComponent<T3BaseButton>();
		
		_strTeamName = strTeamName;
		// An empty name disables the page 1 OK button and its collider, so it cannot be tapped.
		if ( 0 == _strTeamName.Length )
		{
			btn.SetEnable( false );
			btn.SetCollide( false );
		}
		else
		{
			btn.SetEnable( true );
			btn.SetCollide( true );
		}
	}

	public void SetTopBar(int iPage)
	{
		// Steps before the current page show the complete image; on page 4, steps 2 and 3 show
		// complete and steps 4 and 5 show their own numbered images.
		for (int i = 2; i <= 5; ++i)
		{
			if (i < iPage)
			{	AMisc.SetImage(string.Format("Top/Step{0}", i),	"Images/TeamCreate/complete", false, Vector3.zero);	}
			else 
			{	AMisc.SetImage(string.Format("Top/Step{0}", i), 
			               string.Format("Images/TeamCreate/{0}", i), false, Vector3.zero);
			}
		}

		AMisc.SetVisible("Top/balloon/num", false);
		int iAdjustPage = iPage - 1;
		// The gauge grows by 238 for each page after the first; on page 4 it is set to 714.
		AMisc.SetGauge("line2", 238 * iAdjustPage);

		// This array is indexed by iPage - 1, so iPage must be in 1..5 or the lookup is out of
		// range.
		int[] aiOffset = {-420, -240, 0, 240, 400};
		T3DynamicFont font = AMisc.SetTextDynamic("Top/balloon/font", StringData.GetStringFromGameText(T3Lua.GetString("TEAMCREATE_TOP", iPage)));
		GameObject pObj = font.transform.parent.gameObject;
		pObj.transform.localPosition = new Vector3(aiOffset[iAdjustPage], pObj.transform.localPosition.y, pObj.transform.localPosition.z);
	}

	public void SetBottomBar(bool bVisible, bool bRightEnable=false, bool bComplete=false)
	{		
		// The two bottom buttons are looked up once and then cached.
		if ( null == _goBtnLeft )
		{
			_goBtnLeft = GameObject.Find("btnLeft");
			_gobtnRight = GameObject.Find("btnRight");
		}

		_goBtnLeft.SetActive( bVisible );
		T3SpriteButton tspb = _gobtnRight.GetComponent<T3SpriteButton>();
		if ( bComplete )
		{
			// Tag 7003 puts the right button into complete mode; checking the tag first avoids
			// reapplying the images and text when the button is already in that mode.
			if ( 7003 != tspb.iTag )
			{
				tspb.iTag = 7003;
				tspb.SetImage("Images/TeamCreate/tc_complete_nor", "Images/TeamCreate/tc_complete_pre", string.Empty, string.Empty);
//move - 의도적으로 텍스트 이동
				AMiscGame.SetGameText(_dfontNext, 581);
				_dfontNext.transform.localPosition = new Vector3(0, _dfontNext.transform.localPosition.y, _dfontNext.transform.localPosition.z);
			}
		}
		else
		{
			if ( 7002 != tspb.iTag )
			{
				tspb.iTag = 7002;
				tspb.SetImage("Images/TeamCreate/btn_next_nor", "Images/TeamCreate/btn_next_pre", string.Empty, "Images/TeamCreate/btn_next_dis");
				//의도적으로 텍스트 이동
				AMiscGame.SetGameText(_dfontNext, 577);
				_dfontNext.transform.localPosition = new Vector3(-25f, _dfontNext.transform.localPosition.y, _dfontNext.transform.localPosition.z);
			}
		}

		tspb.SetEnable( bRightEnable );
		_gobtnRight.SetActive( bVisible );

		// The pointing finger is shown whenever the right button is enabled or in complete mode.
		_this.SetFinger((bRightEnable || bComplete), gameObject, new Vector3(360f, -270f, -10f), 
		                Quaternion.Euler(0f, 0f, 210f));
	}

	public override void Request(int iRequestState, params object[] aParam)
	{
		base.Request(iRequestState,aParam);
		// When the socket is disconnected, the method returns before the progress indicator is
		// shown and before _iRequestState is reset.
		if(false == _loginNet._socket.IsConnected()){	return;	}
		
		AMisc.Progress(true,true, -1);		
		
		_loginNet.SetScene(this);
		
		switch(_iRequestState)
		{
		case (int)E_REQUEST_TYPE.E_REQUEST_RESERVE_TEAMNAME: 
			_loginNet._kProxyCache.RequestReserveTeamName(E_SERVICE.CACHE, (int)aParam[0], (byte[])aParam[1]);	break;
		case (int)E_REQUEST_TYPE.E_REQUEST_PRECREATETEAM		:	_loginNet._kProxyCache.RequestPreCreateTeam(E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1], (short)aParam[2]);
			break;
		case (int)E_REQUEST_TYPE.E_REQUEST_CREATETEAM: 
			_loginNet._kProxyCache.RequestCreateTeam(E_SERVICE.CACHE);
			break;
		// Unknown states hide the progress indicator again, because no response will arrive to
		// hide it.
		default:
			AMisc.Progress(false, true, -1);
			break;
		}
		
		// Resets the state to -1 after dispatch.
		_iRequestState = -1;
	}
	
	public void ResponseReserveTeamName(int lResult, List<STPlayer> listPlayer6, List<STPlayerPack> listPlayerPack)
	{
		// Clears the TCP1 input-editor flag once the name is reserved.
		TCP1._bShowInputEditor	= false;
		_listPlayer6 			= listPlayer6;
		_listPlayerPack 		= listPlayerPack;
		// Drops players from any earlier pre-create reply so pages 4 and 5 do not show stale
		// results.
		_listPlayer.Clear();
		MoveNextPage(true);
		AMisc.Progress(false, true, -1);
	}
	
	public void ResponsePreCreateTeam(int iResult, List<STPlayer> listPlayer)
	{
		_listPlayer = listPlayer;
		// On page 3 the reply advances to page 4; if the reply comes while page 4 is showing, it
		// refreshes that page's players and replays its animation instead.
		switch(_iPage)
		{
		case 3: 
		{
			Debug2.Log("steamecreate ResponsePreCreateTeam _ipage" + _iPage);
			MoveNextPage(true);
		}break;
		case 4: 
		{
			TCP4 tcp4 = GameObject.Find("P4").GetComponent<TCP4>();
			tcp4.SetPlayer(_listPlayer6Select, _listPlayer);
			tcp4.PlayAni (0f);
		}break;
		}
		
		AMisc.Progress(false, true, -1);
	}
	
	public void ResponseCreateTeam(int iResult, int nFund, int nDpoint)
	{
		// A zero result shows page 5; any other code shows its description from the error table,
		// or an empty toast if the code is not in the table.
		if ( 0 == iResult )
		{
			TCP5 tcp5 = GameObject.Find("P5").GetComponent<TCP5>();
			tcp5.Visible();
		}
		else 
		{
			string strError = string.Empty;
			if ( StringData.dicErrorInfo.ContainsKey(iResult) ) 
				strError = StringData.dicErrorInfo[iResult].GetDesc();
			
			Toast(strError, 3f);
		}
		
		AMisc.Progress(false, true, -1);
	}
}
