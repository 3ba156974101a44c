/*
 * Draws one row of the release or trade selection list. The row's _iType decides whether it shows
 * the reserve title, the lineup title or a strip of squad player slots. Every case switches each
 * title sprite and text on or off, so a row view keeps nothing from its previous entry. The two
 * SetCardMenuSelect overloads take CardMenuSelect or InTrade row data and differ only in the
 * lineup caution text.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardMenuSelectList : MonoBehaviour
{
	public exSprite _sprTitleReserve;
	public exSprite _sprTitleLineup;
	public GameObject _goSquadPlayer;
	/// <summary>
	/// Player slots for a list row; CardMenuSelect's SetData puts at most five players in a row, so
	/// its rows need at least five slots.
	/// </summary>
	public List<SquadPlayer> _listSquadPlayer;

	/// <summary>
	/// Parent name plus "/Player", passed to every SetPlayer call.
	/// </summary>
	string _strParentName = "";

	public T3DynamicFont	_dfontReserveTitle;
	public T3DynamicFont	_dfontLineupTitle;
	public T3DynamicFont	_dfontLineupCaution;

	/// <summary>
	/// The background is set through the parent name path, while title sprites and texts are set on
	/// the fields.
	/// </summary>
	public void SetCardMenuSelect( string strParentName, CardMenuSelect.STCardMenuSelect stCardMenuSelect )
	{
		_strParentName = strParentName + "/Player";

		switch( stCardMenuSelect._iType )
		{
		case (int)CARDMENUSELECTTYPE.TITLETEMPLATE1:
			{
				AMisc.SetImage( strParentName, "Images/Card/card_select_reserve_bg", false );
				
				_goSquadPlayer.gameObject.SetActive( false );

				_sprTitleReserve.gameObject.SetActive(true);
				AMisc.SetImage( _sprTitleReserve, "Images/Card/card_select_reserve_title", false );
				
				_sprTitleLineup.gameObject.SetActive(false);
				_dfontLineupCaution.gameObject.SetActive( false );
				
				_dfontReserveTitle.gameObject.SetActive( true );
				AMiscGame.SetGameText( _dfontReserveTitle, GAMESTRINGDATA.STR_MEMBER_RELEASE_CAUTION );
				
				_dfontLineupTitle.gameObject.SetActive( false );
			}
			break;
		case (int)CARDMENUSELECTTYPE.LISTTEMPLATE:
			{
				AMisc.SetImage( strParentName, "Images/Card/card_select_reserve_bg", false );
				
				_goSquadPlayer.gameObject.SetActive( true );
		#region	CARDMENUSELECTTYPE.LISTTEMPLATE
				// i carries over between the loops, so clearing starts at the first free slot:
				// with 2 players and 5 slots, slots 0 and 1 get the players and their iSelectType,
				// and slots 2 to 4 get null.
				int i = 0;

				for( ; i < stCardMenuSelect._listPlayer.Count ; ++i )
				{						
					_listSquadPlayer[i].SetPlayer( _strParentName, stCardMenuSelect._listPlayer[i] );
					_listSquadPlayer[i].SelectSquadPlayer( stCardMenuSelect._listPlayer[i].iSelectType );
				}

				for( ; i < _listSquadPlayer.Count ; ++i )
				{
					_listSquadPlayer[i].SetPlayer( _strParentName, null );
				}
		#endregion
		
				_sprTitleReserve.gameObject.SetActive(false);
				_sprTitleLineup.gameObject.SetActive(false);
				_dfontLineupCaution.gameObject.SetActive( false );
				
				_dfontReserveTitle.gameObject.SetActive( false );
				_dfontLineupTitle.gameObject.SetActive( false );
			}						
			break;
		// The caution text here is the SCARD Lua string 7, the same text the menu toasts when a
		// non-reserve player is tapped.
		case (int)CARDMENUSELECTTYPE.TITLETEMPLATE2:
			{
				AMisc.SetImage( strParentName, "Images/Card/card_select_lineup_bg", false );
				
				_goSquadPlayer.gameObject.SetActive( false );
				
				_sprTitleReserve.gameObject.SetActive( false );
				
				_sprTitleLineup.gameObject.SetActive(true);
				AMisc.SetImage( _sprTitleLineup, "Images/Card/card_select_lineup_title", false );
				
				_dfontLineupCaution.gameObject.SetActive( true );

				AMisc.SetTextDynamic( _dfontLineupCaution, StringData.GetStringFromGameText( T3Lua.GetString( "SCARD", 7 ) ) );
				
				_dfontReserveTitle.gameObject.SetActive( false );

				_dfontLineupTitle.gameObject.SetActive( true );
				AMiscGame.SetGameText( _dfontLineupTitle, GAMESTRINGDATA.STR_MEMBER_RELEASE_LINEUP );
			}
			break;
		// Same slot fill as LISTTEMPLATE, on the lineup background.
		case (int)CARDMENUSELECTTYPE.LISTTEMPLATE2:
			{
				AMisc.SetImage( strParentName, "Images/Card/card_select_lineup_bg", false );
				
				_goSquadPlayer.gameObject.SetActive( true );
				
		#region	CARDMENUSELECTTYPE.LISTTEMPLATE2
				int i = 0;

				for( ; i < stCardMenuSelect._listPlayer.Count ; ++i )
				{						
					_listSquadPlayer[i].SetPlayer( _strParentName, stCardMenuSelect._listPlayer[i] );
					_listSquadPlayer[i].SelectSquadPlayer( stCardMenuSelect._listPlayer[i].iSelectType );
				}

				for( ; i < _listSquadPlayer.Count ; ++i )
				{
					_listSquadPlayer[i].SetPlayer( _strParentName, null );
				}
		#endregion
		
				_sprTitleReserve.gameObject.SetActive(false);
				_sprTitleLineup.gameObject.SetActive(false);
				_dfontLineupCaution.gameObject.SetActive( false );
				
				_dfontReserveTitle.gameObject.SetActive( false );
				_dfontLineupTitle.gameObject.SetActive( false );
			}
			break;
		}
	}

	/// <summary>
	/// Same layout rules as the overload above, for trade rows.
	/// </summary>
	public void SetCardMenuSelect( string strParentName, InTrade.STTradeSelect stCardMenuSelect )
	{
		_strParentName = strParentName + "/Player";
		
		switch( stCardMenuSelect._iType )
		{
		case (int)CARDMENUSELECTTYPE.TITLETEMPLATE1:
			{
				AMisc.SetImage( strParentName, "Images/Card/card_select_reserve_bg", false );

				_goSquadPlayer.gameObject.SetActive( false );

				_sprTitleReserve.gameObject.SetActive(true);
				AMisc.SetImage( _sprTitleReserve, "Images/Card/card_select_reserve_title", false );
				
				_sprTitleLineup.gameObject.SetActive(false);
				_dfontLineupCaution.gameObject.SetActive( false );
				
				_dfontReserveTitle.gameObject.SetActive( true );
				AMiscGame.SetGameText( _dfontReserveTitle, GAMESTRINGDATA.STR_MEMBER_RELEASE_CAUTION );
				
				_dfontLineupTitle.gameObject.SetActive( false );
			}
			break;
		case (int)CARDMENUSELECTTYPE.LISTTEMPLATE:
			{
				AMisc.SetImage( strParentName, "Images/Card/card_select_reserve_bg", false );
				
				_goSquadPlayer.gameObject.SetActive( true );
		#region	CARDMENUSELECTTYPE.LISTTEMPLATE
				// Fills slots as in the overload above; slots past the row's players are cleared
				// with null.
				int i = 0;

				for( ; i < stCardMenuSelect._listPlayer.Count ; ++i )
				{						
					_listSquadPlayer[i].SetPlayer( _strParentName, stCardMenuSelect._listPlayer[i] );
					_listSquadPlayer[i].SelectSquadPlayer( stCardMenuSelect._listPlayer[i].iSelectType );
				}

				for( ; i < _listSquadPlayer.Count ; ++i )
				{
					_listSquadPlayer[i].SetPlayer( _strParentName, null );
				}
		#endregion
				
				_sprTitleReserve.gameObject.SetActive(false);
				_sprTitleLineup.gameObject.SetActive(false);
				_dfontLineupCaution.gameObject.SetActive( false );
				
				_dfontReserveTitle.gameObject.SetActive( false );
				_dfontLineupTitle.gameObject.SetActive( false );
			}						
			break;
		case (int)CARDMENUSELECTTYPE.TITLETEMPLATE2:
			{
				AMisc.SetImage( strParentName, "Images/Card/card_select_lineup_bg", false );
				
				_goSquadPlayer.gameObject.SetActive( false );
				
				_sprTitleReserve.gameObject.SetActive( false );
				
				_sprTitleLineup.gameObject.SetActive(true);
				AMisc.SetImage( _sprTitleLineup, "Images/Card/card_select_lineup_title", false );
				
				_dfontLineupCaution.gameObject.SetActive( true );
				// Trade rows take the caution from STR_TRADE_LINEUPNOT instead of the SCARD Lua
				// string.
				AMiscGame.SetGameText( _dfontLineupCaution, GAMESTRINGDATA.STR_TRADE_LINEUPNOT );
				
				_dfontReserveTitle.gameObject.SetActive( false );
				
				_dfontLineupTitle.gameObject.SetActive( true );
				AMiscGame.SetGameText( _dfontLineupTitle, GAMESTRINGDATA.STR_MEMBER_RELEASE_LINEUP );
			}
			break;
		// Same slot fill as LISTTEMPLATE, on the lineup background.
		case (int)CARDMENUSELECTTYPE.LISTTEMPLATE2:
			{
				AMisc.SetImage( strParentName, "Images/Card/card_select_lineup_bg", false );
				
				_goSquadPlayer.gameObject.SetActive( true );
		#region	CARDMENUSELECTTYPE.LISTTEMPLATE2
				int i = 0;

				for( ; i < stCardMenuSelect._listPlayer.Count ; ++i )
				{						
					_listSquadPlayer[i].SetPlayer( _strParentName, stCardMenuSelect._listPlayer[i] );
					_listSquadPlayer[i].SelectSquadPlayer( stCardMenuSelect._listPlayer[i].iSelectType );
				}

				for( ; i < _listSquadPlayer.Count ; ++i )
				{
					_listSquadPlayer[i].SetPlayer( _strParentName, null );
				}
		#endregion
				
				_sprTitleReserve.gameObject.SetActive(false);
				_sprTitleLineup.gameObject.SetActive(false);
				_dfontLineupCaution.gameObject.SetActive( false );
				
				_dfontReserveTitle.gameObject.SetActive( false );
				_dfontLineupTitle.gameObject.SetActive( false );
			}
			break;
		}
	}
}
