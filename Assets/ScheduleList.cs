/*
 * Fills one row of a match schedule list from a Defines.STSchedule record. SetScheduleList stores
 * the record, picks a background by list position, then either fills the date, league, opponent,
 * emblem, score and result button for a scheduled match, or blanks the row when the game or
 * schedule ID is zero. Most sprites are hidden by shrinking their scale, while the result button,
 * _goPSO and the home/away marker are hidden by switching their active state. Because a row can be
 * filled again, each call resets the lineup sprite, _goPSO and the home/away marker before
 * deciding whether to show them.
 */
using System;
using UnityEngine;
using ex2D;

public class ScheduleList : MonoBehaviour
{
	public  exSprite			_sprListBG;
	public  T3DynamicFont		_dfontDate;				// 날짜
	public  T3DynamicFont		_dfontLeague;			// 리그 레벨
	public  T3DynamicFont		_dfontTeamName;			// 상대팀명
	public  T3DynamicFont		_dfontScore;			// 스코어
	public  exSprite			_sprEmblem;				// 엠블렘
	public  exSprite			_sprScore;				// 승패
	public  T3DynamicFont		_dfontScoreFont;		// 승패값
	public  exSprite			_sprReward;				// 리워드
	public  exSprite			_sprLineup;				// 라인업
	public  exSprite			_sprHomeAway;			// 홈/어웨이
	public  T3BaseButton		_btnResult;				// 버튼
	public  T3DynamicFont		_btnResultFont;			// 버튼
	/// <summary>
	/// Record currently shown by the row. Each result branch also stores it in the button's _obj.
	/// </summary>
	public	Defines.STSchedule	_stSchedule;

	public GameObject _goPSO;
	public T3DynamicFont _fontGoalPso1;
	public T3DynamicFont _fontGoalPso2;
		
