/*
 * Fills a two-slot card display from a fusion record. SetCardMenuPowerupList stores the record,
 * draws the left slot every time, and draws the right slot only when its player is present;
 * otherwise it blanks every right-side widget and disables the right button. For each slot it
 * picks a card frame by grade, shows enchant sprites when the enchant level is above zero, loads
 * the photo, nation, position, name and level images, and clips the gauge sprites by cost level
 * and level experience. FindPlayer looks up one of the two stored players by ID, so it only sees
 * the record from the most recent SetCardMenuPowerupList call.
 */
using UnityEngine;
using System;

/// <summary>
/// 카드메뉴 파워업 리스트 UI 처리
/// </summary>
public class CardMenuPowerupList : MonoBehaviour
{
	#region Public 인스펙터
	/// <summary>
	/// Left slot widgets; the right block below has the same fields one for one, and
	/// SetCardMenuPowerupList fills both blocks the same way.
	/// </summary>
	public T3BaseButton _btnLeft;
	public exSprite		_sprLeftPlayer;
	public exSprite		_sprLeftTopNation;
	public exSprite		_sprLeftTopPosition;
	public T3DynamicFont	_dfontLeftName;
	public exSprite		_sprLeftLevel;
	public exSprite		_sprLeftLevelStar;
	public exSprite		_sprLeftPotenStar;
	public exSprite		_sprLeftExp;
	public T3DynamicFont	_dfontLeftExp;
	public exSprite		_sprLeftSelect;
	public exSprite		_sprLeftBottom;
	public exSprite		_sprLeftEnchant;
	public exSprite		_sprLeftEnchantLevel;

	public T3BaseButton _btnRight;
	public exSprite		_sprRightPlayer;
	public exSprite		_sprRightTopNation;
	public exSprite		_sprRightTopPosition;
	public T3DynamicFont	_dfontRightName;
	public exSprite		_sprRightLevel;
	public exSprite		_sprRightLevelStar;
	public exSprite		_sprRightPotenStar;
	public exSprite		_sprRightExp;
	public T3DynamicFont	_dfontRightExp;
	public exSprite		_sprRightSelect;
	public exSprite		_sprRightBottom;
	public exSprite		_sprRightEnchant;
	public exSprite		_sprRightEnchantLevel;

	/// <summary>
	/// Remake badges, shown only when AMiscGame.GetAttribute on the player's license number returns
	/// 1.
	/// </summary>
	public exSprite		_sprLeftRemake;
	public exSprite		_sprRightRemake;
	#endregion

	#region Private 변수
	/// <summary>
	/// Last record passed to SetCardMenuPowerupList; it is null until the first call, and
	/// FindPlayer then returns null.
	/// </summary>
	CardMenuFusion.STCardMenuFusion	_stTCardMenuFusion;

	/// <summary>
	/// Dark tint for the selection overlay of a player that is not selected.
	/// </summary>
	Color				_ColorM					= new Color ( 0.1f, 0.1f, 0.1f, 1.0f );
	/// <summary>
	/// Opaque white, applied to the selection overlay of a selected player.
	/// </summary>
	Color				_ColorP					= new Color ( 1.0f, 1.0f, 1.0f, 1.0f );
	/// <summary>
	/// White with alpha 0; hides the right selection and bottom overlays when the right slot is
	/// empty.
	/// </summary>
	Color				_ColorC					= new Color ( 1.0f, 1.0f, 1.0f, 0.0f );
	/// <summary>
	/// Gray tint given to the bottom strip of each filled slot.
	/// </summary>
	Color				_ColorB					= new Color ( 0.2f, 0.2f, 0.2f, 1.0f );
	#endregion

