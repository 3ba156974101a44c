/*
 * A shared base for schedule screens that hooks an EfficedentAdapter into the scene's vertical
 * shuttle list and keeps the group's height matched to the list scroll. Subclasses fill
 * _listScheduleTemp and pass it to the adapter. While filling each row view, the adapter calls
 * back through the static _this into the virtual Button* and Reward hooks. SetData raises
 * _bTouchLock and the list view's Complete call clears it, so touch handlers can ignore input
 * while the list rebuilds. SetMatchInfo copies one chosen row into SMatch's shared match info
 * before a scene change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SScheduleBase : GameScene
{
	/// <summary>
	/// Assigned in Awake, and the nested adapter reaches the scene only through it. The last
	/// instance to run Awake receives all adapter callbacks.
	/// </summary>
	public static SScheduleBase _this;
	
	/// <summary>
	/// SetData stores this list by reference, so clearing or refilling it changes what the adapter
	/// reads until the next SetData.
	/// </summary>
	protected List<Defines.STSchedule> _listScheduleTemp;
	protected EfficedentAdapter _adapter;
	protected GameObject _goScroll;
	
	/// <summary>
	/// Not assigned here. A subclass must set it in Awake before Update or InitScroll dereference
	/// it.
	/// </summary>
	protected GameObject _goGroup;

	protected Defines.STSchedule _stScheduleResult;
	
	protected T3BaseButton _btnPrev;
	/// <summary>
	/// Keys 1 to 6 map to the Option buttons looked up by path in Awake.
	/// </summary>
	protected Dictionary<int, T3BaseButton> _dicButton;
	
	protected int _iSortType;
	
	/// <summary>
	/// True from adapter SetData until the list view calls Complete. Subclass touch handlers check
	/// it before acting.
	/// </summary>
	public bool _bTouchLock;
	
	public override void Awake()
	{
		base.Awake();
		_this = this;

		_listScheduleTemp = new List<Defines.STSchedule>();
		_adapter = new EfficedentAdapter();

		_dicButton = new Dictionary<int, T3BaseButton>();
		// GameObject.Find returns null for a missing path, and the GetComponent call on that null
		// then throws, which ends Awake partway through.
		_dicButton.Add(1, GameObject.Find("Option/btnAll").GetComponent<T3BaseButton>());
		_dicButton.Add(2, GameObject.Find("Option/btnRegular").GetComponent<T3BaseButton>());
		_dicButton.Add(3, GameObject.Find("Option/btnRank").GetComponent<T3BaseButton>());
		_dicButton.Add(4, GameObject.Find("Option/btnCup").GetComponent<T3BaseButton>());
		_dicButton.Add(5, GameObject.Find("Option/btnFriend").GetComponent<T3BaseButton>());
		_dicButton.Add(6, GameObject.Find("Option/btnWorld").GetComponent<T3BaseButton>());
	}
	
	public override void Start()
	{
		base.Start();
		SRoot._this.SetBG("bg_shop");
		
		_bTouchLock = false;

		// The path is built from this object's name, so the scene's root name must match the
		// hierarchy.
		T3ListViewShuttleVertical listView = GameObject.Find(name + "/Group/List").GetComponent<T3ListViewShuttleVertical>() as T3ListViewShuttleVertical;
		listView.SetAdapter(_adapter);
		
		// The scroll object may not exist yet. Update retries this lookup every frame until it is
		// found.
		_goScroll = GameObject.Find(string.Format("{0}/Group/List/Scroll", gameObject.name));
	}

	public override void Update()
	{
		if (null != _goScroll)
		{
			// The scroll's local y is clamped to the range 0 to 185 and written as the group's
			// world y. For example, 250 becomes 185 and -30 becomes 0.
			float fY = _goScroll.transform.localPosition.y;
			if (0f > fY)
			{
				fY = 0f;
			}
			if (185f < fY)
			{
				fY = 185f;
			}
			_goGroup.transform.position = new Vector3(_goGroup.transform.position.x, fY, _goGroup.transform.position.z);
		}
		else
		{
			_goScroll = GameObject.Find(string.Format("{0}/Group/List/Scroll", gameObject.name));
		}
	}
	
	/// <summary>
	/// Copies the fields the match scene reads from the chosen row. The team ID is narrowed from
	/// its unsigned field by an int cast.
	/// </summary>
	protected void SetMatchInfo(Defines.E_MATCHTYPE eMatchType, Defines.STSchedule stScheduleResult)
	{
		SMatch._stMatchInfo.eMatchType = eMatchType;

		SMatch._stMatchInfo.iGameID = stScheduleResult.iGameID;
		SMatch._stMatchInfo.iScheduleID = stScheduleResult.iScheduleID;
		SMatch._stMatchInfo.eGamesType = stScheduleResult.eGameType;
		SMatch._stMatchInfo.iGamesLevel = stScheduleResult.iGameLevel;
		SMatch._stMatchInfo.iGamesNode = stScheduleResult.iGameNode;
		SMatch._stMatchInfo.iRound = stScheduleResult.usRound;
		SMatch._stMatchInfo.strTeamName = stScheduleResult.strTeamName;
		SMatch._stMatchInfo.time = stScheduleResult.time;
		SMatch._stMatchInfo.eHomeAway = stScheduleResult.eHomeAway;
		SMatch._stMatchInfo.iUserNumber = stScheduleResult.iUserNumber;
		SMatch._stMatchInfo.iTeamID = (int)stScheduleResult.uiTeamID;
		SMatch._stMatchInfo.iEmblem = stScheduleResult.iEmblem;
	}
	
	/// <summary>
	/// Resets only the group. The next Update moves it back to the scroll's clamped y unless the
	/// scroll has also returned to 0.
	/// </summary>
	protected void InitScroll()
	{
		_goGroup.transform.position = new Vector3(_goGroup.transform.position.x, 0f, _goGroup.transform.position.z);
	}

	/// <summary>
	/// The default result, ready, play and none hooks all hide the row's result button. An override
	/// decides whether to show it for that state.
	/// </summary>
	protected virtual void ButtonResult(T3SpriteButton button, Defines.STSchedule stSchedule)
	{
		AMisc.SetVisibleGo(button.gameObject, false);
	}
	
	protected virtual void ButtonReady(T3SpriteButton button, Defines.STSchedule stSchedule)
	{
		AMisc.SetVisibleGo(button.gameObject, false);
	}

	protected virtual void ButtonPlay(T3SpriteButton button, Defines.STSchedule stSchedule)
	{
		AMisc.SetVisibleGo(button.gameObject, false);
	}

	protected virtual void ButtonNone(T3SpriteButton button, Defines.STSchedule stSchedule)
	{
		AMisc.SetVisibleGo(button.gameObject, false);
	}

	/// <summary>
	/// By default the reward sprite gets AMiscGame._texTrans, the same image used to blank sprites
	/// in empty rows.
	/// </summary>
	protected virtual void Reward(string str, Defines.STSchedule stSchedule)
	{
		AMisc.SetImage(str, AMiscGame._texTrans);
	}

	public virtual void ButtonUserFriendy()
	{
	}
	
	public virtual void ButtonWorldTour()
	{
	}
	
	#region adapter class
	/// <summary>
	/// Serves rows to the shuttle list view: getCount gives the data size, shuttle views are built
	/// from one cached prefab, and getShuttleIn fills a view for a data position.
	/// </summary>
	public class EfficedentAdapter : T3BaseShuttleAdapter
	{
		private List<Defines.STSchedule> _listData = new List<Defines.STSchedule>();
		private List<T3BaseButton> _listButton = new List<T3BaseButton>();
		
		public void OnDestroy()
		{
			_listData.Clear();
		}

		public void SetData(List<Defines.STSchedule> listData)
		{
			// Locks touches through the scene singleton. Only Complete releases the lock, so every
			// SetData call needs a list-view pass that ends in Complete.
			SScheduleBase._this._bTouchLock = true;
			_listData = listData;
			// Drops the button references collected by getShuttleView. Views created afterwards
			// are recorded again.
			_listButton.Clear();
		}
		
		public List<Defines.STSchedule> GetData()
		{
			return _listData;
		}
		
		public List<T3BaseButton> GetButton()
		{
			return _listButton;
		}
		
		public override void Complete()
		{
			SScheduleBase._this._bTouchLock = false;
		}
		
		public override int getCount()
		{
			return _listData.Count;
		}

		#region shuttle
		public override int getShuttleCount()
		{
			return 15;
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
			if(null == goProto)
			{
				// goProto is passed by ref, so once it is set, later calls reuse the same prefab
				// instead of loading it again.
				goProto = Resources.Load("prefab/Schedule/Schedule") as GameObject;
			}

			GameObject go = Instantiate(goProto) as GameObject;
			// Each view is named SL plus its shuttle index. SetCell builds child paths from this
			// name, so names must stay distinct.
			go.name = "SL" + iShuttleIdx;
			_listButton.Add(go.GetComponent<T3BaseButton>());

			return go;
		}

		public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			// iPosition indexes _listData directly, so the list view must only request positions
			// below getCount.
			SetCell(spriteParent, _listData[iPosition], iPosition);
			yield return null;
		}

		public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			yield return null;
		}
		#endregion
		/// <summary>
		/// Real rows need nonzero game and schedule IDs. Default-constructed padding rows take the
		/// else branch and are blanked.
		/// </summary>
		private void SetCell(exSpriteBase spriteCell, Defines.STSchedule stData, int iPosition)
		{
			T3BaseButton btn = spriteCell.GetComponent<T3BaseButton>();
			
			if(null != btn)
			{
				// Stores the row on the cell's button so touch handlers can read it back from a
				// child's parent.
				btn._obj = stData;
			}
			
			string strCurPath = spriteCell.name;

			if(0 != stData.iGameID
			&& 0 != stData.iScheduleID)
			{
				// For example, 3 March at 09:05 renders as 03/03 on one line and 09:05 on the
				// next.
				AMisc.SetTextDynamic(strCurPath + "/dfontDate", string.Format("{0:00}/{1:00}\n{2:00}:{3:00}", stData.time.Month, stData.time.Day, stData.time.Hour, stData.time.Minute));
				AMiscGame.SetLeagueName(strCurPath + "/dfontLeague", stData.eGameType, stData.iGameLevel);
				AMisc.SetTextDynamic(strCurPath + "/dfontName", stData.strTeamName);
				
				// A result value outside these four cases leaves the score text, score image and
				// result button as the reused view last had them.
				switch(stData.eResult)
				{
				case Defines.E_RESULT.RESULT:
					int iScore1;
					int iScore2;
					// The first score is byGoal1 for a home row and byGoal2 otherwise, and the
					// text uses the same order. For an away row with goal1 2 and goal2 3, the text
					// shows 3:2 with the win image.
					if(Defines.E_HOMEAWAY.HOME == stData.eHomeAway)
					{
						iScore1 = stData.byGoal1;
						iScore2 = stData.byGoal2;
						AMisc.SetTextDynamic(strCurPath + "/dfontScore", string.Format("{0}:{1}", stData.byGoal1, stData.byGoal2));
					}
					else
					{
						iScore1 = stData.byGoal2;
						iScore2 = stData.byGoal1;
						AMisc.SetTextDynamic(strCurPath + "/dfontScore", string.Format("{0}:{1}", stData.byGoal2, stData.byGoal1));
					}
					if(iScore1 > iScore2)
					{
						AMisc.SetImage(strCurPath + "/sprScore", "Images/Schedule/schedule_lang_result_win");
					}
					else if(iScore1 == iScore2)
					{
						AMisc.SetImage(strCurPath + "/sprScore", "Images/Schedule/schedule_lang_result_draw");
					}
					else
					{
						AMisc.SetImage(strCurPath + "/sprScore", "Images/Schedule/schedule_lang_result_lose");
					}
					SScheduleBase._this.ButtonResult(GameObject.Find(strCurPath + "/btnResult").GetComponent<T3SpriteButton>(), stData);
					break;
				case Defines.E_RESULT.READY:
					AMisc.SetTextDynamic(strCurPath + "/dfontScore", string.Empty);
					AMisc.SetImage(strCurPath + "/sprScore", AMiscGame._texTrans);
					SScheduleBase._this.ButtonReady(GameObject.Find(strCurPath + "/btnResult").GetComponent<T3SpriteButton>(), stData);
					break;
				case Defines.E_RESULT.PLAY:
					AMisc.SetTextDynamic(strCurPath + "/dfontScore", string.Empty);
					AMisc.SetImage(strCurPath + "/sprScore", AMiscGame._texTrans);
					SScheduleBase._this.ButtonPlay(GameObject.Find(strCurPath + "/btnResult").GetComponent<T3SpriteButton>(), stData);
					break;
				case Defines.E_RESULT.NONE:
					AMisc.SetTextDynamic(strCurPath + "/dfontScore", string.Empty);
					AMisc.SetImage(strCurPath + "/sprScore", AMiscGame._texTrans);
					SScheduleBase._this.ButtonNone(GameObject.Find(strCurPath + "/btnResult").GetComponent<T3SpriteButton>(), stData);
					break;
				}
				
				SScheduleBase._this.Reward(strCurPath + "/sprReward", stData);
			}
			else
			{
				AMisc.SetTextDynamic(strCurPath + "/dfontDate", string.Empty);
				AMisc.SetTextDynamic(strCurPath + "/dfontLeague", string.Empty);
				AMisc.SetTextDynamic(strCurPath + "/dfontName", string.Empty);
				AMisc.SetTextDynamic(strCurPath + "/dfontScore", string.Empty);
				AMisc.SetImage(strCurPath + "/sprScore", AMiscGame._texTrans);
				AMisc.SetImage(strCurPath + "/sprReward", AMiscGame._texTrans);
				T3SpriteButton btnResult = GameObject.Find(strCurPath + "/btnResult").GetComponent<T3SpriteButton>();
				// The result button is hidden directly here, without going through the overridable
				// hooks.
				AMisc.SetVisibleGo(btnResult.gameObject, false);
			}
			
			//set background of cell
			switch(iPosition % 2)
			{
			case 0:
				AMisc.SetImage(strCurPath, "Images/Schedule/schedule_listbg1");
				break;
			default:
				AMisc.SetImage(strCurPath, "Images/Schedule/schedule_listbg2");
				break;
			}
		}
		
		private void SetCellNull(exSpriteBase spriteCell)
		{
			
		}
	}
	#endregion
}
