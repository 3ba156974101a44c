/*
 * Shows one stat row on a growth card: name, value, and an upgrade button with its cost.
 * CardMenuGrowth.SetStatus picks SetValue or SetValueOff for each row. It uses SetValueOff when
 * the player's iCostLevel has reached iMaxCostLevel, which greys out every row whatever its value.
 */
using UnityEngine;

public class CardMenuGrowthStat : MonoBehaviour
{
    public T3DynamicFont _dfontName;
    public T3DynamicFont _dfontValue;
    public T3BaseButton _btn;
    public exSprite _sprIconDP;
    public T3DynamicFont _dfontDP;

    private string _strName = string.Empty;
    private int _iValue;

    private Color _ColorM = new Color(0.5f, 0.5f, 0.5f, 1f);
    private Color _ColorP = new Color(1f, 1f, 1f, 1f);

    public void SetValue(string strName, int iValue)
    {
        _strName = strName;
        _iValue = iValue;

        AMisc.SetTextDynamic( _dfontName, _strName );
        AMisc.SetTextDynamic( _dfontValue, _iValue.ToString( "n0" ) );

        // Stats below 80 can still be raised. For example, 79 shows an enabled button, while 80 or
        // more shows the greyed button with a cost of "0".
        if ( 80 > _iValue )
        {
            // The cost comes from the Lua table keyed by the current value. It is shown as a
            // negative number, e.g. 1500 becomes "-1,500" with culture-based grouping.
            int  iPotionDp = T3Lua.GetInt( "PlayerGrowth_Stat_idx", _iValue, 1 );
            _btn.SetImage( "card_powerup_bt_n", "card_powerup_bt_p", string.Empty );
            _btn.SetCollide( true );
            AMisc.SetTextDynamic( _dfontDP,  string.Format( "-{0}", iPotionDp.ToString( "n0" ) ), _ColorP );
            _sprIconDP.color = _ColorP;
            _sprIconDP.Commit();
        }
        else
        {
            _btn.SetImage( "card_growth_stat_m", "card_growth_stat_m", string.Empty );
            _btn.SetCollide( false );
            AMisc.SetTextDynamic( _dfontDP, "0", _ColorM );
            _sprIconDP.color = _ColorM;
            _sprIconDP.Commit();
        }
    }
    /// <summary>
    /// Unlike SetValue, this ignores the value and always shows the disabled button and a zero
    /// cost.
    /// </summary>
    public void SetValueOff(string strName, int iValue) // 코스튬
    {
        _strName = strName;
        _iValue = iValue;

        AMisc.SetTextDynamic(_dfontName, _strName);
        AMisc.SetTextDynamic(_dfontValue, _iValue.ToString("n0"));

        _btn.SetImage("card_growth_stat_m", "card_growth_stat_m", string.Empty);
        _btn.SetCollide(false);
        AMisc.SetTextDynamic(_dfontDP, "0", _ColorM);
        _sprIconDP.color = _ColorM;
        _sprIconDP.Commit();
    }
}
