/*
 * Decodes server replies on the login connection for billing errors, gacha purchases, promotions,
 * menu event display, fusion and trade event tables, player evaluation, world challenge maps,
 * player health and team-name changes. Each handler points the shared reader _cIn at its packet
 * buffer with SetBuffer, reads fields in the exact order the server writes them, stores results in
 * SharedData statics, and hands them to whichever scene singleton (_this) is live. Because every
 * handler shares _cIn as one cursor, a field skipped or read with the wrong width shifts
 * everything after it. Nested sub-packets are parsed through a new CIn, so the outer cursor
 * advances by exactly their length.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public partial class LoginNet : BaseNet
{
	#region SV2AC_CACHE NOTIFY COIN_INFO_v2_2
	/// <summary>
	/// Acknowledges the charge notification by returning true; none of the purchase, currency or
	/// bonus arguments are read or stored here.
	/// </summary>
	public override bool ResponseBillingCharge2_2(int nStoreItemID,
													int nLenAppStoreItemID, byte[] pszAppStoreItemID,
													int nLenOrderNum, byte[] pszOrderNum,
													int nLenAcptNo, byte[] pszAcptNo,
													int nLenAcptEncrypt, byte[] pszAcptEncrypt,
													int nChargeGoldenBall, int nTotalGoldenBall,
													int nBonusFund, int nTotalFund,
													int nBonusDPoint, int nTotalDPoint,
													int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo)
	{
		return true;
	}

	/// <summary>
	/// Handles a failed currency charge. It decodes the app-store product id and, for the codes
	/// grouped under the packet-error case, hands that id to InappBilling. It then reports the
	/// store item id and raw result to one scene. It returns true for every result code, including
	/// values the switch does not list.
	/// </summary>
	public override bool ResponseBillingChargeError_2(int enumResult, int nStoreItemID, int nLenAppStoreItemID, byte[] pszAppStoreItemID)
	{
		// packet reading

		_cIn.SetBuffer(pszAppStoreItemID);
		// The buffer holds an int length followed by that many string bytes; the
		// nLenAppStoreItemID argument is not consulted.
		int iLen = _cIn.ReadInt();
		string strAppStoreitemid = _cIn.ReadString(iLen);

		switch ((Defines.ESB_RESULT)enumResult)
		{
			case Defines.ESB_RESULT.ERR_CHARGE_CURRENCY_ITEM_USERINFO_NOT_FOUND:
				/// Application10	유저 정보를 찾지 못함
				break;
			case Defines.ESB_RESULT.ERR_CHARGE_CURRENCY_ITEM_PURCHASE_POSSIBLE_PERIOD_EXPIRED:
				/// Application12	구매 기간이 만료됨
				break;
			// Only these four codes call ConsumeProduct with the decoded id. The other listed
			// codes and any unlisted value take no billing action.
			case Defines.ESB_RESULT.ERR_CHARGE_CURRENCY_ITEM_RECEIPT:
			case Defines.ESB_RESULT.ERR_CHARGE_CURRENCY_ITEM_NOT_ENOUGH_LAST_COMMISION_INFO:
			case Defines.ESB_RESULT.ERR_CHARGE_CURRENCY_ITEM_TIMEOVER:
			case Defines.ESB_RESULT.ERR_CHARGE_CURRENCY_ITEM_SETTING_FAIL:
				/// 패킷 에러
				InappBilling.Instance.ConsumeProduct(strAppStoreitemid);
				break;
			case Defines.ESB_RESULT.ERR_CHARGE_CURRENCY_ITEM_GET_RECEIPT_FAIL:
				/// Application26	영수정 받기(최종구매조회) 실패
				break;
			case Defines.ESB_RESULT.ERR_CHARGE_CURRENCY_ITEM_GOOGLE_STORE_ERROR:
				break;
		}

		// Exactly one scene is notified, checked in the order shop, home, card. If none of the
		// three singletons is set, the error goes no further than the switch above.
		if (null != SShop._this)
		{
			SShop._this.ResponseBillingChargeError(nStoreItemID, enumResult);
		}
		else if(null != SHome._this)
		{
			SHome._this.ResponseBillingChargeError(nStoreItemID, enumResult);
		}
		else if(null != SCard._this)
		{
			SCard._this.ResponseBillingChargeError(nStoreItemID, enumResult);
		}

		return true;
	}

	/// <summary>
	/// Same decoding and dispatch as ResponseBillingChargeError_2. The two bodies are identical, so
	/// a change to the error handling has to be made in both.
	/// </summary>
	public override bool ResponseBillingChargeError2_2(int enumResult, int nStoreItemID, int nLenAppStoreItemID, byte[] pszAppStoreItemID)
	{
		// packet reading

		_cIn.SetBuffer(pszAppStoreItemID);
		int iLen = _cIn.ReadInt();
		string strAppStoreitemid = _cIn.ReadString(iLen);

		switch ((Defines.ESB_RESULT)enumResult)
		{
			case Defines.ESB_RESULT.ERR_CHARGE_CURRENCY_ITEM_USERINFO_NOT_FOUND:
				/// Application10	유저 정보를 찾지 못함
				break;
			case Defines.ESB_RESULT.ERR_CHARGE_CURRENCY_ITEM_PURCHASE_POSSIBLE_PERIOD_EXPIRED:
				/// Application12	구매 기간이 만료됨
				break;
			case Defines.ESB_RESULT.ERR_CHARGE_CURRENCY_ITEM_RECEIPT:
			case Defines.ESB_RESULT.ERR_CHARGE_CURRENCY_ITEM_NOT_ENOUGH_LAST_COMMISION_INFO:
			case Defines.ESB_RESULT.ERR_CHARGE_CURRENCY_ITEM_TIMEOVER:
			case Defines.ESB_RESULT.ERR_CHARGE_CURRENCY_ITEM_SETTING_FAIL:
				/// 패킷 에러
				InappBilling.Instance.ConsumeProduct(strAppStoreitemid);
				break;
			case Defines.ESB_RESULT.ERR_CHARGE_CURRENCY_ITEM_GET_RECEIPT_FAIL:
				/// Application26	영수정 받기(최종구매조회) 실패
				break;
			case Defines.ESB_RESULT.ERR_CHARGE_CURRENCY_ITEM_GOOGLE_STORE_ERROR:
				break;
		}

		if (null != SShop._this)
		{
			SShop._this.ResponseBillingChargeError(nStoreItemID, enumResult);
		}
		else if(null != SHome._this)
		{
			SHome._this.ResponseBillingChargeError(nStoreItemID, enumResult);
		}
		else if(null != SCard._this)
		{
			SCard._this.ResponseBillingChargeError(nStoreItemID, enumResult);
		}
		return true;
	}
	#endregion

	#region SV2AC_CACHE NOTIFY SHOP_INFO
	/// <summary>
	/// Decodes a gacha purchase result. Per-item records go to SetResponseBuyItem, and the lucky
	/// and roulette variants also queue an STResponseBuyItems entry carrying the drawn index list
	/// and the ResponseBuyItem callback. Afterwards the team's currency totals are refreshed and
	/// the status bar is redrawn. delRunResponseBuyItems runs last, so it sees the filled list and
	/// the new totals.
	/// </summary>
	public override bool ResponseBuyGachaItem(int nStoreItemID, 
												int nLenBuyInfo, byte[] pchBuyInfo,
												int nBonusFund, int nTotalFund,
												int nBonusDPoint, int nTotalDPoint,
												int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo,
												int nTotalGoldenBall)
	{
		#region 스카우트 행운의 드래프트 결과 / 스카우트 성장하는 드래프트 결과 / 스카우트 룰렛 결과 처리

		_cIn.SetBuffer(pchBuyInfo);
		// Cleared before parsing so entries from an earlier purchase are not carried into this
		// one.
		_listResponseBuyItem.Clear();
		
		// The leading int is a total length. Parsing does not use it and reads the response-type
		// byte next.
		int iTotLen = _cIn.ReadInt();
		short iResponseBuyType = _cIn.ReadByte();
		
		switch((Defines.E_ITEM_RESPONSE_TYPE)iResponseBuyType)
		{
		// 스카우트 일반 드래프트 결과
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMNORMAL:
			// Multi-draw layout: a byte count, then that many records, each wrapped as an int
			// length plus bytes. Each record gets its own CIn, so however much SetResponseBuyItem
			// consumes, the outer _cIn moves by exactly the record length. Example: count 2 with
			// lengths 30 and 42 advances _cIn by 1 + (4+30) + (4+42) = 81 bytes.
			int iTempAllCount = _cIn.ReadByte();
			for (int i = 0; i < iTempAllCount; ++i)
			{
				int iTempPacketLen = _cIn.ReadInt();
				byte[] tempBuf = _cIn.ReadBytes(iTempPacketLen);
				CIn tempCin = new CIn();
				tempCin.SetBuffer(tempBuf);
				int iTempItemStoreTableId = tempCin.ReadInt();
				short iTempItemResponseType = tempCin.ReadByte();
				SetResponseBuyItem(iTempItemStoreTableId, iTempItemResponseType, ref tempCin);
			}
			break;
			
		// 스카우트 행운의 드래프트
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMLUCKY:
			// Lucky draw layout: a byte count, that many int item indices, then one length-wrapped
			// record. That record's leading int and byte are the store table id and response type.
			List<int>	listItemIndex = new List<int>();
			int iTempLuckyListCount = _cIn.ReadByte();
			for ( int i = 0 ; i < iTempLuckyListCount ; ++i )
			{
				listItemIndex.Add(_cIn.ReadInt());
			}
			
			int iTempLuckyLen = _cIn.ReadInt();
			byte[] btempLuckyBuf = _cIn.ReadBytes(iTempLuckyLen);
			CIn cTempLuckyCin = new CIn();
			cTempLuckyCin.SetBuffer(btempLuckyBuf);
			int iTempLuckyItemStoreTableId = cTempLuckyCin.ReadInt();
			short iTempLuckyItemResponseType = cTempLuckyCin.ReadByte();

			// The queued entry keeps the purchase's nStoreItemID together with the inner table id.
			// It is added before SetResponseBuyItem reads the rest of the inner record.
			_listResponseBuyItem.Add(new STResponseBuyItems( ResponseBuyItem, 
				Defines.E_ITEM_RESPONSE_TYPE.BUYITEMLUCKY, 
				nStoreItemID,
				listItemIndex, 
				iTempLuckyItemStoreTableId));
			
			SetResponseBuyItem(iTempLuckyItemStoreTableId, iTempLuckyItemResponseType, ref cTempLuckyCin);
			break;
			
		// 스카우트 성장하는 드래프트
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMFREEROULETTE:
			// The roulette layout matches the lucky draw except for one extra int, read between
			// the index list and the wrapped record. That int is stored in the queued entry as
			// well.
			List<int>   listRouletteItemIndex = new List<int>();
			int         iTempRouletteListCount = _cIn.ReadByte();
			for ( int i = 0 ; i < iTempRouletteListCount ; ++i )
			{
				listRouletteItemIndex.Add(_cIn.ReadInt());
			}
			
			int         iTempFreerouletteIndex = _cIn.ReadInt();
			int         iTempFreerouletteLen = _cIn.ReadInt();
			byte[]      btempFreerouletteBuf = _cIn.ReadBytes(iTempFreerouletteLen);
			CIn         cTempFreerouletteCin = new CIn();
			cTempFreerouletteCin.SetBuffer(btempFreerouletteBuf);
			int         iTempfreerouletteItemStoreTableId = cTempFreerouletteCin.ReadInt();
			short       iTenpFreerouletteItemResponseType = cTempFreerouletteCin.ReadByte();
			
			_listResponseBuyItem.Add(new STResponseBuyItems( ResponseBuyItem, 
				Defines.E_ITEM_RESPONSE_TYPE.BUYITEMFREEROULETTE, 
				nStoreItemID,
				listRouletteItemIndex, 
				iTempFreerouletteIndex,
				iTempfreerouletteItemStoreTableId));
			
			SetResponseBuyItem(iTempfreerouletteItemStoreTableId, iTenpFreerouletteItemResponseType, ref cTempFreerouletteCin);
			break;
			
		// 스카우트 행운의 타켓 드래프트
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMLUCKYSELECT:
			// Nothing is read for this type, so the currency byte below is read straight after the
			// response-type byte.
			break;

		default:
			// Any other type is read in place from _cIn using the outer nStoreItemID. The currency
			// trailer is then read from wherever SetResponseBuyItem leaves the cursor.
			SetResponseBuyItem(nStoreItemID, iResponseBuyType, ref _cIn);
			break;
		}

		// Totals from the arguments are applied first, and the trailer below can then overwrite
		// one of them. Example: the arguments give fund 1200 and the trailer is GAMEMONEY with
		// 900, so iFPoint ends at 900.
		SharedData.stTeamInfo.iFPoint = nTotalFund;
		SharedData.stTeamInfo.iDPoint = nTotalDPoint;
		
		// 항상 굴러 들어오는 재화 갱신
		byte iCost = _cIn.ReadByte();

		// The balance applies to the currency named by the preceding byte. For CASH or any
		// unlisted value, the team info is left unchanged, although the int is still consumed.
		int iTempLeft = _cIn.ReadInt();
		switch ((Defines.E_CURRENCY)iCost)
		{
		case Defines.E_CURRENCY.GAMEMONEY:
			SharedData.stTeamInfo.iFPoint = iTempLeft;
			break;

		case Defines.E_CURRENCY.DPOINT:
			SharedData.stTeamInfo.iDPoint = iTempLeft;
			break;

		case Defines.E_CURRENCY.GOLDENBALL:
			SharedData.stTeamInfo.iGPoint = iTempLeft;
			break;
		case Defines.E_CURRENCY.SOCIALPOINT:
			SharedData.stTeamInfo.iSocialPoint = iTempLeft;
			break;
		case Defines.E_CURRENCY.CASH:
			break;
		}
		
		// 데이타 갱신
		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
		// 응답 처리 호출
		delRunResponseBuyItems();
		
		#endregion
		
		return true;
	}
	/// <summary>
	/// Identical parsing and side effects to ResponseBuyGachaItem. The packet layout is shared, so
	/// a format change must be made in both bodies.
	/// </summary>
	public override bool ResponseBuyGachaItem2(int nStoreItemID, 
											   int nLenBuyInfo, byte[] pchBuyInfo,
											   int nBonusFund, int nTotalFund,
											   int nBonusDPoint, int nTotalDPoint,
											   int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo,
											   int nTotalGoldenBall)
	{
		#region 스카우트 행운의 드래프트 결과 / 스카우트 성장하는 드래프트 결과 / 스카우트 룰렛 결과 처리
		
		_cIn.SetBuffer(pchBuyInfo);
		_listResponseBuyItem.Clear();
		
		int iTotLen = _cIn.ReadInt();
		short iResponseBuyType = _cIn.ReadByte();
		
		switch((Defines.E_ITEM_RESPONSE_TYPE)iResponseBuyType)
		{
			// 스카우트 일반 드래프트 결과
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMNORMAL:
			int iTempAllCount = _cIn.ReadByte();
			for (int i = 0; i < iTempAllCount; ++i)
			{
				int iTempPacketLen = _cIn.ReadInt();
				byte[] tempBuf = _cIn.ReadBytes(iTempPacketLen);
				CIn tempCin = new CIn();
				tempCin.SetBuffer(tempBuf);
				int iTempItemStoreTableId = tempCin.ReadInt();
				short iTempItemResponseType = tempCin.ReadByte();
				SetResponseBuyItem(iTempItemStoreTableId, iTempItemResponseType, ref tempCin);
			}
			break;
			
			// 스카우트 행운의 드래프트
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMLUCKY:
			List<int>	listItemIndex = new List<int>();
			int iTempLuckyListCount = _cIn.ReadByte();
			for ( int i = 0 ; i < iTempLuckyListCount ; ++i )
			{
				listItemIndex.Add(_cIn.ReadInt());
			}
			
			int iTempLuckyLen = _cIn.ReadInt();
			byte[] btempLuckyBuf = _cIn.ReadBytes(iTempLuckyLen);
			CIn cTempLuckyCin = new CIn();
			cTempLuckyCin.SetBuffer(btempLuckyBuf);
			int iTempLuckyItemStoreTableId = cTempLuckyCin.ReadInt();
			short iTempLuckyItemResponseType = cTempLuckyCin.ReadByte();
			
			_listResponseBuyItem.Add(new STResponseBuyItems( ResponseBuyItem, 
															Defines.E_ITEM_RESPONSE_TYPE.BUYITEMLUCKY, 
															nStoreItemID,
															listItemIndex, 
															iTempLuckyItemStoreTableId));
			
			SetResponseBuyItem(iTempLuckyItemStoreTableId, iTempLuckyItemResponseType, ref cTempLuckyCin);
			break;
			
			// 스카우트 성장하는 드래프트
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMFREEROULETTE:
			List<int>   listRouletteItemIndex = new List<int>();
			int         iTempRouletteListCount = _cIn.ReadByte();
			for ( int i = 0 ; i < iTempRouletteListCount ; ++i )
			{
				listRouletteItemIndex.Add(_cIn.ReadInt());
			}
			
			int         iTempFreerouletteIndex = _cIn.ReadInt();
			int         iTempFreerouletteLen = _cIn.ReadInt();
			byte[]      btempFreerouletteBuf = _cIn.ReadBytes(iTempFreerouletteLen);
			CIn         cTempFreerouletteCin = new CIn();
			cTempFreerouletteCin.SetBuffer(btempFreerouletteBuf);
			int         iTempfreerouletteItemStoreTableId = cTempFreerouletteCin.ReadInt();
			short       iTenpFreerouletteItemResponseType = cTempFreerouletteCin.ReadByte();
			
			_listResponseBuyItem.Add(new STResponseBuyItems( ResponseBuyItem, 
															Defines.E_ITEM_RESPONSE_TYPE.BUYITEMFREEROULETTE, 
															nStoreItemID,
															listRouletteItemIndex, 
															iTempFreerouletteIndex,
															iTempfreerouletteItemStoreTableId));
			
			SetResponseBuyItem(iTempfreerouletteItemStoreTableId, iTenpFreerouletteItemResponseType, ref cTempFreerouletteCin);
			break;
			
			// 스카우트 행운의 타켓 드래프트
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMLUCKYSELECT:
			break;
			
		default:
			SetResponseBuyItem(nStoreItemID, iResponseBuyType, ref _cIn);
			break;
		}
		
		// As in the first variant, the argument totals are written before the trailer, so the
		// trailer's balance wins for its currency.
		SharedData.stTeamInfo.iFPoint = nTotalFund;
		SharedData.stTeamInfo.iDPoint = nTotalDPoint;
		
		// 항상 굴러 들어오는 재화 갱신
		byte iCost = _cIn.ReadByte();
		
		int iTempLeft = _cIn.ReadInt();
		switch ((Defines.E_CURRENCY)iCost)
		{
		case Defines.E_CURRENCY.GAMEMONEY:
			SharedData.stTeamInfo.iFPoint = iTempLeft;
			break;
			
		case Defines.E_CURRENCY.DPOINT:
			SharedData.stTeamInfo.iDPoint = iTempLeft;
			break;
			
		case Defines.E_CURRENCY.GOLDENBALL:
			SharedData.stTeamInfo.iGPoint = iTempLeft;
			break;
		case Defines.E_CURRENCY.SOCIALPOINT:
			SharedData.stTeamInfo.iSocialPoint = iTempLeft;
			break;
		case Defines.E_CURRENCY.CASH:
			break;
		}
		
		// 데이타 갱신
		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
		// 응답 처리 호출
		delRunResponseBuyItems();
		
		#endregion
		
		return true;
	}
	#endregion
	
	#region SV2MS_CACHE CONTENTS_INFO
	/// <summary>
	/// Appends promotion banners suited to the current language to EventLineImage._listLineEvent. A
	/// zero-length buffer returns false before anything is read. The list is appended to, not
	/// cleared, so each notification adds to what is already there.
	/// </summary>
	public override bool NotifyPromotionInfo(int nLenBuff,
											  byte[] pszBuff)
	{
		if (nLenBuff == 0)
		{
			return false;
		}
		_cIn.SetBuffer(pszBuff);
		// Each banner is a language int, a promotion id byte and three length-prefixed strings:
		// title, image URL and link. All are read before the language filter, so a skipped banner
		// still leaves the cursor on the next one.
		int iBanCnt = _cIn.ReadShort();
		for (int i = 0; i < iBanCnt; ++i)
		{
			Defines.STLineEvent stLineEvent= new Defines.STLineEvent();
			stLineEvent.iLanguageID        = _cIn.ReadInt();
			stLineEvent.iPromotionID       = _cIn.ReadByte();
			int iLen = _cIn.ReadInt();
			stLineEvent.strPromotionTitle  = _cIn.ReadString(iLen);
			iLen = _cIn.ReadInt();
			stLineEvent.strPromotionImgUrl = _cIn.ReadString(iLen);
			iLen = _cIn.ReadInt();
			stLineEvent.strPromotionUrl    = _cIn.ReadString(iLen);

			bool bAdd = false;
			// Seven languages are checked against SharedData.GetCurrLanguage(). Any other
			// SystemLanguage value lands in default and is added for every user. Example: Korean
			// with current language ENG is dropped, while French is kept.
			switch ((SystemLanguage)stLineEvent.iLanguageID )
			{
			default:
				bAdd = true;
				break;
				
			case SystemLanguage.English:
				if ( Defines.LanguageType.ENG == SharedData.GetCurrLanguage())
					bAdd = true;
				break;
				
			case SystemLanguage.Spanish:
				if (Defines.LanguageType.ESP == SharedData.GetCurrLanguage())
					bAdd = true;
				break;
				
			case SystemLanguage.Indonesian:
				if (Defines.LanguageType.INNI == SharedData.GetCurrLanguage())
					bAdd = true;
				break;
				
			case SystemLanguage.Japanese:
				if (Defines.LanguageType.JAP == SharedData.GetCurrLanguage())
					bAdd = true;
				break;
				
			case SystemLanguage.Korean:
				if (Defines.LanguageType.KOR == SharedData.GetCurrLanguage())
					bAdd = true;
				break;
				
			case SystemLanguage.Chinese:
				if (Defines.LanguageType.CHN == SharedData.GetCurrLanguage())
					bAdd = true;
				break;
				
			case SystemLanguage.Thai:
				if (Defines.LanguageType.THAI == SharedData.GetCurrLanguage())
					bAdd = true;
				break;
			}
			
			if (bAdd)
				EventLineImage._listLineEvent.Add(stLineEvent);
		}

		return true;
	}
	#endregion

	#region SV2AC_CACHE NOTIFY PLAYER_EVALUATION_INFO
	/// <summary>
	/// Decodes the preset ids from an evaluation reply and applies the server's golden-ball, fund
	/// and D-point totals. It then redraws the status bar and card assets. If the evaluation menu
	/// is open, it receives the player id and presets.
	/// </summary>
	public override bool ResponsePlayerEvaluation(long i64PlayerID, int nTotalGoldenBall, int nTotalFund, int nTotalDPoint, int nLenBuff, byte[] pszBuff)
	{
		_cIn.SetBuffer(pszBuff);
		// The layout is an int count followed by one byte per preset, and the array is sized from
		// that count.
		int nLen = _cIn.ReadInt();
		int[] nPresetID = new int[nLen];
		for (int i = 0; i < nLen; i++)
		{
			nPresetID[i] = _cIn.ReadByte();
		}
		
		//소모된 골드 업데이트
		SharedData.stTeamInfo.iGPoint = nTotalGoldenBall;
		SharedData.stTeamInfo.iFPoint = nTotalFund;
		SharedData.stTeamInfo.iDPoint = nTotalDPoint;
		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
		if (null != SCard._this)
		{
			SCard._this.SetAsset();
		}

		if (null != CardMenuEvaluation._this)
		{
			CardMenuEvaluation._this.ResponsePlayerEvaluation(i64PlayerID, nPresetID);
		}

		return true;
	}

	/// <summary>
	/// In this check variant the buffer carries an int and a single preset byte, and both go to
	/// CardMenuEvaluation unchanged. Its parameter order differs from ResponsePlayerEvaluation,
	/// with the buffer before the three totals.
	/// </summary>
	public override bool ResponsePlayerEvaluationCheck(long i64PlayerID, int nLenBuff, byte[] pszBuff, int nTotalGoldenBall, int nTotalFund, int nTotalDPoint)
	{
		_cIn.SetBuffer(pszBuff);
		int nLen = _cIn.ReadInt();
		int nPresetID = _cIn.ReadByte();
		
		//소모된 골드 업데이트
		SharedData.stTeamInfo.iGPoint = nTotalGoldenBall;
		SharedData.stTeamInfo.iFPoint = nTotalFund;
		SharedData.stTeamInfo.iDPoint = nTotalDPoint;
		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
		if (null != SCard._this)
		{
			SCard._this.SetAsset();
		}
		
		if (null != CardMenuEvaluation._this)
		{
			CardMenuEvaluation._this.ResponsePlayerEvaluationCheck(i64PlayerID, nLen, nPresetID);
		}
		
		return true;
	}
	#endregion

	/// SV2AC_CACHE NOTIFY CUP_SEASON_INFO
	public override bool ResponseCupSeasonTopRecord(uint lLen, byte[] pcBuffers)
	{
		// The cup-season buffer is not read; the handler only acknowledges the packet.
		return true;
	}

	// 메인 이벤트 보여줄것들의 정보
	#region SV2MS_CACHE CONTENTS_INFO
	public override bool NotifyMenuDisplayInfo(int nLenBuff,
												byte[] pszBuff)
	{
		// Rebuilds SharedData._dicEventDisplay from scratch. A zero-length buffer returns false
		// and leaves the previous dictionary untouched.
		if (nLenBuff == 0)
		{
			return false;
		}
		_cIn.SetBuffer(pszBuff);
		if (null == SharedData._dicEventDisplay)
		{
			SharedData._dicEventDisplay = new Dictionary<int, Defines.STEventDisplay>();
		}
		SharedData._dicEventDisplay.Clear();

		// Each entry is a scene id int, a display-type byte, a start int and a finish int, keyed
		// by scene id. Dictionary.Add throws ArgumentException if the server sends the same scene
		// id twice.
		short iTotalCount = _cIn.ReadShort();
		for (int i = 0; i < iTotalCount; ++i)
		{
			Defines.STEventDisplay event_display = new Defines.STEventDisplay();
			event_display.iSceneId = _cIn.ReadInt();
			event_display.byDisplayType = _cIn.ReadByte();
			event_display.iStartDate = _cIn.ReadInt();
			event_display.iFinishDate = _cIn.ReadInt();
			SharedData._dicEventDisplay.Add(event_display.iSceneId, event_display);
		}

		// 설정
		if (null != SMainMenu._this)
		{
			// The main menu applies the new table only if it is loaded; otherwise the data stays
			// in SharedData._dicEventDisplay.
			SMainMenu._this.SettingEventDisplay();
		}

		return true;
	}
	#endregion

	#region SV2AC_CACHE NOTIFY EVENT_INFO
	/// <summary>
	/// Reads the event tables in one fixed sequence: fusion scale-up items, mounting sale windows,
	/// potential fusion rates, card fusion rates, six plus-rates with their time window, trade
	/// player lists, trade price and probability overrides, and transcendence costs. A zero-length
	/// buffer returns false with nothing changed. Otherwise every section must be read in order,
	/// because each begins where the previous one ended.
	/// </summary>
	public override bool ResponseEventInfo(uint lLen, byte[] pcBuffers)
	{
		if (lLen == 0)
		{
			return false;
		}
		_cIn.SetBuffer(pcBuffers);
		int iFusionRateScaleUpCount = _cIn.ReadInt();
		
		for (int i = 0; i < iFusionRateScaleUpCount; i++)
		{
			// Every record field is read before the item lookups. An id missing from
			// SharedData.listItems therefore only skips the update and keeps the cursor aligned.
			int iItemIndex = _cIn.ReadInt();
			int iItemOriginIndex = _cIn.ReadInt();
			int iFusionItemType = _cIn.ReadByte();
			long iTimeStart = _cIn.ReadUint();
			long iTimeEnd = _cIn.ReadUint();

			Defines.STItems targetItem = SharedData.listItems.Find(delegate(Defines.STItems element) {
				return element._iItemID == iItemIndex;
			});
			
			// Only the origin item is changed, and only when both the event item and the origin
			// exist in listItems. The origin is switched to sell type 1, given the event's sale
			// type, and pointed at the event item through _iPriorityItemID. It also gets one time
			// window, used for both sale and sell times.
			if(null != targetItem)
			{
				// The T3Time's Year through Second are copied into a DateTime, giving whole-second
				// precision and Unspecified kind.
				T3Time start = new T3Time((long)iTimeStart);
				T3Time end = new T3Time((long)iTimeEnd);

				Defines.STItems originItem = SharedData.listItems.Find(delegate(Defines.STItems element) {
					return element._iItemID == iItemOriginIndex;
				});

				if (null != originItem)
				{
					originItem._iSellType = 1;
					originItem._iSaleTypeSheet = iFusionItemType;
					originItem._timeSaleStart = new System.DateTime(start.Year, start.Month, start.Day, start.Hour, start.Minute, start.Second);
					originItem._timeSaleFinish = new System.DateTime(end.Year, end.Month, end.Day, end.Hour, end.Minute, end.Second);
					originItem._iPriorityItemID = iItemIndex;

					originItem._timeSellStart = new System.DateTime(start.Year, start.Month, start.Day, start.Hour, start.Minute, start.Second);
					originItem._timeSellFinish = new System.DateTime(end.Year, end.Month, end.Day, end.Hour, end.Minute, end.Second);
				}
			}
		}
		
		int iFusionScaleRateMounting = _cIn.ReadInt();
		
		for(int i = 0; i < iFusionScaleRateMounting; i++)
		{
			// Mounting records carry no origin id and update the listed item directly. Only its
			// sale type and sale window change, not its sell window.
			int iItemIndex = _cIn.ReadInt();
			int iFusionItemType = _cIn.ReadByte();
			long iTimeStart = _cIn.ReadUint();
			long iTimeEnd = _cIn.ReadUint();

			Defines.STItems targetItem = SharedData.listItems.Find(delegate(Defines.STItems element) {
				return element._iItemID == iItemIndex;
			});
			
			if(null != targetItem)
			{
				T3Time start = new T3Time((long)iTimeStart);
				T3Time end = new T3Time((long)iTimeEnd);
				targetItem._iSaleTypeSheet = iFusionItemType;
				targetItem._timeSaleStart = new System.DateTime(start.Year, start.Month, start.Day, start.Hour, start.Minute, start.Second);
				targetItem._timeSaleFinish = new System.DateTime(end.Year, end.Month, end.Day, end.Hour, end.Minute, end.Second);				
			}
		}
		
		// Each rate table is reused and cleared when already allocated, so a new event packet
		// replaces the previous rates rather than merging with them.
		if (null == SharedData.dicFusionRatePoten)
			SharedData.dicFusionRatePoten = new Dictionary<int, int>();
		else
			SharedData.dicFusionRatePoten.Clear();
		
		int iFusionRatePotenCount = _cIn.ReadInt();
		
		for (int i = 0; i < iFusionRatePotenCount; i++)
		{
			// Each record holds three ints. The third is read only to move past it, and just
			// grade-to-result is stored. A grade repeated within one packet makes Dictionary.Add
			// throw.
			int iPotenGrade = _cIn.ReadInt();
			int iResult = _cIn.ReadInt();
			int iRestTime = _cIn.ReadInt();

			SharedData.dicFusionRatePoten.Add(iPotenGrade, iResult);
		}

		// 포텐강화 확률 정보
		if (null == SharedData.listFusionRateCard)
			SharedData.listFusionRateCard = new List<Defines.STFusionRateCard>();
		else
			SharedData.listFusionRateCard.Clear();

		int iFusionRateCard = _cIn.ReadInt();
		for (int i = 0; i < iFusionRateCard; i++)
		{
			// The read order is target enchant, potential rate, current enchant, enchant rate. The
			// STFusionRateCard constructor takes the potential rate first, so its arguments do not
			// follow the read order.
			int iTargetEnchant = _cIn.ReadInt();
			int iPotenRate = _cIn.ReadInt();
			int iCurrentEnchant = _cIn.ReadInt();
			int iEnchantRate = _cIn.ReadInt();
			
			SharedData.listFusionRateCard.Add(new Defines.STFusionRateCard(iPotenRate, iTargetEnchant, iCurrentEnchant, iEnchantRate));
		}

		// 포텐강화 플러스 확률 정보
		if (null == SharedData.dicFusionRatePotenPlus)
			SharedData.dicFusionRatePotenPlus = new Dictionary<int, int>();
		else
			SharedData.dicFusionRatePotenPlus.Clear();

		// Exactly six ints with no count prefix, keyed 1 through 6. A server sending a different
		// number would misalign every later section.
		for (int i = 1; i < 7; ++i)
		{
			SharedData.dicFusionRatePotenPlus.Add(i, _cIn.ReadInt());
		}

		SharedData.lTimeFusionRatePotenPlusStart = _cIn.ReadUint();
		SharedData.lTimeFusionRatePotenPlusEnd = _cIn.ReadUint();

		Defines.STTradeData.PlayerList PlayerList;
		PlayerList = new Defines.STTradeData.PlayerList();
		SharedData.stTradeData._playerlist = new List<Defines.STTradeData.PlayerList>();

		// Each trade list is a potential int, a select-mode int and exactly ten players read by
		// AMiscGame.TradePlayerListCreate from the shared cursor. A fresh player list is assigned
		// on every pass.
		int iLen = _cIn.ReadShort();
		for (int i = 0; i < iLen; ++i)
		{
			PlayerList.stPlayerlist = new List<Defines.STPlayer>();
			PlayerList.iPoTential = _cIn.ReadInt();
			PlayerList.iSelectMode = _cIn.ReadInt();

			for (int j = 0; j < 10; ++j)
				PlayerList.stPlayerlist.Add(AMiscGame.TradePlayerListCreate(ref _cIn));

			SharedData.stTradeData._playerlist.Add(PlayerList);
		}

		Defines.STTradeData.TradePrice TradePrice;
		TradePrice = new Defines.STTradeData.TradePrice();
		SharedData.stTradeData._tradeprice = new List<Defines.STTradeData.TradePrice>();
		// The base price table comes from the Lua rows Tradeprice, with columns 0 to 2 as
		// potential, fund and D-point. The row count is re-read from Lua on each pass.
		for (int i = 1; i <= T3Lua.GetInt("Tradeprice_count"); ++i)
		{
			TradePrice.iPricePoTential = T3Lua.GetInt("Tradeprice", i, 0);
			TradePrice.iPriceFund = T3Lua.GetInt("Tradeprice", i, 1);
			TradePrice.iPriceDPoint = T3Lua.GetInt("Tradeprice", i, 2);
			SharedData.stTradeData._tradeprice.Add(TradePrice);
		}

		// Packet overrides replace every Lua row with the same potential, and an override whose
		// potential has no row is dropped. Example: Lua row (3, 100, 10) and override (3, 80, 5)
		// leave (3, 80, 5) in the list.
		int iLen2 = _cIn.ReadShort();
		if (iLen2 != 0)
		{
			for (int i = 0; i < iLen2; ++i)
			{
				TradePrice.iPricePoTential = _cIn.ReadInt();
				TradePrice.iPriceFund = _cIn.ReadInt();
				TradePrice.iPriceDPoint = _cIn.ReadInt();

				for (int j = 0; j < SharedData.stTradeData._tradeprice.Count(); ++j)
				{
					if (SharedData.stTradeData._tradeprice[j].iPricePoTential == TradePrice.iPricePoTential)
					{
						SharedData.stTradeData._tradeprice[j] = TradePrice;
					}
				}
			}
		}

		Defines.STTradeData.TradeProbability TradeProbability;
		TradeProbability = new Defines.STTradeData.TradeProbability();
		SharedData.stTradeData._tradeprobability = new List<Defines.STTradeData.TradeProbability>();
		// Base material probabilities come from the Lua rows TradeMaterialProbability, columns 0
		// to 3.
		for (int i = 1; i <= T3Lua.GetInt("TradeMaterialProbability_count"); ++i)
		{
			TradeProbability.iTRADEMPINDEX = T3Lua.GetInt("TradeMaterialProbability", i, 0);
			TradeProbability.iMaterialtype = T3Lua.GetInt("TradeMaterialProbability", i, 1);
			TradeProbability.iAttribute = T3Lua.GetInt("TradeMaterialProbability", i, 2);
			TradeProbability.iProbability = T3Lua.GetInt("TradeMaterialProbability", i, 3);
			SharedData.stTradeData._tradeprobability.Add(TradeProbability);
		}

		// Overrides match on material type and attribute together and replace the whole row with
		// the packet's values, including its TRADEMPINDEX. Unmatched overrides are ignored.
		int iLen3 = _cIn.ReadShort();
		if (iLen3 != 0)
		{
			for (int i = 0; i < iLen3; ++i)
			{
				TradeProbability.iTRADEMPINDEX = _cIn.ReadInt();
				TradeProbability.iMaterialtype = _cIn.ReadInt();
				TradeProbability.iAttribute = _cIn.ReadInt();
				TradeProbability.iProbability = _cIn.ReadInt();

				for (int j = 0; j < SharedData.stTradeData._tradeprobability.Count(); ++j)
				{
					if (SharedData.stTradeData._tradeprobability[j].iMaterialtype == TradeProbability.iMaterialtype)
					{
						if (SharedData.stTradeData._tradeprobability[j].iAttribute == TradeProbability.iAttribute)
						{
							SharedData.stTradeData._tradeprobability[j] = TradeProbability;
						}
					}
				}
			}
		}

		// Object initializers run in written order, so the three ints are taken as fund, D-point,
		// then item count. Reordering the members would change which value each one gets.
		SharedData.stTranscendenceData = new Defines.STTranscendence()
		{
			iPriceFund = _cIn.ReadInt(),
			iPriceDPoint = _cIn.ReadInt(),
			iItemCount = _cIn.ReadInt()
		};
		
		return true;
	}
	#endregion

	#region SV2AC_CACHE NOTIFY TRADE_INFO
	/// <summary>
	/// Decodes a trade result: first the player received, then trade type and potential, which are
	/// read but not passed on. The new fund and D-point balances are written straight into team
	/// info. If the trade scene is open, it gets the player with two zero arguments. A zero-length
	/// buffer returns false.
	/// </summary>
	public override bool ResponseTrade(int lSize, byte[] pcBuffers)
	{
		if (lSize == 0)
		{
			return false;
		}

		_cIn.SetBuffer(pcBuffers);
		Defines.STPlayer tempPlayer = new Defines.STPlayer();
		tempPlayer = AMiscGame.CreatePlayer(ref _cIn);
		int iTradeType = _cIn.ReadInt();
		int iPoTential = _cIn.ReadInt();
		SharedData.stTeamInfo.iFPoint = _cIn.ReadInt();
		SharedData.stTeamInfo.iDPoint = _cIn.ReadInt();

		if (InTrade._this != null)
			InTrade._this.ResponseTradeCard(tempPlayer, 0, 0);

		return true;
	}
	#endregion

	#region SV2AC_CACHE NOTIFY WORLD_CHALLENGE_INFO
	/// <summary>
	/// Builds the world challenge level list from the continent buffer and marks each level cleared
	/// from the bitset in pszWcInfo. The list goes to the challenge scene if it is open. Any
	/// nonzero lResult returns false without reading.
	/// </summary>
	public override bool ResponseWcLevelInfo(int lResult,
												int nLenContinentList, byte[] pszContinentList,
												int nLenWcInfo, byte[] pszWcInfo)
	{
		if (lResult != 0)
		{
			return false;
		}

		List<Defines.STWCLevel> listLevel = new List<Defines.STWCLevel>();

		// 대륙 데이터
		_cIn.SetBuffer(pszContinentList);
		// The leading int is a total length that is skipped, and the next int is the level count.
		// iIndex records each level's position, which later selects its clear bit.
		int iTotLen = _cIn.ReadInt();
		int iLen = _cIn.ReadInt();
		for (int i = 0; i < iLen; ++i )
		{
			Defines.STWCLevel stLevel = new Defines.STWCLevel();
			stLevel.iIndex = i;
			stLevel.iLevelID = _cIn.ReadInt();
			stLevel.iRewardItemid = _cIn.ReadInt();
			stLevel.eGameType = (Defines.E_GAMESTYPE)_cIn.ReadInt();
			stLevel.iGameLevel = _cIn.ReadInt();
			stLevel.eHidden = Defines.E_WC_HIDDEN.NONE;

			listLevel.Add(stLevel);
		}

		// Hidden 정보
		iLen = _cIn.ReadInt();
		// Hidden flags come as a second count and one byte per level, applied from the first level
		// onward. Levels past that count keep NONE, and a count above the level count would make
		// the list indexer throw.
		for (int i = 0; i < iLen;  ++i)
		{
			// Setting a field through the list indexer compiles only because STWCLevel is a
			// reference type, so the stored entry is updated in place.
			listLevel[i].eHidden = (Defines.E_WC_HIDDEN)_cIn.ReadByte();
		}
		
		// A BitArray built from a byte array numbers bits from the lowest bit of byte 0 upward.
		// Example: pszWcInfo {0x05} marks indices 0 and 2 as cleared. An index at or past eight
		// times the byte count throws.
		System.Collections.BitArray Along = new System.Collections.BitArray(pszWcInfo);
		for (int i = 0; i < listLevel.Count; ++i)
		{
			listLevel[i].bClear = Along[listLevel[i].iIndex];
		}
		
		if (null != SWChallenge._this)
		{
			SWChallenge._this.ReseponseWCLevel(listLevel);
		}
		
		return true;
	}

	/// <summary>
	/// Same shape as the level reply, but for continents carrying clear and total counts. This
	/// buffer has no hidden-flag section.
	/// </summary>
	public override bool ResponseWcContinentInfo(int lResult,
													int nContinent,
													int nLenNationList, byte[] pszNationList,
													int nLenWcInfo, byte[] pszWcInfo)
	{
		if (lResult != 0)
		{
			return false;
		}

		List<Defines.STWCContinent> listContinent = new List<Defines.STWCContinent>();

		_cIn.SetBuffer(pszNationList);
		int iTotLen = _cIn.ReadInt();
		int iLen = _cIn.ReadInt();
		for (int i = 0; i < iLen; ++i )
		{
			Defines.STWCContinent stContinent = new Defines.STWCContinent();
			stContinent.iIndex = i;
			stContinent.iContinentID = _cIn.ReadInt();
			stContinent.iRewardItemId = _cIn.ReadInt();
			stContinent.iClearCount = _cIn.ReadInt();
			stContinent.iTotalCount = _cIn.ReadInt();

			listContinent.Add(stContinent);
		}

		System.Collections.BitArray Along = new System.Collections.BitArray(pszWcInfo);
		for (int i = 0; i < listContinent.Count; ++i)
		{
			// Continent ids are 1-based against the bitset: id 1 reads bit 0 and id 3 reads bit 2.
			// An id of 0 would index -1 and throw.
			listContinent[i].bClear = Along[listContinent[i].iContinentID - 1];
		}
		
		if (null != SWChallenge._this)
		{
			SWChallenge._this.ResponseWCContinent(listContinent);
		}

		return true;
	}

	/// <summary>
	/// Builds the team list for one nation, each team carrying a length-prefixed name and the
	/// fields below. The clear bit is chosen by iChallengeIndex, and nNation is passed to the scene
	/// along with the list.
	/// </summary>
	public override bool ResponseWcTeamInfo(int lResult,
											int nNation, 
											int nLenAiTeamList, byte[] pszAiTeamList,
											int nLenWcInfo, byte[] pszWcInfo)
	{
		if (lResult != 0)
		{
			return false;
		}

		List<Defines.STWCNationTeam> listNation = new List<Defines.STWCNationTeam>();

		_cIn.SetBuffer(pszAiTeamList);
		int iTotLen = _cIn.ReadInt();
		int iLen = _cIn.ReadInt();
		for (int i = 0; i < iLen; ++i )
		{
			Defines.STWCNationTeam stNationTeam = new Defines.STWCNationTeam();
			stNationTeam.iIndex = i;
			stNationTeam.iTeamId = _cIn.ReadInt();
			stNationTeam.iUserNum = _cIn.ReadInt();
			int iStrLen = _cIn.ReadInt();
			stNationTeam.strTeamName = _cIn.ReadString(iStrLen);
			stNationTeam.sEmblem = _cIn.ReadShort();
			stNationTeam.sUniform = _cIn.ReadShort();
			stNationTeam.iTeamType = _cIn.ReadInt();
			stNationTeam.iChallengeIndex = _cIn.ReadInt();
			stNationTeam.iContienentGroup = _cIn.ReadInt();
			stNationTeam.iLevelGroup = _cIn.ReadInt();
			// This int is read to stay aligned but is not stored on the team.
			int iTempHiddenLevel = _cIn.ReadInt();
			stNationTeam.iRewardItemid = _cIn.ReadInt();
			stNationTeam.sFP = _cIn.ReadShort();
			stNationTeam.sDP = _cIn.ReadShort();

			listNation.Add(stNationTeam);
		}

		System.Collections.BitArray Along = new System.Collections.BitArray(pszWcInfo);
		for (int i = 0; i < listNation.Count; ++i)
		{
			listNation[i].bClear = Along[listNation[i].iChallengeIndex];
		}
		
		if (null != SWChallenge._this)
		{
			SWChallenge._this.ResponseWCNationTeam(nNation, listNation);
		}
		
		return true;
	}

	/// <summary>
	/// Routes a match start to the continent scene first and the challenge scene second. If neither
	/// is open, the league schedule is requested from the cache proxy instead.
	/// </summary>
	public override bool ResponseWcMatch(int nTeamId1,
											int nTeamId2,
											int nChallengeIndex,
											int nChallengeContinent,
											int nChallengeNation,
											int nChallengeLevel,
											int nGamesId, int nScheduleId, int nGamesType,
											int nTime)
	{
		if (null != SWCContinent._this)
		{
			SWCContinent._this.ResponseWcMatch(nTeamId1, nTeamId2, nChallengeIndex, nChallengeContinent, nChallengeNation, nChallengeLevel, nGamesId, nScheduleId, nGamesType, nTime);
		}
		else if (null != SWChallenge._this)
		{
			SWChallenge._this.ResponseWcMatch(nTeamId1, nTeamId2, nChallengeIndex, nChallengeContinent, nChallengeNation, nChallengeLevel, nGamesId, nScheduleId, nGamesType, nTime);
		}
		else
		{
			// 월클을 다른 메뉴에서 사용하지 않기 때문에 vs_while을 호출할 Scene이 없다. 이 경우, 리그를 요청한다!
			BaseScene._loginNet._kProxyCache.RequestLeagueSchedule2(Defines.E_SERVICE.CACHE);
		}
		return true;
	}

	/// SV2AC_CACHE NOTIFY PLAYER_HEALTH_INFO
	public override bool NotifyPlayersAbCondition(uint lLen,
													  byte[] pcBuffers)
	{
		// Updates health on players already in SharedData.stTeamInfo.listPlayer. A zero-length
		// buffer returns false.
		if (lLen == 0)
		{
			return false;
		}

		_cIn.SetBuffer(pcBuffers);
		int iCnt = _cIn.ReadShort();
		for (int i = 0; i < iCnt; ++i )
		{
			// Each record is a uint64 player id and a health byte. Both are read before the
			// lookup, so an id not on the team is skipped without misaligning the next record.
			ulong i64PlayerID = _cIn.ReadUint64();
			int iHealth = _cIn.ReadByte();

			// 팀정보에 저장
			Defines.STPlayer stPlayer = SharedData.stTeamInfo.listPlayer.Find(delegate(Defines.STPlayer element)
			                                                                  {
				return element.ui64PlayerID == i64PlayerID;
			});

			if (null == stPlayer) continue;

			// Find returns the stored object, so this assignment updates the team list in place.
			stPlayer.iHealth = iHealth;
		}

		return true;
	}
	#endregion

	/// <summary>
	/// Both team-name handlers cast GetScene() to SShop, so they must only arrive while the shop
	/// scene is current. Any other scene makes the cast throw InvalidCastException.
	/// </summary>
	public override bool ResponseBuyChangeTeamName(int lResult)
	{
		// The progress indicator is hidden before the scene is handed the result. The reply carries
		// no name: the change bought is the one the shop asked for.
		AMisc.Progress(false);
		((SShop)GetScene()).ResponseChangeTeamName(lResult, ((SShop)GetScene())._strChangeTeamName);
		return true;
	}
	
	// 팀명변경권 사용
	public override bool ResponseUseChangeTeamName(int lResult, uint lLen, byte[] pcBuffers)
	{
		// Progress is hidden on both outcomes. The buffer is read only on success, as an int
		// length followed by the new name. On failure, the shop list's popup buy type is set to 1
		// before the scene gets a null name.
		AMisc.Progress(false);
		if (lResult == 0)
		{
			_cIn.SetBuffer(pcBuffers);
			int iTeamNameLen = _cIn.ReadInt();
			string strTeamName = _cIn.ReadString(iTeamNameLen);
			((SShop)GetScene()).ResponseChangeTeamName(lResult, strTeamName);
		}
		else
		{
			ShopList._this._iShopPopupBuyType = 1;
			((SShop)GetScene()).ResponseChangeTeamName(lResult, null);
		}
		
		return true;
	}
	
}