	#region UI 처리
	/// <summary>
	/// Player을 구해준다.
	/// </summary>
	/// <returns>플레이어 구조체</returns>
	/// <param name="ui64PlayerID">플레이어 아이디.</param>
	public Defines.STPlayer FindPlayer(UInt64 ui64PlayerID)
	{
		// The left player is tested first, so if both players share the ID the left one is
		// returned. The right player is compared only when it is present. The result is null when
		// no record is set or neither ID matches.
		if ( _stTCardMenuFusion != null ) {

			if ( _stTCardMenuFusion._stPlayerLeft.ui64PlayerID == ui64PlayerID )
				return _stTCardMenuFusion._stPlayerLeft;
			else if ( _stTCardMenuFusion._stPlayerRight != null && _stTCardMenuFusion._stPlayerRight.ui64PlayerID == ui64PlayerID )
				return _stTCardMenuFusion._stPlayerRight;
		}

		return null;
	}

	/// <summary>
	/// Stores the record before drawing, so FindPlayer works against the same data that is shown.
	/// The left player is read without a null check, while a null right player selects the blanking
	/// branch.
	/// </summary>
	public void SetCardMenuPowerupList(CardMenuFusion.STCardMenuFusion stTCardMenuFusion)
	{
		_stTCardMenuFusion = stTCardMenuFusion;

		// right 카드 처리
		AMisc.SetImage(_sprRightPlayer, AMiscGame._texTrans, false);

		// left 카드 처리
		AMisc.SetImage(_sprLeftPlayer, AMiscGame._texTrans, false);

		// Grade chooses the frame. Rare and star-rare use fixed frames and switch off both enchant
		// sprites. All-star uses its own frame and enchant background. Every other grade gets a
		// frame from its max cost level.
		switch ( _stTCardMenuFusion._stPlayerLeft.ePlayerCardGrade ) {
		case Defines.E_CARDGRADE.E_CARDGRADE_RARE:		// 레어
			_btnLeft.SetImage("card_front_bg_rare", "card_front_bg_rare", string.Empty);
			// These branches set the enchant sprites' enabled flag to false. The all-star and
			// default branches only swap textures and never set enabled.
			_sprLeftEnchant.enabled = _sprLeftEnchantLevel.enabled = false;
			break;
		case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:	// 스타 레어 선수
			_btnLeft.SetImage("card_front_bstar_rare", "card_front_bstar_rare", string.Empty);
			_sprLeftEnchant.enabled = _sprLeftEnchantLevel.enabled = false;
			break;
		case Defines.E_CARDGRADE.E_CARDGRADE_ALLSTARPLAYER:	// 올스타 선수
			_btnLeft.SetImage("card_front_AllStar", "card_front_AllStar", string.Empty);
			// An enchant level of 3 gives "atlas_enchant_3". A level of 0 or below shows the
			// transparent texture in both enchant sprites.
			if ( 0 < _stTCardMenuFusion._stPlayerLeft.iEnchantLevel ) {
				AMisc.SetImage(_sprLeftEnchant, "atlas_enchant_AllStar_bg", false);
				AMisc.SetImage(_sprLeftEnchantLevel, string.Format("atlas_enchant_{0}", _stTCardMenuFusion._stPlayerLeft.iEnchantLevel), false);
			} else {
				AMisc.SetImage(_sprLeftEnchant, AMiscGame._texTrans, false);
				AMisc.SetImage(_sprLeftEnchantLevel, AMiscGame._texTrans, false);
			}
			break;
		default:
			// 코스트 레벨에 맞게 배경 변경 처리
			if ( 6 <= _stTCardMenuFusion._stPlayerLeft.iMaxCostLevel ) {

				// An iMaxCostLevel of 7 gives "card_front_bg7". Any value below 6 falls back to
				// "card_front_bg5".
				string strFilename = string.Format("card_front_bg{0}", _stTCardMenuFusion._stPlayerLeft.iMaxCostLevel);
				_btnLeft.SetImage(strFilename, strFilename, string.Empty);
			}
			else {

				_btnLeft.SetImage("card_front_bg5", "card_front_bg5", string.Empty);
			}

			if ( 0 < _stTCardMenuFusion._stPlayerLeft.iEnchantLevel ) {
				AMisc.SetImage(_sprLeftEnchant, "atlas_enchant_bg", false);
				AMisc.SetImage(_sprLeftEnchantLevel, string.Format("atlas_enchant_{0}", _stTCardMenuFusion._stPlayerLeft.iEnchantLevel), false);
			} else {
				AMisc.SetImage(_sprLeftEnchant, AMiscGame._texTrans, false);
				AMisc.SetImage(_sprLeftEnchantLevel, AMiscGame._texTrans, false);
			}

			// This runs after the cost-level frame is set, so a plain star player ends up with the
			// star frame while keeping the enchant sprites set above.
			if ( _stTCardMenuFusion._stPlayerLeft.ePlayerCardGrade == Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER ) {
				_btnLeft.SetImage("card_front_bstar", "card_front_bstar", string.Empty);
			}
			break;
		}

		// 배경, 얼굴 사진, 버튼은 이벤트 처리 하기위해 gameobject에 처리한다.
		AMisc.SetPhotoByWeb(_sprLeftPlayer.gameObject, "rs" + _stTCardMenuFusion._stPlayerLeft.iResID);

		// 국가 아이콘 처리
		AMiscGame.SetNation(_sprLeftTopNation, _stTCardMenuFusion._stPlayerLeft);

		// 포지션 th
		AMisc.SetAtlasImage(_sprLeftTopPosition, string.Format("card_position_{0}", _stTCardMenuFusion._stPlayerLeft.GetPosAbName().ToLower()));

		// 선수 이름
		AMisc.SetTextDynamic(_dfontLeftName, _stTCardMenuFusion._stPlayerLeft.GetPlayerName());

		// 레벨
		AMisc.SetAtlasImage(_sprLeftLevel, string.Format("atlas_level_{0}", _stTCardMenuFusion._stPlayerLeft.iCostLevel));

		// 성장 게이지 처리
		AMisc.SetClip(_sprLeftLevelStar, new Vector2(274f, 30f), new Vector2((_stTCardMenuFusion._stPlayerLeft.iCostLevel * 100.0f) / 10f, 100.0f));
		// The clip width is the level times 10 percent, so level 4 shows 40% of the 274 by 30 star
		// strip. The potential strip uses the max cost level the same way.
		AMisc.SetClip(_sprLeftPotenStar, new Vector2(274f, 30f), new Vector2((_stTCardMenuFusion._stPlayerLeft.iMaxCostLevel * 100.0f) / 10f, 100.0f));

		// GetLevelExp is used as a fraction of 1. A value of 0.375 clips the bar to 37.5% and
		// prints "37%", because the int cast truncates.
		float fLeftExp = _stTCardMenuFusion._stPlayerLeft.GetLevelExp();

		AMisc.SetClip(_sprLeftExp, new Vector2(105f, 5f), new Vector2((fLeftExp * 100.0f), 100.0f));
		AMisc.SetTextDynamic(_dfontLeftExp, string.Format("{0}%", (int)(fLeftExp * 100.0f)));

		// 선택 유무.(카드 처리 after 이후에 해주어야 한다.)
		if ( _stTCardMenuFusion._stPlayerLeft.bSelected )
			_sprLeftSelect.color = _ColorP;
		else
			_sprLeftSelect.color = _ColorM;

		// The tint is assigned first and Commit is called after it, so the selection color from
		// the flag above is what gets applied.
		_sprLeftSelect.Commit();

		// 선수 버튼
		_btnLeft.SetCollide(true);

		// 선수 하단 처리
		_sprLeftBottom.color = _ColorB;
		_sprLeftBottom.Commit();

		// The remake badge appears only when the attribute is exactly 1; any other value shows the
		// transparent texture.
		if ( AMiscGame.GetAttribute(_stTCardMenuFusion._stPlayerLeft.iLicenseNumber) == 1)
			AMisc.SetImage(_sprLeftRemake ,string.Format("Remakeplayer_3") ,false);
		else
			AMisc.SetImage(_sprLeftRemake ,AMiscGame._texTrans ,false);

		// A null right player means the slot is empty. The else branch clears every right widget
		// so nothing from an earlier record stays on screen.
		if(_stTCardMenuFusion._stPlayerRight != null)
		{
			// The same grade rules as the left slot, applied to the right widgets.
			switch ( _stTCardMenuFusion._stPlayerRight.ePlayerCardGrade ) {
			case Defines.E_CARDGRADE.E_CARDGRADE_RARE:		// 레어
				_btnRight.SetImage("card_front_bg_rare", "card_front_bg_rare", string.Empty);
				_sprRightEnchant.enabled = _sprRightEnchantLevel.enabled = false;
				break;
			case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:	// 스타 레어 선수
				_btnRight.SetImage("card_front_bstar_rare", "card_front_bstar_rare", string.Empty);
				_sprRightEnchant.enabled = _sprRightEnchantLevel.enabled = false;
				break;
			case Defines.E_CARDGRADE.E_CARDGRADE_ALLSTARPLAYER:	// 올스타 선수
				_btnRight.SetImage("card_front_AllStar", "card_front_AllStar", string.Empty);
				if ( 0 < _stTCardMenuFusion._stPlayerRight.iEnchantLevel ) {
					AMisc.SetImage(_sprRightEnchant, "atlas_enchant_AllStar_bg", false);
					AMisc.SetImage(_sprRightEnchantLevel, string.Format("atlas_enchant_{0}", _stTCardMenuFusion._stPlayerRight.iEnchantLevel), false);
				} else {
					AMisc.SetImage(_sprRightEnchant, AMiscGame._texTrans, false);
					AMisc.SetImage(_sprRightEnchantLevel, AMiscGame._texTrans, false);
				}
				break;
			default:
				// 코스트 레벨에 맞게 배경 변경 처리
				if ( 6 <= _stTCardMenuFusion._stPlayerRight.iMaxCostLevel ) {

					string strFilename = string.Format("card_front_bg{0}", _stTCardMenuFusion._stPlayerRight.iMaxCostLevel);
					_btnRight.SetImage(strFilename, strFilename, string.Empty);
				}
				else {

					_btnRight.SetImage("card_front_bg5", "card_front_bg5", string.Empty);
				}
				if ( 0 < _stTCardMenuFusion._stPlayerRight.iEnchantLevel ) {
					AMisc.SetImage(_sprRightEnchant, "atlas_enchant_bg", false);
					AMisc.SetImage(_sprRightEnchantLevel, string.Format("atlas_enchant_{0}", _stTCardMenuFusion._stPlayerRight.iEnchantLevel), false);
				} else {
					AMisc.SetImage(_sprRightEnchant, AMiscGame._texTrans, false);
					AMisc.SetImage(_sprRightEnchantLevel, AMiscGame._texTrans, false);
				}
				if ( _stTCardMenuFusion._stPlayerRight.ePlayerCardGrade == Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER ) {
					_btnRight.SetImage("card_front_bstar", "card_front_bstar", string.Empty);
				}
				break;
			}
			// 배경, 얼굴 사진, 버튼은 이벤트 처리 하기위해 gameobject에 처리한다.
			AMisc.SetPhotoByWeb(_sprRightPlayer.gameObject, "rs" + _stTCardMenuFusion._stPlayerRight.iResID);

			// 국가 아이콘 처리
			AMiscGame.SetNation(_sprRightTopNation, _stTCardMenuFusion._stPlayerRight);

			// 포지션 th
			AMisc.SetAtlasImage(_sprRightTopPosition, string.Format("card_position_{0}", _stTCardMenuFusion._stPlayerRight.GetPosAbName().ToLower()));

			// 선수 이름
			AMisc.SetTextDynamic(_dfontRightName, _stTCardMenuFusion._stPlayerRight.GetPlayerName());

			// 레벨
			AMisc.SetAtlasImage(_sprRightLevel, string.Format("atlas_level_{0}", _stTCardMenuFusion._stPlayerRight.iCostLevel));

			// 성장 게이지 처리
			AMisc.SetClip(_sprRightLevelStar, new Vector2(274f, 30f), new Vector2((_stTCardMenuFusion._stPlayerRight.iCostLevel * 100.0f) / 10f, 100.0f));
			AMisc.SetClip(_sprRightPotenStar, new Vector2(274f, 30f), new Vector2((_stTCardMenuFusion._stPlayerRight.iMaxCostLevel * 100.0f) / 10f, 100.0f));

			float fRightExp = _stTCardMenuFusion._stPlayerRight.GetLevelExp();

			AMisc.SetClip(_sprRightExp, new Vector2(105f, 5f), new Vector2((fRightExp * 100.0f), 100.0f));
			AMisc.SetTextDynamic(_dfontRightExp, string.Format("{0}%", (int)(fRightExp * 100.0f)));

			// 선택 유무
			if ( _stTCardMenuFusion._stPlayerRight.bSelected )
				_sprRightSelect.color = _ColorP;
			else
				_sprRightSelect.color = _ColorM;

			_sprRightSelect.Commit();

			// 선수 버튼
			_btnRight.SetEnable(true);
			_btnRight.SetCollide(true);

			// 선수 하단 처리
			_sprRightBottom.color = _ColorB;
			_sprRightBottom.Commit();

			// The same remake test as the left slot, using the right player's license number.
			if ( AMiscGame.GetAttribute(_stTCardMenuFusion._stPlayerRight.iLicenseNumber) == 1)
				AMisc.SetImage(_sprRightRemake ,string.Format("Remakeplayer_3") ,false);
			else
				AMisc.SetImage(_sprRightRemake ,AMiscGame._texTrans ,false);
		} else {

			// right 버튼
			_btnRight.SetEnable(false);

			// 초기화
			AMisc.SetImage(_sprRightPlayer, AMiscGame._texTrans, false);
			// Nation, position and level icons get the transparent texture, and the name and exp
			// text are emptied.
			AMisc.SetImage(_sprRightTopNation, AMiscGame._texTrans, false);
			AMisc.SetImage(_sprRightTopPosition, AMiscGame._texTrans, false);
			AMisc.SetTextDynamic(_dfontRightName, string.Empty);
			AMisc.SetImage(_sprRightLevel, AMiscGame._texTrans, false);
			// The bars are clipped to nothing rather than given the transparent texture, so the
			// filled branch's clipping shows them again.
			AMisc.SetClip(_sprRightLevelStar, new Vector2(274f, 30f), new Vector2(0f, 100.0f));
			AMisc.SetClip(_sprRightPotenStar, new Vector2(274f, 30f), new Vector2(0f, 100.0f));
			AMisc.SetClip(_sprRightExp, new Vector2(105f, 5f), new Vector2(0f, 100.0f));
			AMisc.SetTextDynamic(_dfontRightExp, string.Empty);
			// The enchant sprites are only given transparent textures here. If a rare branch
			// switched them off earlier, they stay disabled.
			AMisc.SetImage(_sprRightEnchant, AMiscGame._texTrans, false);
			AMisc.SetImage(_sprRightEnchantLevel, AMiscGame._texTrans, false);

			// 선택 유무(이것을 초기화 해줘야 custom쪽에서 오해하지 않는다.)
			_sprRightSelect.color = _ColorC;
			_sprRightSelect.Commit();

			// 선수 버튼
			_btnRight.SetCollide(false);

			// 선수 하단 처리
			_sprRightBottom.color = _ColorC;
			_sprRightBottom.Commit();

			// The remake badge is cleared last, matching the two texture choices in the filled
			// branch.
			AMisc.SetImage(_sprRightRemake ,AMiscGame._texTrans ,false);
		}	
	}
	#endregion
}
