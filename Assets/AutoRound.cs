/*
 * Places a caption background next to a sprite child named "BG". It uses the same
 * lookup-and-offset scheme as AutoBox, with its own margins, and it resizes nothing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AutoRound : BaseAuto
{
    exSprite _Box;


    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void SetText(string strText)
    {
        _strText = strText;
        Set(_strText);
    }

    void Set(string strText)
    {
        // Children are looked up only on the first call; later calls reuse the cached BG, FontBG
        // and font.
        if (null == _Box)
        {
            for (int i = 0; i < this.transform.childCount; ++i)
            {
                Transform t = this.transform.GetChild(i);

                if (t.name.CompareTo("BG") == 0)
                {
                    _Box = t.GetComponent<exSprite>();
                }
                else if (t.name.CompareTo("FontBG") == 0)
                {
                    _FontBG = t.GetComponent<exSpriteBorder>();
                    _font = t.GetChild(0).GetComponent<T3DynamicFont>();
                }
            }
        }

        // Without a FontBG child that holds a font, nothing is laid out, although SetText has
        // already stored the text in _strText.
        if (null != _font)
        {
            _font.text = strText;
            _font.Commit();
            //위치
            _FontBG.width = 20 + _font.GetLineWidth();

            // Example with a 100-wide BG and a 60-wide background: RIGHT gives 54, and direction
            // LEFT then subtracts 30 - 8 = 22, for 32.
            float fPosX = 0, fPosY = 0;
            switch (_eAlignHor)
            {
                case E_ALIGN_HORIZON.LEFT:
                    fPosX -= _Box.width * 0.5f - 4;
                    break;
                case E_ALIGN_HORIZON.RIGHT:
                    fPosX += _Box.width * 0.5f + 4;
                    break;
            }

            switch (_eAlignVer)
            {
                case E_ALIGN_VERTICAL.TOP:
                    fPosY += _Box.height * 0.5f - 6;
                    break;
                case E_ALIGN_VERTICAL.CENTER:
                    break;
                case E_ALIGN_VERTICAL.BOTTOM:
                    // BOTTOM puts the anchor 6 units below the lower edge, so a height of 80 gives
                    // -46.
                    fPosY -= _Box.height * 0.5f + 6;
                    break;
            }

            switch (_eInOut)
            {
                case E_INOUT.IN:
                    fPosY -= _FontBG.height * 0.5f;
                    break;
                case E_INOUT.OUT:
                    fPosY += _FontBG.height * 0.5f - 1;
                    break;
            }

            switch (_eDirect)
            {
                case E_DIRECT.RIGHT:
                    fPosX += _FontBG.width * 0.5f - 8;
                    break;
                case E_DIRECT.LEFT:
                    fPosX -= _FontBG.width * 0.5f - 8;
                    break;
            }



            // Keeps the background's existing z value.
            _FontBG.transform.localPosition = new Vector3(fPosX, fPosY, _FontBG.transform.localPosition.z);
        }

    }
}
