/*
 * Shows one position's value on a growth card. The tile's tint fades with the value. Two badges
 * mark whether the tile matches the player's league or free formation slot.
 * CardMenuGrowth.SetPosition calls SetValue once per tile, passing the tile's list index and -1
 * for a formation the player is not placed in, so -1 lights no badge.
 */
using UnityEngine;

public class CardMenuGrowthPosition : MonoBehaviour
{
    public T3DynamicFont _dfontValue;
    public exSprite _sprValue;
    public exSprite _sprLeague;
    public exSprite _sprFree;

    private int _iPosIndex;
    private int _iValue;
    private int _iLeaguePosIndex;
    private int _iFreePosIndex;

    public void SetValue(int iPosIndex, int iValue, Color color, int iLeaguePosIndex, int iFreePosIndex)
    {
        _iPosIndex = iPosIndex;
        _iValue = iValue;
        _iLeaguePosIndex = iLeaguePosIndex;
        _iFreePosIndex = iFreePosIndex;

        AMisc.SetTextDynamic( _dfontValue, _iValue.ToString( "n0" ) );

        // 페이드
        float fMin = 0.1f;
        float fMax = 0.8f;

        // Alpha rises linearly from 0.1 at value 0 to 0.8 at value 80. For example, 40 gives 0.1 +
        // 0.5 * 0.7 = 0.45. Values above 80 keep rising, so 100 gives 0.975.
        float fFade = fMin + ( _iValue / 80f ) * ( fMax - fMin );
        _sprValue.color = new Color( color.r, color.g, color.b, fFade );
        _sprValue.Commit();
        // The four branches come down to two independent toggles: league badge on if the index
        // matches the league slot, free badge on if it matches the free slot.
        if( _iPosIndex == _iLeaguePosIndex && _iPosIndex == _iFreePosIndex )
        {
            _sprLeague.gameObject.SetActive(true);
            _sprFree.gameObject.SetActive(true);
        }
        else if( _iPosIndex == _iLeaguePosIndex && _iPosIndex != _iFreePosIndex )
        {
            _sprLeague.gameObject.SetActive(true);
            _sprFree.gameObject.SetActive(false);
        }
        else if (_iPosIndex != _iLeaguePosIndex && _iPosIndex == _iFreePosIndex)
        {
            _sprLeague.gameObject.SetActive(false);
            _sprFree.gameObject.SetActive(true);
        }
        else
        {
            _sprLeague.gameObject.SetActive( false );
            _sprFree.gameObject.SetActive( false );
        }
    }

    public void SetValueOff( string strName, int iValue ) // 코스튬
    {

    }
}
