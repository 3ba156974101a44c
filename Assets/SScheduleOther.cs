/*
 * The schedule screen for another league. After the intro tween, it requests that league's
 * schedule from the cache service. ResponseOtherLeagueSchedule stores the rows in time order,
 * fills the top banner with the latest past match, and gives the full list to the shared adapter.
 * Option buttons tagged 4021 to 4026 refilter the stored rows by game type into _listScheduleTemp
 * and rebuild the list padded to at least 12 rows. Tag 4002 opens the match scene for the tapped
 * row. Every touch is ignored while _bTouchLock is set.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class SScheduleOther : SScheduleBase
{
	/// <summary>
	/// Request codes passed to Request and switched on after base.Request runs.
	/// </summary>
	enum E_REQUEST_TYPE
	{
		E_REQUEST_OTHERLEAGUESCHEDULE = 1,
		E_REQUEST_LEAGUEMATCHRESULT = 2,
	};
	
	private List<Defines.STSchedule> _listSchedule;

	public override void Awake()
	{
		base.Awake();
		
		// Supplies the base class's group, which Update and InitScroll move.
		_goGroup = GameObject.Find("SScheduleOther/Group");

		_listSchedule = new List<Defines.STSchedule>();
	}
	
	public override void Start()
	{
		base.Start();
		// All starts checked because the response first loads the unfiltered list.
		_btnPrev = GameObject.Find("SScheduleOther/Option/btnAll").GetComponent<T3BaseButton>();
		_btnPrev.SetChecked(true);
	}

	public override void OnTweenInComplete(bool bChild)
	{
		base.OnTweenInComplete(bChild);
		// Sends the schedule request only when bChild is true.
		if(false == bChild)
		{
			return;
		}
		// The argument order and boxed types must match the unboxing casts in Request: user
		// number, team ID, nation as byte, and game type as int.
		Request((int)E_REQUEST_TYPE.E_REQUEST_OTHERLEAGUESCHEDULE, SharedData.iUserNumber, SharedData.iTeamID, (byte)SharedData.stTeamInfo.eNationID, (int)SharedData.stTeamInfo.eGameType);
	}

	public override void Update()
	{
		base.Update();
	}
	
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		if(false == _bTouchLock)
		{
			switch(button.iTag)
			{
			case 4002:
				// The tapped result button is a child of the row button whose _obj was set by
				// SetCell.
				_stScheduleResult = (Defines.STSchedule)button.transform.parent.GetComponent<T3BaseButton>()._obj;
				if(null != _stScheduleResult)
				{
					SetMatchInfo(Defines.E_MATCHTYPE.RESULT, _stScheduleResult);
					
					SMainMenu._this.ChangeScene("SMatch");
				}
				break;
			case 4021:
				// A filter rebuilds only when it differs from the checked one, so re-tapping the
				// current filter does nothing.
				if(_btnPrev != button)
				{
					_btnPrev.SetChecked(false);
					_btnPrev = button;
					_btnPrev.SetChecked(true);
					InitScroll();
					
					_listScheduleTemp.Clear();
					_listScheduleTemp.AddSchedule(_listSchedule);
					// One blank row is appended, then blanks pad the list to 12. For example, 4
					// rows become 5 and then 12, while 15 rows become 16.
					_listScheduleTemp.Add(new Defines.STSchedule());
					int iCount = _listScheduleTemp.Count();
					for(int i = iCount; i < 12; ++i)
					{
						_listScheduleTemp.Add(new Defines.STSchedule());
					}
					_adapter.SetData(_listScheduleTemp);	
					_adapter.notifyDataSetChanged(true);
				}
				break;
			case 4022:
				if(_btnPrev != button)
				{
					_btnPrev.SetChecked(false);
					_btnPrev = button;
					_btnPrev.SetChecked(true);
					InitScroll();
					
					_listScheduleTemp.Clear();
					// The Regular filter keeps pro, amateur and rookie league rows.
					_listScheduleTemp.AddSchedule(_listSchedule.Where(row =>
					                                                  row.eGameType == Defines.E_GAMESTYPE.PROLG ||
					                                                  row.eGameType == Defines.E_GAMESTYPE.AMALG ||
					                                                  row.eGameType == Defines.E_GAMESTYPE.ROOKIELG
					                                                  ).ToList());
					_listScheduleTemp.Add(new Defines.STSchedule());
					int iCount = _listScheduleTemp.Count();
					for(int i = iCount; i < 12; ++i)
					{
						_listScheduleTemp.Add(new Defines.STSchedule());
					}
					_adapter.SetData(_listScheduleTemp);	
					_adapter.notifyDataSetChanged(true);
				}
				break;
			case 4023:
				if(_btnPrev != button)
				{
					_btnPrev.SetChecked(false);
					_btnPrev = button;
					_btnPrev.SetChecked(true);
					InitScroll();
					
					_listScheduleTemp.Clear();
					// Keeps only friendly ranking rows.
					_listScheduleTemp.AddSchedule(_listSchedule.Where(row =>
					                                                  row.eGameType == Defines.E_GAMESTYPE.FRIENDLYRANKING
					                                                  ).ToList());
					_listScheduleTemp.Add(new Defines.STSchedule());
					int iCount = _listScheduleTemp.Count();
					for(int i = iCount; i < 12; ++i)
					{
						_listScheduleTemp.Add(new Defines.STSchedule());
					}
					_adapter.SetData(_listScheduleTemp);	
					_adapter.notifyDataSetChanged(true);
				}
				break;
			case 4024:
				if(_btnPrev != button)
				{
					_btnPrev.SetChecked(false);
					_btnPrev = button;
					_btnPrev.SetChecked(true);
					InitScroll();
					
					_listScheduleTemp.Clear();
					// Keeps the two cup types.
					_listScheduleTemp.AddSchedule(_listSchedule.Where(row =>
					                                                  row.eGameType == Defines.E_GAMESTYPE.PROLGCUP ||
					                                                  row.eGameType == Defines.E_GAMESTYPE.FACUP
					                                                  ).ToList());
					_listScheduleTemp.Add(new Defines.STSchedule());
					int iCount = _listScheduleTemp.Count();
					for(int i = iCount; i < 12; ++i)
					{
						_listScheduleTemp.Add(new Defines.STSchedule());
					}
					_adapter.SetData(_listScheduleTemp);	
					_adapter.notifyDataSetChanged(true);
				}
				break;
			case 4025:
				if(_btnPrev != button)
				{
					_btnPrev.SetChecked(false);
					_btnPrev = button;
					_btnPrev.SetChecked(true);
					InitScroll();
					
					_listScheduleTemp.Clear();
					// Keeps user friendly rows.
					_listScheduleTemp.AddSchedule(_listSchedule.Where(row =>
					                                                  row.eGameType == Defines.E_GAMESTYPE.USERFRIENDLY
					                                                  ).ToList());
					_listScheduleTemp.Add(new Defines.STSchedule());
					int iCount = _listScheduleTemp.Count();
					for(int i = iCount; i < 12; ++i)
					{
						_listScheduleTemp.Add(new Defines.STSchedule());
					}
					_adapter.SetData(_listScheduleTemp);	
					_adapter.notifyDataSetChanged(true);
				}
				break;
			case 4026:
				if(_btnPrev != button)
				{
					_btnPrev.SetChecked(false);
					_btnPrev = button;
					_btnPrev.SetChecked(true);
					InitScroll();
					
					_listScheduleTemp.Clear();
					// Keeps rows whose game type is NONE. Unlike the other filters, no extra blank
					// row is appended, so 12 or more matches get no padding.
					_listScheduleTemp.AddSchedule(_listSchedule.Where(row =>
					                                                  row.eGameType == Defines.E_GAMESTYPE.NONE
					                                                  ).ToList());
					int iCount = _listScheduleTemp.Count();
					for(int i = iCount; i < 12; ++i)
					{
						_listScheduleTemp.Add(new Defines.STSchedule());
					}
					_adapter.SetData(_listScheduleTemp);	
					_adapter.notifyDataSetChanged(true);
				}
				break;
			}
		}
	}

	public override void Request(int iRequestState, params object[] aParam)
	{
		base.Request(iRequestState, aParam);
		
		// A disconnected socket returns before the progress indicator is shown. Otherwise the
		// indicator stays on until the response or the default case turns it off.
		if(_loginNet._socket.IsConnected() == false)    return;
		
		AMisc.Progress(true, true);
		
		_loginNet.SetScene(this);
		
		switch (_iRequestState)
		{
		case (int)E_REQUEST_TYPE.E_REQUEST_OTHERLEAGUESCHEDULE:
			// Unboxing casts must match the boxed types exactly, which is why the caller casts the
			// nation to byte and the game type to int before boxing.
			_loginNet._kProxyCache.RequestOtherLeagueSchedule2(Defines.E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1], (byte)aParam[2], (int)aParam[3]);
			break;
		case (int)E_REQUEST_TYPE.E_REQUEST_LEAGUEMATCHRESULT:
			_loginNet._kProxyCache.RequestLeagueMatchResult(Defines.E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1], (int)aParam[2], (int)aParam[3]);
			break;
		default:
			AMisc.Progress(false, true);
			break;
		}
	}
	
	public void ResponseOtherLeagueSchedule(Defines.STOtherLeagueSchedule stOtherLeagueSchedule)
	{
		AMisc.SetTextDynamic("SScheduleOther/TopBar/dfontName", SharedData.strTeamName + StringData.dicGameText[53].GetDesc());
		// ToList makes a separate list, so sorting it leaves the response's own collection
		// untouched. Rows end up ordered from oldest lTime.
		_listSchedule = stOtherLeagueSchedule.listSchedule.ToList();
		_listSchedule.Sort((a, b) =>
		                   a.lTime.CompareTo(b.lTime));
		//최저 과거 시간
		List<Defines.STSchedule> listScheduleTemp = _listSchedule.Where(row =>
		                                                                 row.lTime <= SharedData.iServerTimeSec).ToList();
		// Rows at or before the server time are ordered newest first, so index 0 is the latest
		// past match. For times 100, 200 and 300 with server time 250, the row at 200 comes first.
		listScheduleTemp.Sort((a, b) => 
		                      b.lTime.CompareTo(a.lTime));
		Defines.STSchedule stScheduleRecent = null;
		if(0 < listScheduleTemp.Count())
		{
			stScheduleRecent = listScheduleTemp[0];
		}
		//최저 과거 시간 없으면
		if(null == stScheduleRecent)
		{
			//내 일정
			listScheduleTemp = SharedData.listSchedule.Select(row => row).ToList();
			// As a fallback, this team's own schedule is sorted oldest first, so the banner shows
			// its earliest entry. If that list is also empty, the banner is left unchanged.
			listScheduleTemp.Sort((a, b) => 
			                      a.lTime.CompareTo(b.lTime));
			if(0 < listScheduleTemp.Count())
			{
				stScheduleRecent = listScheduleTemp[0];
			}
		}

		if(null != stScheduleRecent)
		{
			AMiscGame.SetLeagueName("Group/Top/dfontLeague", stScheduleRecent.eGameType, stScheduleRecent.iGameLevel);
			AMisc.SetTextDynamic("Group/Top/dfontDate", string.Format("{0}.{1}.{2} {3:00}:{4:00}", stScheduleRecent.time.Year, stScheduleRecent.time.Month, stScheduleRecent.time.Day, stScheduleRecent.time.Hour, stScheduleRecent.time.Minute));
			
			// For a home row this team goes on the left and the opponent on the right, and the
			// sides swap for any other row.
			if(Defines.E_HOMEAWAY.HOME == stScheduleRecent.eHomeAway)
			{
				AMisc.SetTextDynamic("Group/Top/Left/dfontName", SharedData.stTeamInfo.strTeamName);
				AMisc.SetImageByWeb(GameObject.Find(string.Format("Group/Top/Left/Emblem")), string.Format("emb{0}", SharedData.stTeamInfo.iEmblem), "emblem");
				AMisc.SetTextDynamic("Group/Top/Right/dfontName", stScheduleRecent.strTeamName);
				AMisc.SetImageByWeb(GameObject.Find(string.Format("Group/Top/Right/Emblem")), string.Format("emb{0}", stScheduleRecent.iEmblem), "emblem");
			}
			else
			{
				AMisc.SetTextDynamic("Group/Top/Left/dfontName", stScheduleRecent.strTeamName);
				AMisc.SetImageByWeb(GameObject.Find(string.Format("Group/Top/Left/Emblem")), string.Format("emb{0}", stScheduleRecent.iEmblem), "emblem");
				AMisc.SetTextDynamic("Group/Top/Right/dfontName", SharedData.stTeamInfo.strTeamName);
				AMisc.SetImageByWeb(GameObject.Find(string.Format("Group/Top/Right/Emblem")), string.Format("emb{0}", SharedData.stTeamInfo.iEmblem), "emblem");
			}
		}
		
		_listScheduleTemp.Clear();
		// The list always reloads unfiltered here, matching the All button checked in Start, even
		// if another filter is checked when the response arrives.
		_listScheduleTemp.AddSchedule(_listSchedule);
		_listScheduleTemp.Add(new Defines.STSchedule());
		int iCount = _listScheduleTemp.Count();
		for(int i = iCount; i < 12; ++i)
		{
			_listScheduleTemp.Add(new Defines.STSchedule());
		}
		_adapter.SetData(_listScheduleTemp);	
		_adapter.notifyDataSetChanged(true);
		// Turns off the progress indicator turned on in Request.
		AMisc.Progress(false, true);
	}
}
