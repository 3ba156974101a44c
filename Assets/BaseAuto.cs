/*
 * Shared base for auto-placed captions. It holds the text, the cached background and font, and
 * four public enums that AutoBox and AutoRound read to offset the background.
 */
using UnityEngine;

public class BaseAuto : MonoBehaviour
{
    public enum E_ALIGN_HORIZON
    {
        LEFT,
        CENTER,
        RIGHT,
    }

    public enum E_ALIGN_VERTICAL
    {
        TOP,
        CENTER,
        BOTTOM,
    }

    public enum E_INOUT
    {
        IN,
        CENTER,
        OUT,
    }

    public enum E_DIRECT
    {
        RIGHT,
        LEFT
    }

    public E_ALIGN_HORIZON _eAlignHor;
    public E_ALIGN_VERTICAL _eAlignVer;
    public E_INOUT _eInOut;
    public E_DIRECT _eDirect;

	
    public string _strText;
    protected exSpriteBorder _FontBG;
    protected T3DynamicFont _font;

    /// <summary>
    /// Does nothing here; subclasses override it.
    /// </summary>
    public virtual void SetText(string strText)
    {

    }
}
