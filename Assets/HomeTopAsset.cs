/*
 * Shows three currency amounts, storing each value capped at eight digits and formatting it with
 * group separators.
 */
using UnityEngine;

public class HomeTopAsset : MonoBehaviour
{
	public T3DynamicFont _dfontGP		= null;
	public T3DynamicFont _dfontFP		= null;
	public T3DynamicFont _dfontDP		= null;

	private int _iGP = 0;
	private int _iFP = 0;
	private int _iDP = 0;

	public void SetAsset(int iGP, int iFP, int iDP)
	{
		SetText(iGP, ref _iGP, ref _dfontGP);
		SetText(iFP, ref _iFP, ref _dfontFP);
		SetText(iDP, ref _iDP, ref _dfontDP);
	}

	public void SetText(int iPoint, ref int _iPoint, ref T3DynamicFont _font)
	{
		_iPoint = iPoint;

		// With this cap, 123456789 is stored and shown as 99,999,999; separators follow the
		// current culture.
		int iMax = 99999999;
		if (_iPoint > iMax)
		{
			_iPoint = iMax;
		}

		AMisc.SetTextDynamic(_font, _iPoint.ToString("n0"));
	}
}
