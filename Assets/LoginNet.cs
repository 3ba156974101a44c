/*
 * Receives framed server packets, hands each one to the generated login, cache and message stubs,
 * and turns their callbacks into updates of SharedData and calls on whichever scene singleton is
 * live. OnReceive checks the length header, strips it and passes the same payload to every stub in
 * a fixed order. The overriding Response methods then decode their byte buffers with one shared
 * CIn reader, strictly in the field order the server writes, so that order is the contract any
 * change must keep. Where a handler stores decoded state in SharedData, it does so before
 * notifying the screen, so the screen reads the fresh values. Screen calls are guarded by null
 * checks on static _this instances or by the current scene's name, and many are wrapped in try
 * blocks so a screen error stays inside the handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class LoginNet : BaseNet
{
	
	/// <summary>
	/// Outgoing proxy and incoming stub for the login channel; the cache and message pairs below
	/// follow the same pattern, and all of them are built in the constructor with this instance
	/// passed in.
	/// </summary>
	public __CALVAVEX_PROXY__.CCli2Login _kProxy;
	public __CALVAVEX_STUB__.CLogin2Cli _kStub;
	
	public __CALVAVEX_PROXY__.CCli2Cache _kProxyCache;
	public __CALVAVEX_STUB__.CCache2Cli _kStubCache;
		
	public __CALVAVEX_PROXY__.CCli2Message _kProxyMessage;
	public __CALVAVEX_STUB__.CMessage2Cli _kStubMessage;
	public __CALVAVEX_STUB__.CMessenger2Cli _kStubMessanger;
	
	/// <summary>
	/// Set by the constructor, so it points at the most recently created instance.
	/// </summary>
	public static LoginNet _this;
	
	/// <summary>
	/// One reader shared by every handler; each handler calls SetBuffer with its own buffer before
	/// reading, so decoding from two buffers at once with it is not possible.
	/// </summary>
	CIn _cIn = new CIn();
	/// <summary>
	/// Kept after creation so NotifyError does not open a second error popup while this reference
	/// still compares non-null.
	/// </summary>
	PopupError _goPopupError;
	
	List<STResponseBuyItems>	_listResponseBuyItem = new List<STResponseBuyItems>();
	
	/// <summary>
	/// The stubs receive this instance, and the Response overrides below are the callbacks they
	/// reach when a packet decodes.
	/// </summary>
	public	LoginNet()
	{
		_this = this;
		
		_kProxy = new __CALVAVEX_PROXY__.CCli2Login(this);
		_kStub = new __CALVAVEX_STUB__.CLogin2Cli(this);
		
		_kProxyCache = new __CALVAVEX_PROXY__.CCli2Cache(this);
		_kStubCache = new __CALVAVEX_STUB__.CCache2Cli(this);
		
		_kProxyMessage = new __CALVAVEX_PROXY__.CCli2Message(this);
		_kStubMessage = new __CALVAVEX_STUB__.CMessage2Cli(this);
		_kStubMessanger = new __CALVAVEX_STUB__.CMessenger2Cli(this);
	}
	
	public static byte GetOS()
	{
		return 29;
	}
	
	public static byte GetMarket()
	{
		return 29;
	}
	
	/// <summary>
	/// Disconnects with argument 0 and clears _socket, so a second call does nothing;
	/// OnDisconnected does not clear _socket itself.
	/// </summary>
	public void Disconnect()
	{
		if(null != _socket)
		{
			_socket.Disconnect(0);
			_socket = null;
		}
	}
	
	/// <summary>
	/// Stores the connected socket and tells SRoot whether the intro scene is live: p is 1 when
	/// SIntro._this exists and 0 otherwise.
	/// </summary>
	public void OnConnected(ClientSocket cs)
	{
		Debug2.Log("LoginNet.OnConnected");
		_socket = cs;
		int p = 0;
		if(null != SIntro._this)
		{
			p	= 1;
		}
		SRoot._this.OnConnected(p);
	}
	
	public void OnDisconnected(ClientSocket cs)
	{
		Debug2.Log("LoginNet.OnDisconnected");
		SRoot._this.OnDisconnected();
	}
	
	/// <summary>
	/// The first four bytes are a header whose low 24 bits give the payload length; the top byte is
	/// masked off and not checked. For example, a header int of 0x05000010 gives len 16, so only a
	/// 20-byte frame is accepted and any other size is dropped silently.
	/// </summary>
	public void OnReceive(ClientSocket cs, byte[] abyData)
	{
		
		Debug2.Log("LoginNet.OnReceive");
		// BitConverter reads the header in the platform's byte order.
		int len	= System.BitConverter.ToInt32(abyData, 0)&0x00ffffff;
		if(len != abyData.Length-4)
		{
			return ;
		}
		// Copies the payload without the header so every stub sees a buffer starting at the packet
		// body.
		byte[] abyPacket	= new byte[len];
		System.Buffer.BlockCopy(abyData, 4, abyPacket, 0, len);
		
		// The same payload goes to all four stubs in this order; which stub acts on it is decided
		// inside the stubs.
		_kStub.SetStubInfo( abyPacket	 );
		_kStub.StubDispatch();
		
		_kStubCache.SetStubInfo( abyPacket );
		_kStubCache.StubDispatch();
				
		_kStubMessage.SetStubInfo( abyPacket );
		_kStubMessage.StubDispatch();
		
		_kStubMessanger.SetStubInfo( abyPacket );
		_kStubMessanger.StubDispatch();			
	}
	
	
	/// <summary>
	/// Forwards to SRoot and always reports the packet as handled by returning true, as most
	/// handlers here do.
	/// </summary>
	public override bool ResponseLogin(int enumResult, int _LenToken, byte[] _pLoginToken)
	{
		SRoot._this.ResponseLogin(enumResult, _LenToken, _pLoginToken);
		
		return true;
	}
	
	public override bool ResponseSkipWtMatch(int nGamesId, int nScheduleId)
	{
		SMatch._this.ResponseSkipWtMatch(nGamesId, nScheduleId);
		
		return true;
	}
	
	public override bool ResponseSkipMatch(int nGamesId, int nScheduleId)
	{
		SMatch._this.ResponseSkipMatch(nGamesId, nScheduleId);
		
		return true;
	}
	
	public override bool DropNotiByLoginServer()
	{
		// Shows a drop notice with an OK button under the SRoot object.
		PopupDropNoti.InstantiatePrefab(SRoot._this.gameObject, T3Popup.E_TYPE.OK);
		
		return true;
	}
	
	/// <summary>
	/// Shows at most one error popup at a time, then applies a per-code reaction on the live screen
	/// and finally hides the progress indicator for every code.
	/// </summary>
	public override bool NotifyError(int iResult)
	{
		Debug2.Log(">>>> LoginNet.NotifyError >> " + iResult);
		
		// While an earlier popup is still referenced, a new error neither creates a popup nor
		// calls SetError, so the shown popup keeps the first code.
		if(null == _goPopupError)
		{
			_goPopupError = (PopupError)PopupError.InstantiatePrefab(SRoot._this.gameObject, T3Popup.E_TYPE.OK_CLOSE);
			_goPopupError.transform.name = "NotifyError";
			_goPopupError.SetError(iResult);
		}
		
		switch(iResult)
		{
			// USER_HACK, USER_HACK2 and USER_HACK3 all call ErrorPowerUp(1) on SCard when that
			// scene exists; USER_HACK4 below passes 2 instead.
			case (int)Defines.RES_RESULT.USER_HACK:
				if(null != SCard._this)
				{
					SCard._this.ErrorPowerUp(1);
				}
				break;
			
			case (int)Defines.RES_RESULT.USER_HACK2:
				if(null != SCard._this)
				{
					SCard._this.ErrorPowerUp(1);
				}
				break;
			
			case (int)Defines.RES_RESULT.DUPLICATED_TEAM_COLOR:
				if(null != SSquad._this)
				{
					SSquad._this.ErrorTeamColor();
				}
				break;
				
			case (int)Defines.RES_RESULT.USER_HACK3:
				if(null != SCard._this)
				{
					SCard._this.ErrorPowerUp(1);
				}
				break;
			
			case(int)Defines.RES_RESULT.USER_HACK4:
				if(null != SCard._this)
				{
					SCard._this.ErrorPowerUp(2);
				}
				break;
			
			case(int)Defines.RES_RESULT.DUPLICATED_DESIGNATION:
				if(null != SSquad._this)
				{
					SSquad._this.ErrorDesignation();
				}
				break;
				
			// REGULAR_CANT_MATCH deliberately gets no screen reaction beyond the shared popup and
			// progress reset.
			case(int)Defines.RES_RESULT.REGULAR_CANT_MATCH:
				break;
				
			// These three codes fall through to a LINE logout, passing the stored LINE auth flag.
			case(int)Defines.RES_RESULT.DUPLICATED_GEMS:
			case(int)Defines.RES_RESULT.INVALID_GEMS:
			case(int)Defines.RES_RESULT.ALREADY_EXIST_NICK:
				T3LinePlugin.Logout(SharedData.stAuthLine.bAuthIsLine);
				break;
		}
		// Runs after the switch for all codes, including those with no case.
		AMisc.Progress(false, true);
		
		return true;
	}
	
	/// <summary>
	/// Decodes the optional previous-season block and passes the result list together with the
	/// three trailing values to SRoot; an empty block yields an empty list and zeros.
	/// </summary>
	public override bool ResponseGameLogin(int lResult, int lTime, 
		byte byAbnormalState, byte byNewSeasionFlag, int nLenPrevSeasionInfo, byte[] pszPrevSeasionInfo)
	{
		int nWtiResult = 0;
		int nRank = 0;
		byte byLevelUp = 0;
		
		List<Defines.STSeasonResults> stResults = new List<Defines.STSeasonResults>();
		
		// Block layout is a count, that many season records, an int, an int and a byte, then one
		// golden-ball int per record in the same order. With a count of 2 it reads two records,
		// three values, then two more ints for records 0 and 1.
		if(0 != nLenPrevSeasionInfo)
		{
			_cIn.SetBuffer(pszPrevSeasionInfo);
			
			int numOfResults = _cIn.ReadInt();
			for(int i = 0; i < numOfResults; ++i)
			{
				stResults.Add(new Defines.STSeasonResults(ref _cIn));
			}
			nWtiResult = _cIn.ReadInt();
			nRank = _cIn.ReadInt();
			byLevelUp = _cIn.ReadByte();
			// Golden-ball values come after the other fields, so they are patched into the already
			// built records by index.
			for(int i = 0; i < numOfResults; ++i)
			{
				stResults[i].iGoldenBall = _cIn.ReadInt();
			}
		}
		SRoot._this.ResponseGameLogin(lResult, lTime, byAbnormalState, stResults, nWtiResult, nRank, byLevelUp);
		
		return true;
	}

	/// <summary>
	/// On a nonzero result shows an error popup and returns false without decoding; otherwise it
	/// decodes the player list and the nation and emblem pack list for the team-creation scene.
	/// </summary>
	public override bool ResponseReserveTeamName(int lResult, int nLenTeamName, byte[] pszName,
		int nLenPlayerPacInfo, byte[] pszPlayerPacInfo)
	{
		if(lResult != 0)
		{
			// Replaces the stored popup reference, so NotifyError will then treat this popup as
			// the live one.
			_goPopupError = (PopupError)PopupError.InstantiatePrefab(SRoot._this.gameObject, T3Popup.E_TYPE.OK);
			_goPopupError.SetError(lResult);
			return false;
		}
		
		_cIn.SetBuffer(pszPlayerPacInfo);
		
		var playerList = new List<Defines.STPlayer>();
		var packList = new List<Defines.STPlayerPack>();
		
		// The player count is an int, but the pack count that follows is a short.
		int numPlayer = _cIn.ReadInt();
		for(int count = 0;count < numPlayer;count++)
		{
			playerList.Add(AMiscGame.TeamCreatePlayer(ref _cIn, false));
		}		
		
		int numEmblem = _cIn.ReadShort();
		for( int count = 0;count < numEmblem;count++)
		{
			Defines.STPlayerPack pack = new Defines.STPlayerPack();
			// A pack's index is its position in the buffer, starting at 0.
			pack._iIndex = count;
			pack._sNation	 = _cIn.ReadShort();
			pack._sEmblem = _cIn.ReadShort();				
			packList.Add(pack);
		}
		
		// If the current scene is not STeamCreate the cast throws, and the exception is only
		// logged.
		try
		{
			((STeamCreate)GetScene()).ResponseReserveTeamName(lResult, playerList, packList);
		}
		catch(System.Exception e)
		{
			Debug.Log(e.ToString());
		}
			
		return true;
	}

	/// <summary>
	/// On error shows a toast with the code and calls Progress with a third argument of -1 before
	/// returning false.
	/// </summary>
	public override bool ResponsePreCreateTeam(int lResult, int nLenPlayerPacInfo, byte[] pszPlayerPacInfo)
	{
		if(lResult != 0)
		{
			BaseScene.Toast("Error" + lResult.ToString(), 3f);
			AMisc.Progress(false, true, -1 );
			return false;
		}
		
		_cIn.SetBuffer(pszPlayerPacInfo);
		var playerList = new List<Defines.STPlayer>();
		
		// The buffer carries no count; exactly 18 players are read, so the server must send 18.
		const int numPlayer = 18;
		for(int count = 0;count < numPlayer;count++)
		{
			playerList.Add(AMiscGame.TeamCreatePlayer(ref _cIn, true));
		}
		
		try
		{
			((STeamCreate)GetScene()).ResponsePreCreateTeam(lResult, playerList);
		}
		catch(System.Exception e)
		{
			Debug.Log(e.ToString());
		}
			
		return true;
	}

	/// <summary>
	/// Only forwards the result, fund and points to the team-creation scene, logging any failure.
	/// </summary>
	public override bool ResponseCreateTeam(int lResult, int nFund, int nDpoint)
	{
		try
		{
			((STeamCreate)GetScene()).ResponseCreateTeam(lResult, nFund, nDpoint);
		}
		catch(System.Exception e)
		{
			Debug.Log(e.ToString());
		}
		
		return true;
	}

	/// <summary>
	/// Acknowledges the packet and does nothing else.
	/// </summary>
	public override bool ResponseSimpleCreateTeam(int lResult)
	{
		return true;
	}

	/// <summary>
	/// Unpacks a byte into eight 0 or 1 values, least significant bit first. For 0x05 it returns
	/// {1,0,1,0,0,0,0,0}.
	/// </summary>
	private int[]	Byte2Ints(byte bByte)
	{
		int[] aiRet = new int[8];
		for (int i = 0; i < 8; i++)
		{
			aiRet[i] = ((bByte >> i) & 0x01);
		}
		return aiRet;
	}
	
	/// <summary>
	/// Rebuilds the team summary in SharedData from the buffer in a fixed order, then refreshes the
	/// home screen if it is open.
	/// </summary>
	public override bool ResponseTeamBaseInfo(int lRevision, int lSize, byte[] pcBuffers)
	{
		_cIn.SetBuffer(pcBuffers);
		
		SharedData.stTeamInfo.iBeforeWeekCount	= _cIn.ReadInt();
		SharedData.stTeamInfo.iSeasonYear	= _cIn.ReadInt();
		SharedData.stTeamInfo.iSeasonWeek	= _cIn.ReadInt();
		SharedData.stTeamInfo.iSeasonID	= _cIn.ReadInt();
		SharedData.stTeamInfo.iDayOfSeasonStart = _cIn.ReadInt();
		SharedData.stTeamInfo.iDayOfSeason	= _cIn.ReadInt();
		
		SharedData.stTeamInfo.iTeamID	= _cIn.ReadInt();
		SharedData.stTeamInfo.iUserNumber	= _cIn.ReadInt();
		
		// Strings on the wire are length-prefixed with an int, and ReadString is given that
		// length.
		int iNameLen = _cIn.ReadInt();		
		SharedData.stTeamInfo.strTeamName	= _cIn.ReadString(iNameLen);
		
		SharedData.stTeamInfo.eNationID = (Defines.E_NATION)_cIn.ReadShort();		
		SharedData.stTeamInfo.iCityID	= (int)_cIn.ReadByte();
		
		SharedData.stTeamInfo.eGameType	= (Defines.E_GAMESTYPE)_cIn.ReadInt();
		SharedData.stTeamInfo.iGameLevel	= _cIn.ReadInt();
		SharedData.stTeamInfo.iGameNode = _cIn.ReadInt();
				
		SharedData.stTeamInfo.iFamePoint	= _cIn.ReadInt();
		SharedData.stTeamInfo.iFPoint	= _cIn.ReadInt();
		SharedData.stTeamInfo.iSalaryCap	= _cIn.ReadInt();
		SharedData.stTeamInfo.iDPoint	= _cIn.ReadInt();
		
		SharedData.stTeamInfo.iMaxPlayerCount	= _cIn.ReadShort();
		SharedData.stTeamInfo.iMaxInvenSlotCount	= _cIn.ReadInt();
		
		int iFormationLengh = _cIn.ReadInt();
		SharedData.stTeamInfo.abyFormation1 = _cIn.ReadBytes(iFormationLengh);
		
		iFormationLengh = _cIn.ReadInt();
		SharedData.stTeamInfo.abyFormation2 = _cIn.ReadBytes(iFormationLengh);
		
		SharedData.stTeamInfo.iUniform	= _cIn.ReadShort();
		SharedData.stTeamInfo.iEmblem	= _cIn.ReadShort();
		// The two formation byte arrays are decoded into their structured form right after they
		// are read.
		SharedData.stTeamInfo.stFmtFormation1 = AMiscGame.FmtDecodeFormation(SharedData.stTeamInfo.abyFormation1, false);
		SharedData.stTeamInfo.stFmtFormation2 = AMiscGame.FmtDecodeFormation( SharedData.stTeamInfo.abyFormation2, false );
		
		// Negative point values from the server are clamped to zero; this happens after decoding
		// and does not move the read position.
		if(0 > SharedData.stTeamInfo.iFamePoint)	SharedData.stTeamInfo.iFamePoint = 0;
		if(0 > SharedData.stTeamInfo.iFPoint)	SharedData.stTeamInfo.iFPoint = 0;
		if(0 > SharedData.stTeamInfo.iDPoint)	SharedData.stTeamInfo.iDPoint = 0;
		
		
		// Each flag set is an int byte count followed by that many bytes. BitArray puts bit 0 of
		// byte 0 at index 0, so 3 bytes give 24 flags.
		int iSizeOfBits = _cIn.ReadInt();
		byte[] abytBits = _cIn.ReadBytes(iSizeOfBits);
		SharedData.abitMission = new BitArray(abytBits);
		
		iSizeOfBits = _cIn.ReadInt();
		abytBits = _cIn.ReadBytes(iSizeOfBits);	
		SharedData.abitAchievement = new BitArray(abytBits);
		
		
		SharedData.stTeamInfo.iTeamColorLeague1	= _cIn.ReadShort();
		SharedData.stTeamInfo.iTeamColorLeague2	= _cIn.ReadShort();
		SharedData.stTeamInfo.iTeamColorFree1	= _cIn.ReadShort();
		SharedData.stTeamInfo.iTeamColorFree2	= _cIn.ReadShort();
		
		iSizeOfBits = _cIn.ReadInt();
		abytBits = _cIn.ReadBytes(iSizeOfBits);
		SharedData.abitMissionReward = new BitArray(abytBits);
		
		iSizeOfBits = _cIn.ReadInt();
		abytBits = _cIn.ReadBytes(iSizeOfBits);		
		SharedData.abitAchievementReward = new BitArray(abytBits);
		
		iSizeOfBits = _cIn.ReadInt();
		abytBits = _cIn.ReadBytes(iSizeOfBits);		
		SharedData.abitMissionReserve = new BitArray(abytBits);
		
		SharedData.stTeamInfo.iSocialPoint	= _cIn.ReadInt();
		if(0 > SharedData.stTeamInfo.iSocialPoint) SharedData.stTeamInfo.iSocialPoint = 0;
		
		SharedData.stTeamInfo.iSocialTeamCount	= _cIn.ReadByte();
		
		iSizeOfBits = _cIn.ReadInt();
		abytBits = _cIn.ReadBytes(iSizeOfBits);
		SharedData.abitTutorialReserve = new BitArray(abytBits);
		
		iSizeOfBits = _cIn.ReadInt();
		abytBits = _cIn.ReadBytes(iSizeOfBits);
		SharedData.abitTutorial = new BitArray(abytBits);
		
		iSizeOfBits = _cIn.ReadInt();
		abytBits = _cIn.ReadBytes(iSizeOfBits);
		SharedData.abitTutorialReward = new BitArray(abytBits);
		
		SharedData.stTeamInfo.iGPoint	= _cIn.ReadInt();
		if(0 > SharedData.stTeamInfo.iGPoint) SharedData.stTeamInfo.iGPoint = 0;
		// The league results list is cleared before refilling, so it holds only this packet's
		// entries.
		int iCount = _cIn.ReadInt();
		SharedData.listLeagueResult.Clear();
		for (int i = 0; i < iCount; ++i)
		{
			Defines.STLeagueResult item = new Defines.STLeagueResult();
			item.iGameID	= _cIn.ReadInt();
			item.eGameType	= (Defines.E_GAMESTYPE)_cIn.ReadInt();
			item.iGameLevel	= _cIn.ReadInt();
			item.sRank	= _cIn.ReadShort();
			item.sMatchCount	= _cIn.ReadShort();
			item.sWinCount	= _cIn.ReadShort();
			item.sLoseCount	= _cIn.ReadShort();
			item.sDrawCount	= _cIn.ReadShort();
			item.sGSCount	= _cIn.ReadShort();
			item.sGPCount	= _cIn.ReadShort();
			item.sPoint	= _cIn.ReadShort();
			
			SharedData.listLeagueResult.Add(item);
		}
		
		try
		{
			if(null != SHome._this)
				SHome._this.ResponseTeamBaseInfo();
		}
		catch(System.Exception e)
		{
			Debug.Log(e.ToString());
		}
		
		return true;
	}
	
	/// <summary>
	/// Same layout and handling as ResponseTeamBaseInfo, except that a length-prefixed pending team
	/// name sits between the GPoint value and the league results.
	/// </summary>
	public override bool ResponseTeamBaseInfo2(int lRevision, int lSize, byte[] pcBuffers)
	{		
		_cIn.SetBuffer(pcBuffers);
		
		SharedData.stTeamInfo.iBeforeWeekCount	= _cIn.ReadInt();
		SharedData.stTeamInfo.iSeasonYear	= _cIn.ReadInt();
		SharedData.stTeamInfo.iSeasonWeek	= _cIn.ReadInt();
		SharedData.stTeamInfo.iSeasonID	= _cIn.ReadInt();
		SharedData.stTeamInfo.iDayOfSeasonStart = _cIn.ReadInt();
		SharedData.stTeamInfo.iDayOfSeason	= _cIn.ReadInt();
		
		SharedData.stTeamInfo.iTeamID	= _cIn.ReadInt();
		SharedData.stTeamInfo.iUserNumber	= _cIn.ReadInt();
		
		int iNameLen = _cIn.ReadInt();		
		SharedData.stTeamInfo.strTeamName	= _cIn.ReadString(iNameLen);
		
		SharedData.stTeamInfo.eNationID = (Defines.E_NATION)_cIn.ReadShort();		
		SharedData.stTeamInfo.iCityID	= (int)_cIn.ReadByte();
		
		SharedData.stTeamInfo.eGameType	= (Defines.E_GAMESTYPE)_cIn.ReadInt();
		SharedData.stTeamInfo.iGameLevel	= _cIn.ReadInt();
		SharedData.stTeamInfo.iGameNode = _cIn.ReadInt();
				
		SharedData.stTeamInfo.iFamePoint	= _cIn.ReadInt();
		SharedData.stTeamInfo.iFPoint	= _cIn.ReadInt();
		SharedData.stTeamInfo.iSalaryCap	= _cIn.ReadInt();
		SharedData.stTeamInfo.iDPoint	= _cIn.ReadInt();
		
		SharedData.stTeamInfo.iMaxPlayerCount	= _cIn.ReadShort();
		SharedData.stTeamInfo.iMaxInvenSlotCount	= _cIn.ReadInt();
		
		int iFormationLengh = _cIn.ReadInt();
		SharedData.stTeamInfo.abyFormation1 = _cIn.ReadBytes(iFormationLengh);
		
		iFormationLengh = _cIn.ReadInt();
		SharedData.stTeamInfo.abyFormation2 = _cIn.ReadBytes(iFormationLengh);
		
		SharedData.stTeamInfo.iUniform	= _cIn.ReadShort();
		SharedData.stTeamInfo.iEmblem	= _cIn.ReadShort();
		SharedData.stTeamInfo.stFmtFormation1 = AMiscGame.FmtDecodeFormation(SharedData.stTeamInfo.abyFormation1, false);
		SharedData.stTeamInfo.stFmtFormation2 = AMiscGame.FmtDecodeFormation( SharedData.stTeamInfo.abyFormation2, false );
		
		if(0 > SharedData.stTeamInfo.iFamePoint)	SharedData.stTeamInfo.iFamePoint = 0;
		if(0 > SharedData.stTeamInfo.iFPoint)	SharedData.stTeamInfo.iFPoint = 0;
		if(0 > SharedData.stTeamInfo.iDPoint)	SharedData.stTeamInfo.iDPoint = 0;
		
		
		int iSizeOfBits = _cIn.ReadInt();
		byte[] abytBits = _cIn.ReadBytes(iSizeOfBits);
		SharedData.abitMission = new BitArray(abytBits);
		
		iSizeOfBits = _cIn.ReadInt();
		abytBits = _cIn.ReadBytes(iSizeOfBits);	
		SharedData.abitAchievement = new BitArray(abytBits);
		
		
		SharedData.stTeamInfo.iTeamColorLeague1	= _cIn.ReadShort();
		SharedData.stTeamInfo.iTeamColorLeague2	= _cIn.ReadShort();
		SharedData.stTeamInfo.iTeamColorFree1	= _cIn.ReadShort();
		SharedData.stTeamInfo.iTeamColorFree2	= _cIn.ReadShort();
		
		iSizeOfBits = _cIn.ReadInt();
		abytBits = _cIn.ReadBytes(iSizeOfBits);
		SharedData.abitMissionReward = new BitArray(abytBits);
		
		iSizeOfBits = _cIn.ReadInt();
		abytBits = _cIn.ReadBytes(iSizeOfBits);		
		SharedData.abitAchievementReward = new BitArray(abytBits);
		
		iSizeOfBits = _cIn.ReadInt();
		abytBits = _cIn.ReadBytes(iSizeOfBits);		
		SharedData.abitMissionReserve = new BitArray(abytBits);
		
		SharedData.stTeamInfo.iSocialPoint	= _cIn.ReadInt();
		if(0 > SharedData.stTeamInfo.iSocialPoint) SharedData.stTeamInfo.iSocialPoint = 0;
		
		SharedData.stTeamInfo.iSocialTeamCount	= _cIn.ReadByte();
		
		iSizeOfBits = _cIn.ReadInt();
		abytBits = _cIn.ReadBytes(iSizeOfBits);
		SharedData.abitTutorialReserve = new BitArray(abytBits);
		
		iSizeOfBits = _cIn.ReadInt();
		abytBits = _cIn.ReadBytes(iSizeOfBits);
		SharedData.abitTutorial = new BitArray(abytBits);
		
		iSizeOfBits = _cIn.ReadInt();
		abytBits = _cIn.ReadBytes(iSizeOfBits);
		SharedData.abitTutorialReward = new BitArray(abytBits);
		
		SharedData.stTeamInfo.iGPoint	= _cIn.ReadInt();
		if(0 > SharedData.stTeamInfo.iGPoint) SharedData.stTeamInfo.iGPoint = 0;
		
		// An empty name string sets bTeamNameChange to false and any non-empty one sets it to
		// true.
		int len	= _cIn.ReadInt();
		SharedData.stTeamInfo.strTeamNameChange	= _cIn.ReadString(len);
		
		if(0 < SharedData.stTeamInfo.strTeamNameChange.Length)
		{
			SharedData.stTeamInfo.bTeamNameChange	= true;
		}
		else
		{
			SharedData.stTeamInfo.bTeamNameChange	= false;
		}
		
		int iCount = _cIn.ReadInt();
		SharedData.listLeagueResult.Clear();
		for (int i = 0; i < iCount; ++i)
		{
			Defines.STLeagueResult item = new Defines.STLeagueResult();
			item.iGameID	= _cIn.ReadInt();
			item.eGameType	= (Defines.E_GAMESTYPE)_cIn.ReadInt();
			item.iGameLevel	= _cIn.ReadInt();
			item.sRank	= _cIn.ReadShort();
			item.sMatchCount	= _cIn.ReadShort();
			item.sWinCount	= _cIn.ReadShort();
			item.sLoseCount	= _cIn.ReadShort();
			item.sDrawCount	= _cIn.ReadShort();
			item.sGSCount	= _cIn.ReadShort();
			item.sGPCount	= _cIn.ReadShort();
			item.sPoint	= _cIn.ReadShort();
			
			SharedData.listLeagueResult.Add(item);
		}
		
		try
		{
			if(null != SHome._this)
				SHome._this.ResponseTeamBaseInfo();
		}
		catch(System.Exception e)
		{
			Debug.Log(e.ToString());
		}
		
		return true;
	}
	
	/// <summary>
	/// When lLen is 0, nothing is read and the previous schedule stays in SharedData, but the
	/// screens are still told to refresh.
	/// </summary>
	public override bool ResponseLeagueSchedule2(uint lLen, byte[] pcBuffers)
	{
		if( 0 != lLen )
		{
			_cIn.SetBuffer(pcBuffers);
			
			// The first byte of the buffer is read and discarded to reach the count.
			_cIn.ReadByte();
	
			SharedData.listSchedule.Clear();
			int iCount = _cIn.ReadUshort();
			for (int i = 0; i < iCount; ++i)
			{
				Defines.STSchedule item = new Defines.STSchedule();
				item.iGameID	= _cIn.ReadInt();
				item.iScheduleID	= _cIn.ReadInt();
				
				item.lTime	= _cIn.ReadUint();
				item.time = new T3Time(item.lTime);
				item.eGameType	= (Defines.E_GAMESTYPE)_cIn.ReadInt();
				item.iGameLevel = _cIn.ReadInt();
				item.iGameNode = _cIn.ReadInt();
				item.usRound = _cIn.ReadUshort();
				item.eHomeAway = (Defines.E_HOMEAWAY)_cIn.ReadByte();
				
				int nLenTeamName = _cIn.ReadInt();
				item.strTeamName	= _cIn.ReadString(nLenTeamName);
				item.uiTeamID	= _cIn.ReadUint();
				item.iBJ	= _cIn.ReadInt();
				item.iUserNumber	= _cIn.ReadInt();
				item.iEmblem	= _cIn.ReadShort();
				
				// Only a RESULT entry carries two goal bytes and a reward byte; any other result
				// has none on the wire and gets the HIDE reward icon, so the next entry starts
				// right after the result byte.
				item.eResult	= (Defines.E_RESULT)_cIn.ReadByte();
				switch(item.eResult)
				{
				case Defines.E_RESULT.RESULT:
					item.byGoal1	= _cIn.ReadByte();
					item.byGoal2	= _cIn.ReadByte();
					item.eReward	= (Defines.E_REWARD_ICON)_cIn.ReadByte();
					break;
					
				default:
					item.eReward	= Defines.E_REWARD_ICON.HIDE;
					break;
				}
				
				SharedData.listSchedule.Add(item);
			}
			// The schedule is sorted by ascending lTime after all entries are read.
			SharedData.listSchedule.Sort(delegate(Defines.STSchedule a, Defines.STSchedule b){
				return a.lTime.CompareTo(b.lTime);
			});
		}



		
		// The home screen takes priority over the schedule screen, and any exception from either
		// is discarded.
		try
		{
			if(null != SHome._this)
			{
				SHome._this.ResponseLeagueSchedule();
			}
			else if(null != SSchedule._this)
			{
				SSchedule._this.ResponseLeagueSchedule();
			}
		}
		catch
		{
		}
		
		
		return true;
	}
	
	/// <summary>
	/// Builds the league table, derives draws, goal difference and points, then applies ranks from
	/// a second block and sorts by rank.
	/// </summary>
	public override bool ResponseLeagueTable2( uint lLen, byte[] pcBuffers )
	{
		if( 0 != lLen )
		{
			_cIn.SetBuffer( pcBuffers );
		
			SharedData.listLeagueTable.Clear();
			int numOfTeam = _cIn.ReadUshort();
			
			for(int i = 0; i < numOfTeam; ++i)
			{
				Defines.STLeagueTable	table	= new Defines.STLeagueTable();
				table.uiTeamID 	= _cIn.ReadUint();
				table.iBJ = _cIn.ReadInt();
				table.iUserNumber	= _cIn.ReadInt();
							
				int nLenTeamName = _cIn.ReadInt();
				table.strTeamName	= _cIn.ReadString(nLenTeamName);					
				
				table.eGamesType	= (Defines.E_GAMESTYPE)_cIn.ReadInt();
				table.sGames	= _cIn.ReadShort();
				table.sWin	= _cIn.ReadShort();
				table.sLose	= _cIn.ReadShort();
				table.sGoals = _cIn.ReadShort();
				table.sConc = _cIn.ReadShort();
				table.iEmblem = _cIn.ReadShort();
				
				// Derived values follow these formulas. With 10 games, 6 wins, 2 losses, 15 goals
				// and 9 conceded, this gives 2 draws, a GD of 6 and 20 points.
				table.sDraw = (byte)(table.sGames - table.sWin - table.sLose);
				table.sGD = (short)(table.sGoals - table.sConc);
				table.sPts = (short)(table.sWin * 3 + table.sDraw);
				
				SharedData.listLeagueTable.Add( table );			
			}
			
			// Ranks come as a separate block of shorts, in the same team order as the block above.
			for(int i = 0; i < numOfTeam; ++i)
			{
				SharedData.listLeagueTable[i].iRank = _cIn.ReadShort();
				// A rank of 0 or below becomes 100, so those teams sort after any rank under 100.
				if(SharedData.listLeagueTable[i].iRank <= 0)
					SharedData.listLeagueTable[i].iRank = 100;
			}
			
			// List.Sort is not stable, so teams with equal ranks can appear in any order.
			SharedData.listLeagueTable.Sort(delegate(Defines.STLeagueTable a, Defines.STLeagueTable b){
				return a.iRank.CompareTo(b.iRank);
			});
		}
		

		try
		{
			if(null != SHome._this)
			{
				SHome._this.ResponseLeagueTable(true);
			}
			else if(null != SRegular._this)
			{
				SRegular._this.ResponseLeagueTable();
			}	
		}		
		catch
		{
		}
		
		
		return true;
	}
	
	
	/// <summary>
	/// Replaces the inventory from a short count of fixed-layout entries, then refreshes the first
	/// open screen in the chain below.
	/// </summary>
	public override bool ResponseInven(int nLenInvenInfo, byte[] pchInvenInfo)
	{
		if( 0 != nLenInvenInfo )
		{
			_cIn.SetBuffer(pchInvenInfo);
			
			SharedData.listInven.Clear();
			int count = _cIn.ReadShort();						
			
			for(int i = 0; i < count; ++i)
			{
				// C# evaluates arguments left to right, so this argument order is the wire order
				// of each entry; the last three parameters start at 0.
				Defines.STInven tmpInven = new Defines.STInven(_cIn.ReadShort(), _cIn.ReadInt(), 
					_cIn.ReadShort(), _cIn.ReadShort(), 
					_cIn.ReadInt(),_cIn.ReadByte(), _cIn.ReadShort(), _cIn.ReadInt(),
					_cIn.ReadInt(),_cIn.ReadInt(), 0,0,0);
				
				// The three extra parameters are copied from the item catalog entry with the same
				// item ID; with no match they stay 0.
				Defines.STItems item = SharedData.listItems.Find(delegate(Defines.STItems element) {
					return element._iItemID == tmpInven.iItemID;
				});
				
				if(null != item)
				{
					tmpInven.iParam2Value = item._iItemParam2;
					tmpInven.iParam3Value = item._iItemParam3;
					tmpInven.iParam4Value = item._iItemParam4;
				}
				
				SharedData.listInven.Add(tmpInven);
			}
		}
		
		// Only the first non-null screen in this order is notified.
		try
		{
			if(null != STour._this)
			{
				STour._this.ResponseInven();
			}
			else if(null != SRank._this)
			{
				SRank._this.ResponseInven();
			}
			else if(null != SWChallenge._this)
			{
				SWChallenge._this.ResponseInven();
			}
			else if(null != SWCContinent._this)
			{
				SWCContinent._this.ResponseInven();
			}
			else if(null != SHome._this)
			{
				SHome._this.ResponseInven();
			}
		}
		catch(System.Exception e)
		{
			Debug2.Log("e : " + e);
		}
		
		return true;
	}
	
	/// <summary>
	/// Decodes a free-request count and a map from team ID to state, then passes them to the card
	/// or squad scene chosen by scene name.
	/// </summary>
	public override bool ResponseContract(int lLeftFund, uint lLen, byte[] pcBuffers)
	{
		Dictionary<ulong, int>	dicContract	= new Dictionary<ulong, int>();
		int	contractFreeCount	= 0;	// 제휴전 요청 가능 횟수
		
		if( 0 != lLen )
		{
			_cIn.SetBuffer(pcBuffers);
			
			contractFreeCount	= _cIn.ReadInt();
			int numOfContructedTeam = _cIn.ReadShort();
			
			for(int i = 0; i < numOfContructedTeam; ++i)
			{
				// Each entry is a 64-bit team ID followed by an int state; a repeated ID
				// overwrites the earlier state.
				ulong	teamId = _cIn.ReadUint64();
				int	state = _cIn.ReadInt();
				dicContract[teamId]	= state; 
			}			
		}


		
		try	
		{
			// An empty buffer still reaches the scene, with a count of 0 and an empty map; only
			// SCard receives the free count.
			if(GetScene().name.CompareTo("SCard") == 0)
			{
				((SCard)GetScene()).ResponseContract(contractFreeCount, lLeftFund, dicContract);
			}
			else if(GetScene().name.CompareTo("SSquad") == 0)
			{
				((SSquad)GetScene()).ResponseContract(lLeftFund, dicContract);
			}
		}
		catch
		{
		}
		
		return true;
	}
	
	/// <summary>
	/// Routes the result by current scene name to whichever of the four scenes is active; any other
	/// scene ignores it.
	/// </summary>
	public override bool ResponseReleasePlayer(int lDpoint, long i64PlayerID)
	{
		try
		{
			if(GetScene().name.CompareTo("SCard") == 0)
			{
				((SCard)GetScene()).ResponseReleasePlayer(lDpoint, i64PlayerID);
			}
			else if(GetScene().name.CompareTo("SSquad") == 0)
			{
				((SSquad)GetScene()).ResponseReleasePlayer(lDpoint, i64PlayerID);
			}
			else if(GetScene().name.CompareTo("SShop") == 0)
			{
				((SShop)GetScene()).ResponseReleasePlayer(lDpoint, i64PlayerID);
			}
			else if(GetScene().name.CompareTo("SHome") == 0)
			{
				((SHome)GetScene()).ResponseReleasePlayer(lDpoint, i64PlayerID);
			}
		}
		catch
		{
		}
		
		return true;
	}
		
	/// <summary>
	/// Only the SCard scene receives stat-upgrade results.
	/// </summary>
	public override bool ResponseUpgradeStat(long i64PlayerID, byte byStat, byte byStatValue,
		int lDpoint)
	{
		try
		{
			if(GetScene().name.CompareTo("SCard") == 0)
			{
				((SCard)GetScene()).ResponseUpgradeStat(i64PlayerID, byStat, byStatValue, lDpoint);
			}
		}
		catch
		{
		}
		
		return true;
	}

	/// <summary>
	/// Only the SCard scene receives position-upgrade results; the new value is a float here.
	/// </summary>
	public override bool ResponseUpgradePos(long i64PlayerID, byte byPos, float byPosValue,
		int lDpoint)
	{
		try
		{
			if(GetScene().name.CompareTo("SCard") == 0)
			{
				((SCard)GetScene()).ResponseUpgradePos(i64PlayerID, byPos, byPosValue, lDpoint);
			}
		}
		catch
		{
		}
		
		return true;
	}

	/// <summary>
	/// This handler and the three below acknowledge their packet without further action.
	/// </summary>
	public override bool ResponseTeamTactic()
	{
		return true;
	}

	public override bool ResponsePersonalTactic()
	{
		return true;
	}

	public override bool ResponseChangePosition()
	{
		return true;
	}

	public override bool ResponseMatchInfo(int nGamesId, int nScheduleId, int nGamesType, int lSizeMatchInfo,
		byte[] pcMatchInfoBuffers, short iUniform1, short iUniform2, byte byPredictedResult)
	{
		return true;
	}
}