	/// <summary>
	/// An iPosition of -1 keeps the current background. Otherwise even positions get bg1 and odd
	/// ones get bg2; for example, 3 % 2 = 1 gives bg2.
	/// </summary>
	public void SetScheduleList(Defines.STSchedule stSchedule, int iPosition)
	{
		_stSchedule			= stSchedule;

		if(iPosition != -1)
		{
			if(iPosition % 2 == 0)
			{
				AMisc.SetImage(_sprListBG, "schedule_list_bg1", false);
			}
			else
			{
				AMisc.SetImage(_sprListBG, "schedule_list_bg2", false);
			}
		}

		// Zero scale hides the lineup sprite up front, and only the filled branch scales it back
		// to 1.
		_sprLineup.transform.localScale	= new Vector3(0, 0, 0);

		// Stays false unless the match is a home USERFRIENDLY game. It is applied once at the end,
		// so an empty row always hides the marker.
		bool IsHA = false;

		// A row counts as filled only when both IDs are nonzero. Otherwise the else branch clears
		// every field.
		if (_stSchedule.iGameID != 0 && _stSchedule.iScheduleID != 0)
		{
			DateTime dateMatch = _stSchedule.time.GetDate(true);
			string strDay = dateMatch.ToString("M/d HH:mm");
			AMisc.SetTextDynamic(_dfontDate, strDay);

			AMisc.SetTextDynamic(_dfontLeague, AMiscGame.GetLeagueName(_stSchedule.eGameType, _stSchedule.iGameLevel));

			switch (_stSchedule.eGameType)
			{
			case Defines.E_GAMESTYPE.ROOKIELG:
			case Defines.E_GAMESTYPE.AMALG:
			case Defines.E_GAMESTYPE.PROLG:
				AMisc.SetAtlasImage(_sprLineup, "shedule_lineup_sl");
				_sprLineup.transform.localScale	= new Vector3(1, 1, 1);
				break;

			default:
				// Places the marker 40 units past the width of the league text set above, so that
				// text must be set first. For example, a line width of 120 gives x = 160.
				if (_stSchedule.eGameType == Defines.E_GAMESTYPE.USERFRIENDLY && _stSchedule.eHomeAway == Defines.E_HOMEAWAY.HOME)
				{
					IsHA = true;
					int iLineWidth = _dfontLeague.GetLineWidth();
					_sprHomeAway.transform.localPosition = new Vector3(40 + iLineWidth, _sprHomeAway.transform.localPosition.y, _sprHomeAway.transform.localPosition.z);
				}

				AMisc.SetAtlasImage(_sprLineup, "shedule_lineup_sf");
				_sprLineup.transform.localScale	= new Vector3(1, 1, 1);
				break;
			}

			AMisc.SetTextDynamic(_dfontTeamName, _stSchedule.strTeamName);
			AMisc.SetImageByWeb(_sprEmblem.gameObject, string.Format("emb{0}", _stSchedule.iEmblem), "emblem");
			AMisc.SetVisibleGo(_btnResult.gameObject, true);

			// Hidden by default. Only a drawn result with shootout goals turns it back on.
			_goPSO.SetActive(false);

			switch (_stSchedule.eResult)
			{
			case Defines.E_RESULT.RESULT:
				int iMyGoal;
				int iEnemyGoal;
				int iMyPsoGoal;
				int iEnemyPsoGoal;

				// Goals are stored per side. HOME reads side 1 as the player's own goals, and any
				// other value swaps the sides.
				if (_stSchedule.eHomeAway == Defines.E_HOMEAWAY.HOME)
				{
					iMyGoal = _stSchedule.byGoal1;
					iEnemyGoal = _stSchedule.byGoal2;

					iMyPsoGoal = _stSchedule.byGoalPS1;
					iEnemyPsoGoal = _stSchedule.byGoalPS2;
				}
				else
				{
					iMyGoal = _stSchedule.byGoal2;
					iEnemyGoal = _stSchedule.byGoal1;

					iMyPsoGoal = _stSchedule.byGoalPS2;
					iEnemyPsoGoal = _stSchedule.byGoalPS1;
				}

                // Resets the score to y = -3 on every call, because a drawn result with shootout
                // goals moves it up to 5.
                _dfontScore.transform.localPosition = new Vector3(_dfontScore.transform.localPosition.x, -3f, _dfontScore.transform.localPosition.z);
				AMisc.SetTextDynamic(_dfontScore, string.Format("{0}:{1}", iMyGoal, iEnemyGoal));

				if (iMyGoal > iEnemyGoal)
				{
					AMisc.SetAtlasImage(_sprScore, "schedule_lang_result_win");
					_sprScore.transform.localScale = new Vector3(1, 1, 1);
					AMiscGame.SetGameText(_dfontScoreFont, StaticTextData.E_STATICTEXT.E_STATICTEXT_505);		// 승리
				}
				else if (iMyGoal == iEnemyGoal)
				{
					AMisc.SetAtlasImage(_sprScore, "schedule_lang_result_draw");
					_sprScore.transform.localScale = new Vector3(1, 1, 1);
					AMiscGame.SetGameText(_dfontScoreFont, StaticTextData.E_STATICTEXT.E_STATICTEXT_506);		// 무승부
					// For example, a 2:2 result with PS goals 4 and 3 gives a sum of 7 > 0. The
					// row then shows 4 and 3 and lifts the score text.
					if (iMyPsoGoal + iEnemyPsoGoal > 0)
					{
						_goPSO.SetActive(true);
						AMisc.SetTextDynamic(_fontGoalPso1, iMyPsoGoal.ToString());
						AMisc.SetTextDynamic(_fontGoalPso2, iEnemyPsoGoal.ToString());
                        _dfontScore.transform.localPosition = new Vector3(_dfontScore.transform.localPosition.x, 5f, _sprScore.transform.localPosition.z);
					}
				}
				else
				{
					AMisc.SetAtlasImage(_sprScore, "schedule_lang_result_lose");
					_sprScore.transform.localScale = new Vector3(1, 1, 1);
					AMiscGame.SetGameText(_dfontScoreFont, StaticTextData.E_STATICTEXT.E_STATICTEXT_507);		// 패배
				}

				_btnResult.SetImage("Images/New/Button/schedule_lang_type_result_n", "Images/New/Button/schedule_lang_type_result_p", string.Empty);
				_btnResult._obj		= _stSchedule;
				AMiscGame.SetGameText(_btnResultFont, StaticTextData.E_STATICTEXT.E_STATICTEXT_504);			// 결과
				break;

			case Defines.E_RESULT.READY:
				AMisc.SetTextDynamic(_dfontScore, string.Empty);
				AMisc.SetTextDynamic(_dfontScoreFont, string.Empty);
				// A 0.0001 scale hides the sprite while leaving its GameObject active.
				_sprScore.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
				_btnResult.SetImage("Images/New/Button/schedule_lang_type_ready_n", "Images/New/Button/schedule_lang_type_ready_p", string.Empty);
				_btnResult._obj		= _stSchedule;
				AMiscGame.SetGameText(_btnResultFont, StaticTextData.E_STATICTEXT.E_STATICTEXT_503);			// 출전
				break;

			case Defines.E_RESULT.PLAY:
				AMisc.SetTextDynamic(_dfontScore, string.Empty);
				AMisc.SetTextDynamic(_dfontScoreFont, string.Empty);
				_sprScore.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
				_btnResult.SetImage("Images/New/Button/schedule_lang_type_play_n", "Images/New/Button/schedule_lang_type_play_p", string.Empty);
				_btnResult._obj		= _stSchedule;
				AMiscGame.SetGameText(_btnResultFont, StaticTextData.E_STATICTEXT.E_STATICTEXT_502);			// 시뮬
				break;

			case Defines.E_RESULT.NONE:
				AMisc.SetTextDynamic(_dfontScore, string.Empty);
				AMisc.SetTextDynamic(_dfontScoreFont, string.Empty);
				_sprScore.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
				_btnResult.SetImage("Images/New/Button/schedule_lang_type_info_n", "Images/New/Button/schedule_lang_type_info_p", string.Empty);
				_btnResult._obj		= _stSchedule;
				AMiscGame.SetGameText(_btnResultFont, StaticTextData.E_STATICTEXT.E_STATICTEXT_501);
				break;
			}

			// The reward sprite is shown when eReward is NONE and is shrunk away for any other
			// value.
			if (_stSchedule.iGameID != 0 && _stSchedule.iScheduleID != 0 && _stSchedule.eReward == Defines.E_REWARD_ICON.NONE)
			{
				AMisc.SetAtlasImage(_sprReward, "schedule_reward");
				_sprReward.transform.localScale = new Vector3(1, 1, 1);
			}
			else
				_sprReward.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
		}
		else
		{
			AMisc.SetTextDynamic(_dfontDate, string.Empty);
			AMisc.SetTextDynamic(_dfontLeague, string.Empty);
			AMisc.SetTextDynamic(_dfontTeamName, string.Empty);
			AMisc.SetTextDynamic(_dfontScore, string.Empty);
			AMisc.SetTextDynamic(_dfontScoreFont, string.Empty);
			_sprScore.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
			_sprReward.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
			// The web emblem is replaced with AMiscGame._texTrans, so an old opponent emblem does
			// not remain on a reused row.
			AMisc.SetImage(_sprEmblem, AMiscGame._texTrans, false);
			// Empty slots hide the button object; the filled branch shows it again when the row
			// is reused.
			AMisc.SetVisibleGo(_btnResult.gameObject, false);
			_goPSO.SetActive(false);
		}

		// Runs for both filled and empty rows, so the marker's visibility always matches this
		// call's record.
		_sprHomeAway.gameObject.SetActive(IsHA);
	}
}
