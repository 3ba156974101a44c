using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif
using System.Collections.Generic;

public class CardMenuGrowth : CardMenu
{
    public List<CardMenuGrowthStat> _listCardMenuGrowthStat;
    public List<CardMenuGrowthPosition> _listCardMenuGrowthPosition;
    public T3BaseButton _btnCardMenuGrowthPositionUse;
    public T3DynamicFont _dfontCardMenuGrowthPositionDP;
    public exSprite _sprCardMenuGrowthPositionIcon;
    public exSprite _sprCardMenuGrowthPositionSelect;
    public List<T3DynamicFont> _listUpgradeFont;
    public GameObject _goBottom;
    public T3BaseButton _btnBottom;
    public T3DynamicFont _dfontBottom;
    private CardMenuEvaluation _scrCardMenuEvaluation; //변경하기 위한 스크립트
    private string[] _strStatus;

    private Color _ColorM = new Color(0.5f, 0.5f, 0.5f, 1f);
    private Color _ColorP = new Color(1f, 1f, 1f, 1f);

    private int[] _aiAbType = new int[] {0, 3, 2, 4, 1};

    #region static
    private static int[] aiAbPosIndex = new int[] 
	{
		2, 0, 0, 0, 1, 5,
   		3, 3, 3, 4, 8, 6,
    	6, 6, 7, 11, 9, 9,
    	9, 10, 14, 12, 12, 12,
		13, -1, -1, 15,
 	};
    #endregion

    public override void MoveIn(Defines.STPlayer stPlayer)
    {
        base.MoveIn(stPlayer);

        AMiscGame.SetGameText( _dfontTab1, 397 );
        AMiscGame.SetGameText( _dfontTab2, 398 );
        AMiscGame.SetGameText(_dfontTab3, 5000);

        for (int i = 0; i < _listUpgradeFont.Count; i++)
            AMiscGame.SetGameText(_listUpgradeFont[i], 384);

        AMiscGame.SetGameText(_dfontBottom, 1703);
        _btnBottom.gameObject.transform.localPosition = new Vector3(_btnBottom.gameObject.transform.localPosition.x, 0f, _btnBottom.gameObject.transform.localPosition.z);
    }

