/*
 * Drives a vertical shuttle list of season cup results. Init links the nested adapter to the
 * ListSeason view and hides it. SetData gives the adapter the cups, keyed by game ID, and the
 * match rows. The base list view then asks the adapter for counts, creates cell objects through
 * getShuttleView and fills them through getShuttleIn. Cells are found again by the name
 * getShuttleView gives them, and SetData has to run before anything reads the count or fills a
 * cell.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Defines;

public class CupSeason
{
	public EfficedentAdapter _adapterSeason = new EfficedentAdapter();

	public void Init()
	{
		// Init needs the SCup/L/ListSeason object in the scene. The adapter and the view are
		// linked both ways, then the view's listeners are removed and the list starts hidden.
		T3ListViewShuttleVertical comSV = GameObject.Find("SCup/L/ListSeason").GetComponent<T3ListViewShuttleVertical>();
		comSV.SetAdapter(_adapterSeason);
		_adapterSeason.SetScrollView(comSV);
		_adapterSeason.GetScrollView().RemoveListener();
		_adapterSeason.GetScrollView().gameObject.SetActive(false);
	}

	public class EfficedentAdapter : T3BaseShuttleAdapter
	{
		/// <summary>
		/// This is the caller's list instance, not a copy, so clearing it in OnDestroy also empties
		/// the list that was passed to SetData.
		/// </summary>
		List<STCupMatchInfo> _listMatch;
		/// <summary>
		/// Holds cups by iGAMESID so getShuttleIn can look up the cup for each match row.
		/// </summary>
		Dictionary<int, STCupInfo> _dicCup = new Dictionary<int, STCupInfo>();
		public void OnDestroy()
		{
			_listMatch.Clear();
		}

		public void SetData(ref List<STCupInfo> listCup, ref List<STCupMatchInfo> listCupMatch)
		{
			// The dictionary is rebuilt on each call. Dictionary.Add throws if two cups in listCup
			// share an iGAMESID.
			_dicCup.Clear();
			for (int i = 0; i < listCup.Count; i++)
			{
				STCupInfo info = listCup[i];
				_dicCup.Add(info.iGAMESID, info);
			}
			_listMatch = listCupMatch;
		}

		public override int getCount()
		{
			return _listMatch.Count;
		}

		/// <summary>
		/// These are fixed layout values for the base shuttle view: 9 cell objects, a seek jump of
		/// 1 and a width of 70.
		/// </summary>
		public override int getShuttleCount()
		{
			return 9;
		}

		public override int getShuttleSeekJump()
		{
			return 1;
		}

		public override int getShuttleWidth()
		{
			return 70;
		}

		public override void Complete()
		{
			AMisc.Progress(false, true, -1);
		}

		public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
		{
			if (null == goProto)
			{
				// The prefab is loaded on the first call and handed back through the ref
				// parameter, so later calls reuse it.
				goProto = (GameObject)Resources.Load("prefab/Cup/CellSeason");
			}
			GameObject go = (GameObject)GameObject.Instantiate(goProto);
			// getShuttleIn finds the cell again by this name, so both methods must use the same
			// Cell plus index scheme.
			go.name = "Cell" + iShuttleIdx;

			return go;
		}

		public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			string strCell = "Cell" + iShuttleIdx;
			GameObject GO = GameObject.Find(strCell);
			exSprite spr = GO.GetComponent<exSprite>();
			// The background alternates by shuttle index, with even indices getting bar_1 and odd
			// ones bar_2. It is set as a loose image or an atlas frame, depending on the sprite.
			if (false == spr.useAtlas)
			{
				AMisc.SetImage(strCell, string.Format("Images/Cup/bar_{0}", 1 + (iShuttleIdx % 2)), false, new Vector3(0, 0, 0));
			}
			else
			{
				AMisc.SetAtlasImage(spr, string.Format("bar_{0}", 1 + (iShuttleIdx % 2)));
			}

			STCupMatchInfo stMatch = _listMatch[iPosition];
			// A match whose cup is missing from _dicCup keeps only its background. Cup types not
			// listed below leave strname empty.
			if( _dicCup.ContainsKey(stMatch.iGamesID))
			{
				STCupInfo stCup = _dicCup[stMatch.iGamesID];
				string strname = string.Empty;
				switch (stCup.eGAMESTYPE)
				{
					case E_GAMESTYPE.AMA3LGCUP:
					case E_GAMESTYPE.AMA2LGCUP:
					case E_GAMESTYPE.AMA1LGCUP:
						strname = "ama_m";
						break;
					case E_GAMESTYPE.PROLGCUP:
						strname = "cuppro";
						break;
					case E_GAMESTYPE.GREENCUP:
						strname = "cupgreen";
						break;
					case E_GAMESTYPE.YELLOWCUP:
						strname = "cupyellow";
						break;
					case E_GAMESTYPE.REDCUP:
						strname = "cupred";
						break;
					case E_GAMESTYPE.PURPLECUP:
						strname = "cuppurple";
						break;
				}
				spr = GameObject.Find(strCell + "/1cell").GetComponent<exSprite>();
				if (false == spr.useAtlas)
				{
					AMisc.SetImage(strCell+"/1cell", "Images/Cup/" +strname, false, new Vector3(0, 0, 0));
				}
				else
				{
					AMisc.SetAtlasImage(spr, strname);
				}

				AMisc.SetTextDynamic( strCell+"/2font", stMatch.iDayOfSeason + "Day");
				
				string strRank = string.Empty;
				spr = GameObject.Find(strCell + "/3cell").GetComponent<exSprite>();
				if (false == spr.useAtlas)
				{
					// For loose images, rank 1 shows winner and rank 2 shows runnerup. Any other
					// rank shows the round image with 2 to the power of the rank, so rank 3 prints
					// 8. The atlas branch always uses round1 and leaves the rank text empty.
					switch (stMatch.iRank)
					{
						case 1:
							AMisc.SetImage(strCell + "/3cell", "Images/Cup/winner", false, new Vector3(0, 0, 0));
							break;
						case 2:
							AMisc.SetImage(strCell + "/3cell", "Images/Cup/runnerup", false, new Vector3(0, 0, 0));
							break;
						default:
							strRank = ((int)Mathf.Pow(2, stMatch.iRank)).ToString();
							AMisc.SetImage(strCell + "/3cell", "Images/Cup/round", false, new Vector3(0, 0, 0));
							break;
					}
				}
				else
				{
					AMisc.SetAtlasImage(spr, "round1");
				}
				AMisc.SetTextDynamic(strCell + "/3cell/font", strRank);

				AMisc.SetTextDynamic(strCell + "/4font", stCup.iJOINEDTEAMCOUNT.ToString("n0"));
				AMisc.SetTextDynamic(strCell + "/5font", stMatch.iWinCount.ToString());
				AMisc.SetTextDynamic(strCell + "/6font", stMatch.iPkWinCount.ToString());

				T3Time timeStart = new T3Time(stCup.iSTARTDATE);
				T3Time timeEnd = new T3Time(stCup.iENDDATE);
				string strDate = string.Empty;
				// If the cup starts and ends on the same day, only the end time is shown. If it
				// ends on another day of the same month, the end month, day and time are shown.
				// Anything else, including another month of the same year, shows the full end date
				// with its year.
				if( timeStart.Year == timeEnd.Year && timeStart.Month == timeEnd.Month && timeStart.Day == timeEnd.Day )
				{
					strDate = string.Format( "{0}. {1:00}.{2:00} {3:00}:{4:00}\n~ {5:00}:{6:00}", timeStart.Year, timeStart.Month, timeStart.Day, timeStart.Hour, timeStart.Minute, timeEnd.Hour, timeEnd.Minute);
				}
				else if(timeStart.Year == timeEnd.Year && timeStart.Month == timeEnd.Month && timeStart.Day != timeEnd.Day)
				{
					strDate = string.Format("{0}. {1:00}.{2:00} {3:00}:{4:00}\n~ {5:00}.{6:00} {7:00}:{8:00}", timeStart.Year, timeStart.Month, timeStart.Day, timeStart.Hour, timeStart.Minute, timeEnd.Month, timeEnd.Day, timeEnd.Hour, timeEnd.Minute);
				}
				else
				{
					strDate = string.Format("{0}. {1:00}.{2:00} {3:00}:{4:00}\n{5}. {6:00}.{7:00} {8:00}:{9:00}", timeStart.Year, timeStart.Month, timeStart.Day, timeStart.Hour, timeStart.Minute, timeEnd.Year, timeEnd.Month, timeEnd.Day, timeEnd.Hour, timeEnd.Minute);
				}
				AMisc.SetTextDynamic(strCell + "/7font", strDate);
			}

			yield return null;
		}

		public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			yield return null;
		}
	}
}
