/*
 * Builds and shows the home mission list popup for the team's current season day. Init fills
 * _listMission in two steps: MakeMission adds unrewarded day missions, then MakeTutorial puts at
 * most one tutorial or main mission at the front. The list is handed by reference to
 * EfficedentAdapter, which draws each row through SetCell. A touch on a row's button stores that
 * row in _stMission and sends a request through SHome. The Response methods then act on
 * _stMission, update the SharedData flag arrays and rebuild or refresh the list, so they rely on a
 * touch having set _stMission first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Defines;
using System.Linq;

public class HomeMissions : PopupScene
{
	/// <summary>
	/// MakeMission tags rows NORMAL, and MakeTutorial tags them TUTORIAL or MAIN. SetCell only
	/// checks for NORMAL against the rest when it picks a background.
	/// </summary>
	public enum E_MISSION_TYPE
	{
		TUTORIAL = 0,
		MAIN,
		NORMAL,
		QUEST,
	}

	/// <summary>
	/// Set in Awake; while it is non-null, InstantiatePrefab refuses to open a second instance.
	/// </summary>
	public static HomeMissions	_this;
	/// <summary>
	/// Loaded from Resources on the first InstantiatePrefab call and reused after that.
	/// </summary>
	public static GameObject	_goPrefab;

	public T3DynamicFont		_dfontTopTeamName;
	public exSprite				_sprTopPerBar;
	public T3DynamicFont		_dfontTopPer;
	public T3ListViewShuttleVertical _listView;

	/// <summary>
	/// Holds the same List object as _listMission, so changes to the list show in the adapter
	/// without copying.
	/// </summary>
	EfficedentAdapter			_adapter;

	List<STMission>				_listMission;
	/// <summary>
	/// Mission whose action button was touched last; ResponseReserveQuest, ResponseRewardQuest and
	/// the tutorial responses all work on it.
	/// </summary>
	private STMission			_stMission;

	/// <summary>
	/// Created by PopupTutorial and hidden when its OK button (tag 7004) is touched.
	/// </summary>
	private T3Popup				_popupTutorial;

	#region static methods

	/// <summary>
	/// Returns null when the popup is already open. Otherwise it adds the prefab as a sub scene of
	/// goParent and stores aParam through SetPreStartParams.
	/// </summary>
	public static HomeMissions InstantiatePrefab(GameObject goParent, params object[] aParam)
	{
		if(null != _this)
		{
			return null;
		}

		if(null == _goPrefab)
		{
			_goPrefab = Resources.Load("Prefab/Home/HomeMissions") as GameObject;
		}

		HomeMissions item = (HomeMissions)SMainMenu._this.AddSubScene(goParent, _goPrefab);
		item.SetPreStartParams(aParam);

		return item;
	}

	#endregion

	#region system methods

	// MonoBehaviour Methods
	public override void Awake()
	{
		base.Awake();

		_this = this;

		// Created before PreStart runs Init, which clears and refills this same list.
		_listMission = new List<STMission>();

		_adapter = new EfficedentAdapter();
		// Binds the adapter before any data exists; Init supplies the data later through SetData.
		_listView.SetAdapter(_adapter);
	}

	public override void Start ()
	{
		base.Start();
		SMainMenu._this._scrStatusBar.SetVisibleHelp(false);
	}

	protected override void PreStart(params object[] aoParam)
	{
		base.PreStart(aoParam);

		// Runs before the tween so the rows are already filled when the panel slides in.
		Init();

		TweenIn(transform.parent.gameObject);
	}

	public override void TweenIn( GameObject goParent )
	{
		base.TweenIn(goParent);

		if(SHome._this)
		{
			// Runs on every tween-in while SHome is present; TweenOut pairs it with BackHome.
			SHome._this.ClickHomeOption();
		}

		SMainMenu._this._scrStatusBar.SetVisibleHelp(false);
	}

	public override void OnTweenInComplete(bool bChild)
	{
		base.OnTweenInComplete(bChild);

		AMisc.Progress(false, true, -1);
		SMainMenu._this._scrStatusBar.TweenUp(0f);
	}

	public override void TweenOut( GameObject goParent, bool bDestroy = true )
	{
		if(null != SHome._this)
		{
			// Restores the home screen before the base tween-out, which destroys the popup by
			// default.
			SHome._this.BackHome();
		}

		base.TweenOut(goParent, bDestroy);
	}

	#endregion

	#region public methods
	
	public void Init()
	{
		// Order matters: MakeMission clears and refills the list, and MakeTutorial then inserts at
		// index 0.
		MakeMission(SharedData.stTeamInfo.iDayOfSeason);
		MakeTutorial();

		_adapter.SetData(_listMission);
		_adapter.notifyDataSetChanged(true);

		string strTeamName = SharedData.stTeamInfo.strTeamName;
		// Game text 617 is added to the team name only when the table has that key.
		if (StringData.dicGameText.ContainsKey(617))
		{
			strTeamName += StringData.dicGameText[617].GetDesc();
		}

		AMisc.SetTextDynamic(_dfontTopTeamName, strTeamName);

		// Progress counts rows with _bProgress set. Example: 3 of 8 gives 300 / 8 = 37 by integer
		// division. An empty list keeps iPer at 0 and skips the division by zero.
		int iAll = _listMission.Count();
		int iProgress = _listMission.Where(row => row._bProgress == true).Count();
		int iPer = 0;
		if (0 != iAll)
		{
			iPer = (iProgress * 100) / iAll;
		}

		// The bar gets iPer as its horizontal value and 100 as its vertical value, against a 278 x
		// 33 size.
		AMisc.SetClip(_sprTopPerBar, new Vector2(278f, 33f), new Vector2(iPer, 100f));
		AMisc.SetTextDynamic(_dfontTopPer, string.Format("{0} of {1} ({2}%)", iProgress, iAll, iPer));
	}

	/// <summary>
	/// Two passes, each limited to rows whose iMissionDay equals iDay and whose index is not set in
	/// abitMissionReward. Pass one takes ALLGAME rows with level 9999 and step 0. Pass two takes
	/// rows for the team's game type and level. The three flags come from abitMissionReserve,
	/// abitMission and abitMissionReward, in the constructor's try, progress, reward order.
	/// </summary>
	private void MakeMission(int iDay)
	{
		_listMission.Clear();

		//전체 Quest 추가
		List<STMissionSheet> listMissionSheetAll = HomeSheet.Instance.listMissionSheet.Where(row => row.eGameType == E_GAMESTYPE.ALLGAME && row.iGameLevel == 9999 && row.iMissionLevelStep == 0).ToList();
		for (int i = 0; i < listMissionSheetAll.Count; ++i)
		{
			if (iDay == listMissionSheetAll[i].iMissionDay)
			{
				int iIndex = listMissionSheetAll[i].iIndex;

				if(false == SharedData.abitMissionReward[iIndex])
				{		
					_listMission.Add(new STMission(iIndex, E_MISSION_TYPE.NORMAL, listMissionSheetAll[i], SharedData.abitMissionReserve [iIndex], SharedData.abitMission [iIndex], SharedData.abitMissionReward [iIndex]));
				}
			}
		}

		List<STMissionSheet> listMissionSheet = HomeSheet.Instance.listMissionSheet.Where(row => row.eGameType == SharedData.stTeamInfo.eGameType && row.iGameLevel == SharedData.stTeamInfo.iGameLevel).ToList();

		for (int i = 0; i < listMissionSheet.Count; ++i)
		{
			if (iDay == listMissionSheet[i].iMissionDay)
			{
				// Skips a league row when any listed mission already has the same iMissionLevel.
				// This counts pass-one rows and earlier pass-two rows, so the first row added at a
				// level wins.
				STMission stFind = _listMission.Find(delegate(STMission element) {
					return element._stMissionSheet.iMissionLevel == listMissionSheet[i].iMissionLevel;
				});

				if(null == stFind)
				{
					int iIndex = listMissionSheet[i].iIndex;

					if(false == SharedData.abitMissionReward[iIndex])
					{
						_listMission.Add(new STMission(iIndex, E_MISSION_TYPE.NORMAL, listMissionSheet[i], SharedData.abitMissionReserve [iIndex], SharedData.abitMission [iIndex], SharedData.abitMissionReward [iIndex]));
					}
				}
			}
		}
	}


	/// <summary>
	/// Puts at most one entry at the front. The first choice is the first unrewarded day-0 tutorial
	/// of the team's league. Only when none is left does it use the first unrewarded ALLGAME
	/// level-9999 row with iMissionDay 8, tagged MAIN. Both branches return right after inserting.
	/// </summary>
	private void MakeTutorial()
	{
		List<STMissionSheet> listMissionSheet = HomeSheet.Instance.listMissionSheet.Where(row => row.eGameType == SharedData.stTeamInfo.eGameType && row.iGameLevel == SharedData.stTeamInfo.iGameLevel).ToList();

		// Drops a level-0 head entry so repeated calls don't stack tutorials.
		// ResponseTutorialReward calls this without MakeMission clearing the list first.
		if(0 < _listMission.Count)
		{
			if((0 == _listMission[0]._stMissionSheet.iMissionLevel))
			{
				_listMission.RemoveAt(0);
			}
		}

		for(int i=0; i<listMissionSheet.Count; ++i)
		{
			STMissionSheet st = listMissionSheet[i];

			if(0 != st.iMissionDay) continue;

			// Tutorial flags sit in their own arrays. The Lua table gives a one-based slot for the
			// mission ID, and the code subtracts 1 to index abitTutorial*.
			int iIndex = T3Lua.GetInt("Tutorial_Quest_idx", st.iMissionID, 1) - 1;

			if(false == SharedData.abitTutorialReward[iIndex])
			{
				_listMission.Insert(0, new STMission(iIndex, E_MISSION_TYPE.TUTORIAL, st, SharedData.abitTutorialReserve[iIndex], SharedData.abitTutorial[iIndex], SharedData.abitTutorialReward[iIndex]));
				return;
			}
		}

		//메인 퀘스트 추가
		List<STMissionSheet> listMissionSheetAll = HomeSheet.Instance.listMissionSheet.Where(row => row.eGameType == E_GAMESTYPE.ALLGAME && row.iGameLevel == 9999).ToList();
		for (int i = 0; i < listMissionSheetAll.Count; ++i)
		{
			int iMissionDay = listMissionSheetAll[i].iMissionDay;
			if (8 != iMissionDay) continue;

			int iIndex = listMissionSheetAll[i].iIndex;
			if (false == SharedData.abitMissionReward[iIndex])
			{
				_listMission.Insert(0, new STMission(iIndex, E_MISSION_TYPE.MAIN, listMissionSheetAll[i], SharedData.abitMissionReserve[iIndex], SharedData.abitMission[iIndex], SharedData.abitMissionReward[iIndex]));
				return;
			}
		}
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		// Tag 7004 is the tutorial popup's OK button. Tag 341 is a row's action button, whose _obj
		// SetCell set to that row's STMission.
		switch(button.iTag)
		{
		case 7004:
			if(null != _popupTutorial)
			{
				_popupTutorial.Invisible();
			}
			break;

		case 341:
			_stMission = (STMission)button._obj;

			// Level 0 marks a tutorial row. If it was tried but not rewarded, the touch claims the
			// reward. Otherwise it is accepted only in ROOKIELG, after per-mission checks, and any
			// other game type gets a toast.
			if (0 == _stMission._stMissionSheet.iMissionLevel)
			{
				if (_stMission._bTry && _stMission._bReward == false)
				{
					SHome._this.Request((int)eHOME_REQUEST._62_TUTORIAL_MISSION_REWARD, _stMission._stMissionSheet.iMissionID);
				}
				else if(SharedData.stTeamInfo.eGameType == Defines.E_GAMESTYPE.ROOKIELG)
				{
					switch(_stMission._stMissionSheet.iMissionID)
					{
					// Blocked by popup 101005 while any FRIENDLYRANKING schedule entry has result
					// 0, PLAY or READY. Blocked by popup 101006 when the ticket count is 0.
					case 101004:
						foreach(STSchedule st in SharedData.listSchedule)
						{
							if(st.eGameType == E_GAMESTYPE.FRIENDLYRANKING)
							{
								if((byte)st.eResult == 0 || st.eResult == E_RESULT.PLAY || st.eResult == E_RESULT.READY)
								{
									PopupTutorial(101005);
									return;
								}
							}
						}

						if(SharedData.iTicket == 0)
						{
							PopupTutorial(101006);
							return;
						}
						break;

					// Needs at least 300 iFPoint (otherwise popup 101003) and a roster below
					// iMaxPlayerCount (otherwise popup 101004).
					case 101005:
						if(SharedData.stTeamInfo.iFPoint < 300)
						{
							PopupTutorial(101003);
							return;
						}

						if(SharedData.stTeamInfo.listPlayer.Count >= SharedData.stTeamInfo.iMaxPlayerCount)
						{
							PopupTutorial(101004);
							return;
						}
						break;
					}
					// Mission IDs with no case, and checks that pass, all reach this accept
					// request.
					SHome._this.Request((int)eHOME_REQUEST._61_TUTORIAL_MISSION_ACCEPT, _stMission._stMissionSheet.iMissionID);
				}
				else
				{
					BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("NO_ROOKIE")), 3.0f);
				}
			}
			else
			{
				// The first touch marks the row tried and writes all three flags back to
				// SharedData before the server answers. It then shows the in-progress image,
				// disables the button and sends QUEST_TRY.
				if(_stMission._bTry == false)
				{
					_stMission._bTry = true;
					SharedData.abitMissionReserve[_stMission._iIndex] = _stMission._bTry;
					SharedData.abitMission[_stMission._iIndex] = _stMission._bProgress;
					SharedData.abitMissionReward[_stMission._iIndex] = _stMission._bReward;

					button.SetImage("home_progress_n", "home_progress_n", string.Empty);

					button.SetCollide(false);
					SHome._this.Request((int)eHOME_REQUEST._3_QUEST_TRY, _stMission._stMissionSheet.iIndex, _stMission._stMissionSheet.iMissionID);
				}
				else
				{
					// SetCell enables the button of a tried row only when _bProgress is set and
					// _bReward is not, so this branch claims the reward. It writes the reward flag
					// to SharedData now, so the later MakeMission leaves this row out.
					_stMission._bReward = true;
					SharedData.abitMissionReserve[_stMission._iIndex] = _stMission._bTry;
					SharedData.abitMission[_stMission._iIndex] = _stMission._bProgress;
					SharedData.abitMissionReward[_stMission._iIndex] = _stMission._bReward;

					button.SetImage("Images/Common/transparence", "Images/Common/transparence", string.Empty);
					button.SetCollide(false);
					SHome._this.Request((int)eHOME_REQUEST._4_QUEST_REWARD, _stMission._stMissionSheet.iIndex, _stMission._stMissionSheet.iMissionID);
				}
			}

			break;
		}
	}
	
	/// <summary>
	/// Title and text come from dicPopupMsg under the same ID. The OK button is tagged 7004 so
	/// OnTouchUp can hide it. Each call replaces the stored popup reference.
	/// </summary>
	private void PopupTutorial(int iIdx)
	{
		string strTitle	= StringData.dicPopupMsg[iIdx].GetName();
		string strDesc	= StringData.dicPopupMsg[iIdx].GetDesc();

		_popupTutorial = T3Popup.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK, typeof(T3Popup).Name, true, true);
		_popupTutorial.SetText(strTitle, strDesc);
		_popupTutorial.SetButtonTag(7004,7004);
	}

	/// <summary>
	/// Works on _stMission, setting its tried flag again and syncing the three SharedData flags.
	/// TUTORIAL and MAIN rows also start the tutorial for their mission ID.
	/// </summary>
	public void ResponseReserveQuest(int iIndex)
	{
		if (null != _stMission)
		{
			_stMission._bTry = true;
			SharedData.abitMissionReserve[_stMission._iIndex] = _stMission._bTry;
			SharedData.abitMission[_stMission._iIndex] = _stMission._bProgress;
			SharedData.abitMissionReward[_stMission._iIndex] = _stMission._bReward;
			
			_adapter.SetData(_listMission);
			_adapter.notifyDataSetChanged(false);
			
			if (E_MISSION_TYPE.NORMAL != _stMission._eType)
			{
				STutorial.StartTutorial(_stMission._stMissionSheet.iMissionID);
			}
		}
	}

	/// <summary>
	/// The reward flag is already in abitMissionReward from OnTouchUp, so the rebuild below drops
	/// this mission. The list lookup by _iIndex marks the listed copy too.
	/// </summary>
	public void ResponseRewardQuest(int iIndex, int nTotalFund, int nTotalDPoint)
	{
		if(null != _stMission)
		{
			PopupReward.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK, _stMission);
			
			_stMission._bReward = true;
			
			STMission stFind = _listMission.Find(delegate(STMission element) {
				return element._iIndex == _stMission._iIndex;
			});
			if(null != stFind)
			{
				stFind._bReward = true;
			}
			
			MakeMission(SharedData.stTeamInfo.iDayOfSeason);
			MakeTutorial();
			
			_adapter.SetData(_listMission);
			_adapter.notifyDataSetChanged(false);
			
			AMisc.Progress(false, true, -1);
		}
	}


	/// <summary>
	/// An iIndex of 0 advances the running tutorial. Any other value leaves the scene and starts
	/// tutorial 101001 + iIndex; for example, 3 starts 101004. This method reads _stMission without
	/// a null check.
	/// </summary>
	public void ResponseReserveTutorialQuest(int iIndex)
	{
		AMisc.Progress(false, true, -1);

		if(iIndex == 0)
		{
			STutorial.IsRunAndNext(string.Empty, 0f, -1);
		}
		else
		{
			SMainMenu._this.BackScene();
			STutorial.StartTutorial(101001 + iIndex);
		}

		_stMission._bTry = true;
		_adapter.SetData(_listMission);
		_adapter.notifyDataSetChanged(false);
	}

	/// <summary>
	/// Like ResponseRewardQuest, but for tutorial slots. It sets abitTutorial and
	/// abitTutorialReward only when the row is found in the list. It then calls only MakeTutorial,
	/// which swaps the head tutorial for the next unrewarded one or the main mission.
	/// </summary>
	public void ResponseTutorialReward(int iIndex)
	{
		PopupReward.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK, _stMission);

		//로그인메시지 현황 갱신 요청
		BaseScene._loginNet._kProxyMessage.RequestLetterBoxCount(E_SERVICE.MESSAGE);
		
		_stMission._bReward = true;
		
		STMission stFind = _listMission.Find(delegate(STMission element) {
			return element._iIndex == _stMission._iIndex;
		});
		if(null != stFind)
		{
			stFind._bReward = true;
			SharedData.abitTutorial[_stMission._iIndex] = true;
			SharedData.abitTutorialReward[_stMission._iIndex] = true;
		}
		
		MakeTutorial();
		
		_adapter.SetData(_listMission);
		_adapter.notifyDataSetChanged(false);
		
		AMisc.Progress(false, true, -1);
	}
	#endregion

	#region private methods
	#endregion

	#region structure

	/// <summary>
	/// One list row. _iIndex indexes the tutorial flag arrays for TUTORIAL rows and the mission
	/// flag arrays for the others. The private parameterless constructor forces callers to use the
	/// full one.
	/// </summary>
	public class STMission
	{
		public int _iIndex;
		public STMissionSheet _stMissionSheet;

		public bool _bProgress;
		public bool _bReward;
		public bool _bTry;
		public E_MISSION_STATE _eState;
		public E_MISSION_TYPE _eType;

		private STMission()
		{

		}

		/// <summary>
		/// Argument order is try, progress, reward; callers pass the Reserve, plain and Reward
		/// arrays in that order.
		/// </summary>
		public STMission(int iIndex, E_MISSION_TYPE eType, STMissionSheet stMissionSheet, bool bTry, bool bProgress, bool bReward)
		{
			_iIndex = iIndex;
			_stMissionSheet = stMissionSheet;
			_eType = eType;
			_bTry = bTry;
			_bProgress = bProgress;
			_bReward = bReward;
		}
	}

	#endregion

	#region inner class

	/// <summary>
	/// List-view adapter that reuses 6 shuttle views, each 200 wide, with a seek jump of 1.
	/// getCount reads the list set by SetData, so SetData must run before the view asks for rows.
	/// </summary>
	public class EfficedentAdapter : T3BaseShuttleAdapter
	{
		private	List<STMission>			_listData;

		public EfficedentAdapter()
		{
		}

		/// <summary>
		/// Clears the shared List object, which also empties HomeMissions._listMission.
		/// </summary>
		public void OnDestroy()
		{
			_listData.Clear();
		}

		public void SetData(List<STMission> listData)
		{
			_listData = listData;
		}

		public List<STMission> GetData()
		{
			return _listData;
		}

		public override int getCount()
		{
			return _listData.Count;
		}

		public override int getShuttleCount()
		{
			return 6;
		}

		public override int getShuttleSeekJump()
		{
			return 1;
		}

		public override int getShuttleWidth()
		{
			return 200;
		}

		public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
		{
			// The prefab is loaded once and passed back through ref goProto for later shuttles.
			if(null == goProto)
			{
				goProto = Resources.Load("prefab/Home/HomeMission") as GameObject;
			}

			GameObject go = Instantiate(goProto) as GameObject;
			// Each shuttle gets a distinct name such as "homemission3", which SetCell uses as the
			// root of its child paths.
			go.name = "homemission" + (iShuttleIdx);

			return go;
		}

		public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			// Fills a reused shuttle with the row at iPosition each time it scrolls into view;
			// getShuttleOut does no cleanup.
			SetCell(spriteParent, _listData[iPosition], iShuttleIdx);
			yield return null;
		}

		public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			yield return null;
		}

		/// <summary>
		/// Looks up children by path under the cell name, for example "homemission3/btnAction".
		/// This keeps the lookups tied to this shuttle's own objects.
		/// </summary>
		private void SetCell(exSpriteBase spriteCell, STMission stData, int iShuttleIdx)
		{
			string strTex = "girl_mission";

			Texture2D textKid = (Texture2D)SharedData.wwwAssetGirl.assetBundle.Load(strTex);

			//사이드 Icon		wwwAssetGirl
			AMisc.SetImage((GameObject.Find(spriteCell.name + "/Helper")), textKid, false, new Vector3());

			//Description
			AMisc.SetTextDynamic((spriteCell.name + "/dfont"), string.Format("{0}\n{1}", stData._stMissionSheet.strTitle, stData._stMissionSheet.strDesc));

			//Reward 문구
			AMisc.SetTextDynamic((spriteCell.name + "/Reward/font"), StringData.GetStringFromGameText("1034"));
			
			//Reward
			if (E_QUEST_REWARD.LETTER_BOX_GROUP_ID == stData._stMissionSheet.eRewardType)
			{
				GameObject goReward = GameObject.Find(spriteCell.name + "/dfont2");
				goReward.transform.localPosition = new Vector3(-200f, goReward.transform.localPosition.y, goReward.transform.localPosition.z);
				AMisc.SetTextDynamic(goReward, stData._stMissionSheet.strDesc2);

				switch(stData._stMissionSheet.iIconType)
				{
				default:	
					{
						AMisc.SetImage(GameObject.Find(spriteCell.name + "/RewardType"), "atlas_top_msg", false);
					}
					break;
					
				case 1:	
					{
						AMisc.SetImage(GameObject.Find(spriteCell.name + "/RewardType"), "home_top_card", false);
					}
					break;
				}
			}
			else
			{
				GameObject goReward = GameObject.Find(spriteCell.name + "/dfont2");
				goReward.transform.localPosition = new Vector3(-200f, goReward.transform.localPosition.y, goReward.transform.localPosition.z);
				AMisc.SetTextDynamic(goReward, stData._stMissionSheet.iReward.ToString("n0"));

				//RewardType
				if (E_QUEST_REWARD.FP == stData._stMissionSheet.eRewardType)
				{
					AMisc.SetImage(GameObject.Find(spriteCell.name + "/RewardType"), "atlas_top_fp", false);
				}
				else if (E_QUEST_REWARD.POINT == stData._stMissionSheet.eRewardType)
				{
					AMisc.SetImage(GameObject.Find(spriteCell.name + "/RewardType"), "atlas_top_dp", false);
				}
			}

			//Action Button
			T3BaseButton btnAction = GameObject.Find(spriteCell.name + "/btnAction").GetComponent<T3BaseButton>();
			// Lets OnTouchUp tag 341 recover this row from the touched button.
			btnAction._obj = stData;
			
			// Button states: an untried row gets an enabled OK. A tried row without progress gets
			// a disabled in-progress button. A progressed, unrewarded row gets an enabled reward
			// button. A rewarded row gets a disabled complete button. Backgrounds use bg1 before
			// trying and bg2 after, with mainmission variants for rows that are not NORMAL.
			if (false == stData._bTry)	//진행가능
			{
				if (E_MISSION_TYPE.NORMAL == stData._eType)
				{
					AMisc.SetImage(spriteCell.name, "home_mission_bg1", false, new Vector3());
				}
				else
				{
					AMisc.SetImage(spriteCell.name, "home_mainmission_bg1", false, new Vector3());
				}
				
				btnAction.SetImage("home_ok_n", "home_ok_p", string.Empty);
				btnAction.SetCollide(true);
				AMisc.SetTextDynamic((spriteCell.name + "/btnAction/dfont"), AMiscGame.GetGameText(462));
			}
			else
			{
				if (E_MISSION_TYPE.NORMAL == stData._eType)
				{
					AMisc.SetImage(spriteCell.name, "home_mission_bg2", false, new Vector3());
				}
				else
				{
					AMisc.SetImage(spriteCell.name, "home_mainmission_bg2", false, new Vector3());
				}

				if(stData._bProgress == false)
				{
					btnAction.SetImage("home_progress_n", "home_progress_n", string.Empty);
					btnAction.SetCollide(false);
					AMisc.SetTextDynamic((spriteCell.name + "/btnAction/dfont"), AMiscGame.GetGameText(560));
				}
				else
				{
					if(stData._bReward == false)
					{
						btnAction.SetImage("home_reward_n", "home_reward_p", string.Empty);
						btnAction.SetCollide(true);
						AMisc.SetTextDynamic((spriteCell.name + "/btnAction/dfont"), AMiscGame.GetGameText(463));
					}
					else
					{
						btnAction.SetImage("home_complete_n", "home_complete_n", string.Empty);
						btnAction.SetCollide(false);
						AMisc.SetTextDynamic((spriteCell.name + "/btnAction/dfont"), AMiscGame.GetGameText(464));
					}
				}
			}
		}//End 함수
	}
	
	#endregion
}