    public override void MoveOut()
    {
        base.MoveOut();
        _btnBottom.gameObject.transform.localPosition = new Vector3(_btnBottom.gameObject.transform.localPosition.x, -60f, _btnBottom.gameObject.transform.localPosition.z);
    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        if (null != SCard._this._goEffect)
            return;

        switch (button.iTag)
        {
            case 5881: // 강화 5 탭
                ChangeTab( 1 );
                SetStatus();
                SetPosition(true);
                SetEvaluation(false);

                // 강화
                SCard._this._scrCardPlayerRotation.Rotation( Defines.E_CARD_ROTATION.STAT );
                break;

            case 5882: // 포지션 5 탭
                ChangeTab(2);
                SetStatus();
                SetPosition(true);
                SetEvaluation(false);

                // 포지션
                SCard._this._scrCardPlayerRotation.Rotation( Defines.E_CARD_ROTATION.REAR );
                break;

            case 5883: // 동영상 5 탭
                if (_iSelectType == 3)  // 이전과 같다면
                {
                    SetEvaluation(false);
                }
                else    // 새로운 선택이라면
                {
                    SetEvaluation(true);
                }
                ChangeTab(3);
                SetItemGroupList();

                // 동영상
                SCard._this._scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.REAR);
                break;

            case 5884:  // UPGRADE 버튼
                SMainMenu._this.ChangeScene( "SShop", false, false, null );
                SShop.SetType( 9 );
                break;
            
            case 5850:
            case 5851:
            case 5852:
            case 5853:
            case 5854:
            case 5855:
            case 5856:
            case 5857:
            case 5858:
            case 5859:
            case 5860:
            case 5861:
            case 5862:
            case 5863:
            case 5864:
                if (_stPlayer.eBestPosAbType != Defines.E_PLAYER_POS_AB.GK)
                    SelectPosition(button.iTag - 5850);
                break;

            case 5865:  // GK
                if (_stPlayer.eBestPosAbType == Defines.E_PLAYER_POS_AB.GK)
                    SelectPosition(button.iTag - 5850);
                break;
        }
    }

    private void SelectPosition(int iSelect)
    {
        SCard._this._iCardMenuGrowthPositionSelect = iSelect;

        _sprCardMenuGrowthPositionSelect.transform.position = _listCardMenuGrowthPosition[SCard._this._iCardMenuGrowthPositionSelect].transform.position;

        // 강화 버튼
        int iTotal = 0;
        for (int i = 0; i < _stPlayer.afPosAbValues.Length; i++)
            iTotal += _stPlayer.afPosAbValues[i];

        if (100 > _stPlayer.afPosAbValues[SCard._this._iCardMenuGrowthPositionSelect] && 700 > iTotal)
        {
            int iPotionDp = T3Lua.GetInt("PlayerGrowth_Pos_idx", _stPlayer.afPosAbValues[SCard._this._iCardMenuGrowthPositionSelect], 1);
            _btnCardMenuGrowthPositionUse.SetCollide(true);
            _btnCardMenuGrowthPositionUse.SetImage("card_powerup_bt_n", "card_powerup_bt_p", string.Empty);
            AMisc.SetTextDynamic(_dfontCardMenuGrowthPositionDP, string.Format("-{0}", iPotionDp.ToString("n0")), _ColorP);
            _sprCardMenuGrowthPositionIcon.color = _ColorP;
            _sprCardMenuGrowthPositionIcon.Commit();
        }
        else
        {
            _btnCardMenuGrowthPositionUse.SetCollide( false );
            _btnCardMenuGrowthPositionUse.SetImage("card_lang_growth_stat_ok_m", "card_lang_growth_stat_ok_m", string.Empty);
            AMisc.SetTextDynamic(_dfontCardMenuGrowthPositionDP, "0", _ColorM);
            _sprCardMenuGrowthPositionIcon.color = _ColorM;
            _sprCardMenuGrowthPositionIcon.Commit();
        }
    }

    public override void Response()
    {
        switch (_iSelectType)
        {
            case 1:
                SetStatus();
                break;
            case 2:
                SetPosition(false);
                break;

            case 3: //동영상
                SetEvaluation(false);
                break;

        }
    }

    public override void SetItemGroupList()
    {
        SetStatus();
        SetPosition(true);
    }

    public override void SetTranscendenceItemGroupList()
    {
        SetStatus();
        SetPosition(true);
    }

    public override void Awake()
    {
        base.Awake();
        _strStatus = new string[6];
        for (int i = 0; i < 6; i++)
        {
            _strStatus[i] = StringData.GetStringFromGameText(T3Lua.GetString("CARD_FRONT", i + 1));
        }
        _scrCardMenuEvaluation = _goPenel3.GetComponent<CardMenuEvaluation>();
    }

    private void SetStatus()
    {
        int[] afValues = _stPlayer.GetAbCategory();

        if (_stPlayer.iMaxCostLevel <= _stPlayer.iCostLevel)
        {
            int i = 0;
            for (; i < 4; i++)
            {
                _listCardMenuGrowthStat[i].SetValueOff(_strStatus[i], afValues[_aiAbType[i]]);
            }

            if (_stPlayer.eBestPosAbType != Defines.E_PLAYER_POS_AB.GK)
            {
                _listCardMenuGrowthStat[i].SetValueOff(_strStatus[i], afValues[_aiAbType[i]]);
            }
            else
            {
                _listCardMenuGrowthStat[i].SetValueOff(_strStatus[5], afValues[5]);
            }

        }
        else
        {

            int i = 0;
            for (; i < 4; i++)
            {
                _listCardMenuGrowthStat[i].SetValue(_strStatus[i], afValues[_aiAbType[i]]);
            }

            if (_stPlayer.eBestPosAbType != Defines.E_PLAYER_POS_AB.GK)
            {
                _listCardMenuGrowthStat[i].SetValue(_strStatus[i], afValues[_aiAbType[i]]);
            }
            else
            {
                _listCardMenuGrowthStat[i].SetValue(_strStatus[5], afValues[5]);
            }
        }
    }

    private void SetPosition(bool bInit)
    {
        int iLeaguePosIndex = -1;
        int iFreePosIndex = -1;

        if (11 > _stPlayer.iTeamFormatIdx1)
        {
            int iIndex1 = (int)SharedData.stTeamInfo.stFmtFormation1.loc_normal[_stPlayer.iTeamFormatIdx1].line * 5 + (int)SharedData.stTeamInfo.stFmtFormation1.loc_normal[_stPlayer.iTeamFormatIdx1].seq;
            iLeaguePosIndex = aiAbPosIndex[iIndex1];
        }

        if (11 > _stPlayer.iTeamFormatIdx2)
        {
            int iIndex2 = (int)SharedData.stTeamInfo.stFmtFormation2.loc_normal[_stPlayer.iTeamFormatIdx2].line * 5 + (int)SharedData.stTeamInfo.stFmtFormation2.loc_normal[_stPlayer.iTeamFormatIdx2].seq;
            iFreePosIndex = aiAbPosIndex[iIndex2];
        }

        Color color1 = _stPlayer.GetPosAbColor();
        for (int i = 0; i < _listCardMenuGrowthPosition.Count; i++)
        {
            _listCardMenuGrowthPosition[i].SetValue(i, _stPlayer.afPosAbValues[i], color1, iLeaguePosIndex, iFreePosIndex);
        }

        if (bInit)
        {
            if (_stPlayer.eBestPosAbType == Defines.E_PLAYER_POS_AB.GK)
                SCard._this._iCardMenuGrowthPositionSelect = 15;
            else
                SCard._this._iCardMenuGrowthPositionSelect = 0;

            _sprCardMenuGrowthPositionSelect.color = color1;
            _sprCardMenuGrowthPositionSelect.Commit();

            _sprCardMenuGrowthPositionSelect.transform.position = _listCardMenuGrowthPosition[SCard._this._iCardMenuGrowthPositionSelect].transform.position;
        }

        // 강화 버튼
        int iTotal = 0;
        for (int i = 0; i < _stPlayer.afPosAbValues.Length; i++)
            iTotal += _stPlayer.afPosAbValues[i];

        if ( 100 > _stPlayer.afPosAbValues[ SCard._this._iCardMenuGrowthPositionSelect ] && 700 > iTotal )
        {
            int iPotionDp = T3Lua.GetInt( "PlayerGrowth_Pos_idx", _stPlayer.afPosAbValues[ SCard._this._iCardMenuGrowthPositionSelect ], 1 );
            _btnCardMenuGrowthPositionUse.SetCollide(true);
            _btnCardMenuGrowthPositionUse.SetImage( "card_powerup_bt_n", "card_powerup_bt_p", string.Empty );
            AMisc.SetTextDynamic( _dfontCardMenuGrowthPositionDP,  string.Format( "-{0}", iPotionDp.ToString( "n0" ) ), _ColorP );
            _sprCardMenuGrowthPositionIcon.color = _ColorP;
            _sprCardMenuGrowthPositionIcon.Commit();
        }
        else
        {
            _btnCardMenuGrowthPositionUse.SetCollide( false );
            _btnCardMenuGrowthPositionUse.SetImage("card_lang_growth_stat_ok_m", "card_lang_growth_stat_ok_m", string.Empty);
            AMisc.SetTextDynamic(_dfontCardMenuGrowthPositionDP, "0", _ColorM);
            _sprCardMenuGrowthPositionIcon.color = _ColorM;
            _sprCardMenuGrowthPositionIcon.Commit();
        }
    }

    private void SetEvaluation(bool bInit)
    {
        _scrCardMenuEvaluation.SetEvaluation(bInit, _stPlayer);
    }
}
