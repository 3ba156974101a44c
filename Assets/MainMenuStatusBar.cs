/*
 * Drives the main menu status bar, which shows four currency counts and a help button and sits at
 * one of two local heights: raised at y -290 or lowered at y -350. The bar moves either by iTween
 * animation (TweenUp, TweenDown) or instantly (Up, Down). Each move first stops any iTween running
 * on the object, so a newer move replaces an older one instead of fighting it. SLeague raises the
 * bar when it starts and lowers it when it is destroyed.
 */
using UnityEngine;

public class MainMenuStatusBar : MonoBehaviour
{
	public T3DynamicFont _dfontGP;

	public T3DynamicFont _dfontFP;

	public T3DynamicFont _dfontDP;

	public T3DynamicFont _dfontSP;

	public T3BaseButton _btnHelp;

	/// <summary>
	/// Moves the parent of the GP label along z to show or hide it, to 10 when visible and 0 when
	/// not; the object stays active either way.
	/// </summary>
	public void SetVisibleAsset(bool bVisible)
	{
		float z = 0f;
		if (bVisible)
		{
			z = 10f;
		}
		this._dfontGP.transform.parent.transform.localPosition = new Vector3(0f, 0f, z);
	}

	public void SetVisibleHelp(bool bVisible)
	{
		this._btnHelp.gameObject.SetActive(bVisible);
	}

	public void SetAsset(int iGP, int iFP, int iDP, int iSP)
	{
		// Each value is capped at 99,999,999 and then formatted with group separators, so
		// 123456789 displays as 99,999,999 and 1500 as 1,500, using the current culture's
		// separator.
		int iMax = 99999999;
		if (iMax < iGP)
		{
			iGP = iMax;
		}
		AMisc.SetTextDynamic(this._dfontGP, iGP.ToString("n0"));
		if (iMax < iFP)
		{
			iFP = iMax;
		}
		AMisc.SetTextDynamic(this._dfontFP, iFP.ToString("n0"));
		if (iMax < iDP)
		{
			iDP = iMax;
		}
		AMisc.SetTextDynamic(this._dfontDP, iDP.ToString("n0"));
		if (iMax < iSP)
		{
			iSP = iMax;
		}
		AMisc.SetTextDynamic(this._dfontSP, iSP.ToString("n0"));
	}

	/// <summary>
	/// Slides to the raised height over a fixed 0.3 s, starting after fDelay; x and z stay the
	/// same.
	/// </summary>
	public void TweenUp(float fDelay = 0.4f)
	{
		if (null != base.gameObject)
		{
			if (iTween.IsPlaying(base.gameObject))
			{
				iTween.Stop(base.gameObject);
			}
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
			{
				"y",
				-290f,
				"islocal",
				true,
				"easeType",
				iTween.EaseType.easeOutQuart,
				"delay",
				fDelay,
				"time",
				0.3f
			}));
		}
	}

	/// <summary>
	/// Slides to the lowered height; both the delay and the duration can be set by the caller.
	/// </summary>
	public void TweenDown(float fDelay = 0f, float fTime = 0.3f)
	{
		if (null != base.gameObject)
		{
			if (iTween.IsPlaying(base.gameObject))
			{
				iTween.Stop(base.gameObject);
			}
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
			{
				"y",
				-350f,
				"islocal",
				true,
				"easeType",
				iTween.EaseType.easeOutQuart,
				"delay",
				fDelay,
				"time",
				fTime
			}));
		}
	}

	/// <summary>
	/// Up and Down cancel any tween and snap y to the same two heights that the tweens use, keeping
	/// x and z.
	/// </summary>
	public void Up()
	{
		if (null != base.gameObject)
		{
			if (iTween.IsPlaying(base.gameObject))
			{
				iTween.Stop(base.gameObject);
			}
			base.gameObject.transform.localPosition = new Vector3(base.gameObject.transform.localPosition.x, -290f, base.gameObject.transform.localPosition.z);
		}
	}

	public void Down()
	{
		if (null != base.gameObject)
		{
			if (iTween.IsPlaying(base.gameObject))
			{
				iTween.Stop(base.gameObject);
			}
			base.gameObject.transform.localPosition = new Vector3(base.gameObject.transform.localPosition.x, -350f, base.gameObject.transform.localPosition.z);
		}
	}
}
