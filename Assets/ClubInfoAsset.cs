/*
 * Shows three point totals with thousands separators, capping each at 99,999,999 and storing the
 * capped value in its field; for example, 123456789 shows as 99,999,999. Negative values pass
 * through unchanged.
 */
using UnityEngine;

public class ClubInfoAsset  : MonoBehaviour
{
    public T3DynamicFont _dfontFP;
    public T3DynamicFont _dfontDP;
    public T3DynamicFont _dfontSP;

	int _iFP;
	int _iDP;
	int _iSP;

    public void SetAsset(int iFP, int iDP, int iSP)
    {
		SetText( iFP, ref _iFP, ref _dfontFP );
		SetText( iDP, ref _iDP, ref _dfontDP );
		SetText( iSP, ref _iSP, ref _dfontSP );
    }

	public void SetText( int iPoint, ref int _iPoint, ref T3DynamicFont _font )
	{
		int iLimit = 99999999;
		_iPoint = iPoint;
		
		if( iLimit < _iPoint )
		{
			_iPoint = iLimit;
		}
		
		AMisc.SetTextDynamic(_font, _iPoint.ToString("n0"));
	}
}
