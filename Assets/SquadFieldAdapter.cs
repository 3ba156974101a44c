/*
 * Feeds the squad screen's reserve list view. InitData keeps roster players whose lineup-specific
 * format index is 100 and who have contract days left or one of two license numbers. SetData sorts
 * them and pairs them into two-player rows. The list view reads rows through getCount and
 * getShuttleIn, and SetCell binds each row to a SquadPlayerReserve, unlocking or locking its
 * buttons from the state SetLock stored. Complete fires the one-shot EndMenu callback, then the
 * outer screen's CompleteList.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public partial class SquadField
{
	public delegate void EndMenu();

	public class EfficedentAdapter : T3BaseShuttleAdapter
	{
		private List<Defines.STPlayer>					_listPlayer = new List<Defines.STPlayer>();
		/// <summary>
		/// Rows built from _listPlayer by SetData. It is rebuilt from scratch on each call.
		/// </summary>
		private List<SquadField.STSquadFieldPlayerReserve> _listReserve = new List<STSquadFieldPlayerReserve>();
		private Defines.E_LINEUP _eLineUp;
		private int _iSort;

		private PlayerListSort _scrPlayerListSort;

		/// <summary>
		/// Components bound by SetCell, used by SquadField to relock visible cells. SetCellNull is
		/// the only remover.
		/// </summary>
		private List<SquadPlayerReserve> _listSquadPlayerReserve = new List<SquadPlayerReserve>();

		private EndMenu _delEndMenu;

		private bool _bLock;
		private Defines.E_PLAYER_POS_AB _eBestPosAbType;

		public EfficedentAdapter()
		{
		}

		public void OnDestroy()
		{
			_listPlayer.Clear();
			_listReserve.Clear();
		}

		/// <summary>
		/// Must run before SetData, since the sorter is created here lazily and only once.
		/// _listPlayer becomes a new list, so a reference returned earlier by GetPlayerReserve
		/// keeps the old contents.
		/// </summary>
		public void InitData(List<Defines.STPlayer> listData, Defines.E_LINEUP eLineUp)
		{
			_eLineUp = eLineUp;
			// Any later SetData() without an argument sorts by mode 1.
			_iSort = 1;

			if (Defines.E_LINEUP.LEAGUE == _eLineUp)
			{
				_listPlayer = listData.Where(row => (row.iTeamFormatIdx1 == 100) &&
													(0 < row.GetLeftContractDays() || 100001 == row.iLicenseNumber || 100002 == row.iLicenseNumber))
									  .ToList();
			}
			else
			{
				_listPlayer = listData.Where(row => (row.iTeamFormatIdx2 == 100) &&
													(0 < row.GetLeftContractDays() || 100001 == row.iLicenseNumber || 100002 == row.iLicenseNumber))
									  .ToList();
			}

			if (_scrPlayerListSort == null)
			{
				_scrPlayerListSort = new PlayerListSort();
			}
		}

		/// <summary>
		/// Builds a slot with no scene object, index 100 and all grid indices -1, so the field-side
		/// filters for _iTeamFormatIdx below 11 never match it.
		/// </summary>
		private SquadField.STSquadFieldPlayer CreatePlayerReserve(Defines.STPlayer stPlayer)
		{
			SquadField.STSquadFieldPlayer stSquadFieldPlayer = new SquadField.STSquadFieldPlayer();
			stSquadFieldPlayer._stPlayer		= stPlayer;
			stSquadFieldPlayer._iTeamFormatIdx	= 100;
			stSquadFieldPlayer._iType2IndexX = -1;
			stSquadFieldPlayer._iType2IndexY = -1;
			stSquadFieldPlayer._iType2Index = -1;
			stSquadFieldPlayer._iType2X = 0;
			stSquadFieldPlayer._iType2Y = 0;
			stSquadFieldPlayer._iType1Index = -1;
			stSquadFieldPlayer._go = null;
			stSquadFieldPlayer._vecTargetPosition = Vector3.zero;
			stSquadFieldPlayer._fDistance = 0f;
			return stSquadFieldPlayer;
		}

		public void SetData(int iSort = -1)
		{
			if (-1 != iSort)
			{
				_iSort = iSort;
			}

			_scrPlayerListSort.Sort(ref _listPlayer, _iSort);
			_listReserve.Clear();
			int iCount = _listPlayer.Count();
			// Takes players two at a time. Five players give rows (0,1), (2,3), (4,null); an empty
			// list gives no rows.
			for (int i = 0; i < iCount;)
			{
				if (1 == iCount - i)
				{
					_listReserve.Add(new SquadField.STSquadFieldPlayerReserve(CreatePlayerReserve(_listPlayer[i++]), null));
				}
				else
				{
					_listReserve.Add(new SquadField.STSquadFieldPlayerReserve(CreatePlayerReserve(_listPlayer[i++]), CreatePlayerReserve(_listPlayer[i++])));
				}
			}
		}

		public void ChangePlayerReserve(Defines.STPlayer dst, Defines.STPlayer src)
		{
			// Matches by ui64PlayerID. The replacement is added at the end, and the order and rows
			// stay stale until SetData runs again. If no match is found, nothing changes.
			Defines.STPlayer stPlayer = _listPlayer.Find(element => element.ui64PlayerID == dst.ui64PlayerID);
			if (null != stPlayer)
			{
				_listPlayer.Remove(stPlayer);
				_listPlayer.Add(src);
			}
		}

		public List<Defines.STPlayer> GetPlayerReserve()
		{
			// Returns the live list, so callers see later swaps and see replacements made by
			// InitData only if they fetch the list again.
			return _listPlayer;
		}

		public override int getCount()
		{
			return _listReserve.Count;
		}

		public override int getShuttleCount()
		{
			return 8;
		}

		public override int getShuttleSeekJump()
		{
			return 1;
		}

		public override int getShuttleWidth()
		{
			return 120;
		}

		public void SetEndMenu(EndMenu delEndMenu)
		{
			_delEndMenu = delEndMenu;
		}

		/// <summary>
		/// Clears the callback after one call, so a second Complete does not run it again.
		/// </summary>
		public override void Complete()
		{
			if (null != _delEndMenu)
			{
				_delEndMenu();
				_delEndMenu = null;
			}
			_this.CompleteList();
			AMisc.Progress(false, true);
		}

		public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
		{
			// Loads the prefab only on the first call and reuses it for every later view.
			if (null == goProto)
			{
				goProto = (GameObject)Resources.Load("prefab/Squad/SquadPlayerReserve");
			}
			GameObject go = Instantiate(goProto) as GameObject;
			go.name = string.Format("SPE{0}", iShuttleIdx);
			return go;
		}

		public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			// Binds row iPosition; the out step does nothing.
			SetCell(spriteParent, _listReserve[iPosition], iPosition);
			yield return null;
		}

		public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			yield return null;
		}

		private void SetCell(exSpriteBase spriteCell, SquadField.STSquadFieldPlayerReserve stData, int iPosition)
		{
			string szName = spriteCell.name;
			SquadPlayerReserve scrSquadPlayerReserve = spriteCell.GetComponent<SquadPlayerReserve>();
			scrSquadPlayerReserve._iPosition = iPosition;

			scrSquadPlayerReserve._scrSquadPlayerLeft.SetSquadPlayer(szName, stData._stFieldPlayerLeft, _eLineUp);
			// When unlocked, every cell is usable. When locked, a goalkeeper source unlocks only
			// goalkeeper cells and any other source unlocks only non-goalkeepers, the same rule
			// SquadFieldReserveMoveIn applies.
			if (!_bLock)
			{
				scrSquadPlayerReserve._scrSquadPlayerLeft._scrSquadFieldMoveBtn.SetClean();
			}
			else
			{
				if (Defines.E_PLAYER_POS_AB.GK == _eBestPosAbType)
				{
					if (Defines.E_PLAYER_POS_AB.GK == scrSquadPlayerReserve._scrSquadPlayerLeft._stSquadFieldPlayer._stPlayer.eBestPosAbType)
					{
						scrSquadPlayerReserve._scrSquadPlayerLeft._scrSquadFieldMoveBtn.SetClean();
					}
					else
					{
						scrSquadPlayerReserve._scrSquadPlayerLeft._scrSquadFieldMoveBtn.SetLock();
					}
				}
				else
				{
					if (Defines.E_PLAYER_POS_AB.GK != scrSquadPlayerReserve._scrSquadPlayerLeft._stSquadFieldPlayer._stPlayer.eBestPosAbType)
					{
						scrSquadPlayerReserve._scrSquadPlayerLeft._scrSquadFieldMoveBtn.SetClean();
					}
					else
					{
						scrSquadPlayerReserve._scrSquadPlayerLeft._scrSquadFieldMoveBtn.SetLock();
					}
				}
			}

			// The right component is bound even when its entry is null. A null entry skips the
			// position check and is always set clean.
			scrSquadPlayerReserve._scrSquadPlayerRight.SetSquadPlayer(szName, stData._stFieldPlayerRight, _eLineUp);
			if(null != stData._stFieldPlayerRight)
			{
			if (!_bLock)
			{
				scrSquadPlayerReserve._scrSquadPlayerRight._scrSquadFieldMoveBtn.SetClean();
			}
			else
			{
				if (Defines.E_PLAYER_POS_AB.GK == _eBestPosAbType)
				{
					if (Defines.E_PLAYER_POS_AB.GK == scrSquadPlayerReserve._scrSquadPlayerRight._stSquadFieldPlayer._stPlayer.eBestPosAbType)
					{
						scrSquadPlayerReserve._scrSquadPlayerRight._scrSquadFieldMoveBtn.SetClean();
					}
					else
					{
						scrSquadPlayerReserve._scrSquadPlayerRight._scrSquadFieldMoveBtn.SetLock();
					}
				}
				else
				{
					if (Defines.E_PLAYER_POS_AB.GK != scrSquadPlayerReserve._scrSquadPlayerRight._stSquadFieldPlayer._stPlayer.eBestPosAbType)
					{
						scrSquadPlayerReserve._scrSquadPlayerRight._scrSquadFieldMoveBtn.SetClean();
					}
					else
					{
						scrSquadPlayerReserve._scrSquadPlayerRight._scrSquadFieldMoveBtn.SetLock();
					}
				}
			}
			}
			else
			{
				scrSquadPlayerReserve._scrSquadPlayerRight._scrSquadFieldMoveBtn.SetClean();
			}
			// Appended with no duplicate check, so a view bound again is listed again.
			_listSquadPlayerReserve.Add(scrSquadPlayerReserve);
		}

		private void SetCellNull(exSpriteBase spriteCell)
		{
			SquadPlayerReserve scrSquadPlayerReserve = spriteCell.GetComponent<SquadPlayerReserve>();
			_listSquadPlayerReserve.Remove(scrSquadPlayerReserve);
		}

		public List<SquadPlayerReserve> GetListSquadPlayerReserve()
		{
			return _listSquadPlayerReserve;
		}

		/// <summary>
		/// Applies only to cells bound afterwards. Cells already visible are updated by SquadField
		/// directly.
		/// </summary>
		public void SetLock(bool bLock, Defines.E_PLAYER_POS_AB eBestPosAbType)
		{
			_bLock = bLock;
			_eBestPosAbType = eBestPosAbType;
		}
	}
}
