/*
 * Lays out a caption on a bordered box sprite. SetSize resizes the box and an inner "Crop" sprite.
 * SetText writes text into the font under the "FontBG" child and places that background relative
 * to the box edges, using the alignment enums inherited from BaseAuto. Both paths find the
 * children by name and cache them in shared fields, so SetText works whether or not SetSize ran
 * first.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AutoBox : BaseAuto
{
    exSpriteBorder _Box;
    // Use this for initialization
    void Start()
    {
		
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Sets the box size first, then scans the children; if several children share a name, the last
    /// one scanned wins. Crop is kept 10 units smaller on each axis, so a 200x100 box gives a
    /// 190x90 Crop.
    /// </summary>
    public void SetSize(int iWidth, int iHeight)
    {
        //스크롤 적용 컬리더가 겹칠 시 외부 패널 범위에 따라서 높이가 변하는 것을 막아준다
        _Box = GetComponent<exSpriteBorder>();
        _Box.width = iWidth;
        _Box.height = iHeight;
        exSprite Crop = null;
        for (int i = 0; i < this.transform.childCount; ++i)
        {
            Transform t = this.transform.GetChild(i);

            if (t.name.CompareTo("Crop") == 0)
            {
                Crop = t.GetComponent<exSprite>();
            }
            else if (t.name.CompareTo("FontBG") == 0)
            {
                _FontBG = t.GetComponent<exSpriteBorder>();
                // FontBG needs a first child that carries the font.
                _font = t.GetChild(0).GetComponent<T3DynamicFont>();
            }
        }

        if (null != Crop)
        {
            Crop.width = _Box.width - 10f;
            Crop.height = _Box.height - 10f;
        }
    }

    public override void SetText(string strText)
    {
        _strText = strText;
        SetText_(_strText);
    }

    /// <summary>
    /// Repeats SetSize's child lookup only while _Box was never cached, and leaves the box size as
    /// it is. If no font is found, nothing is laid out.
    /// </summary>
    void SetText_(string strText)
    {
        if (null == _Box)
        {
            exSprite Crop = null;
            _Box = GetComponent<exSpriteBorder>();
            for (int i = 0; i < this.transform.childCount; ++i)
            {
                Transform t = this.transform.GetChild(i);

                if (t.name.CompareTo("Crop") == 0)
                {
                    Crop = t.GetComponent<exSprite>();
                }
                else if (t.name.CompareTo("FontBG") == 0)
                {
                    _FontBG = t.GetComponent<exSpriteBorder>();
                    _font = t.GetChild(0).GetComponent<T3DynamicFont>();
                }
            }

            if (null != Crop)
            {
                Crop.width = _Box.width - 10f;
                Crop.height = _Box.height - 10f;
            }
        }

        if (null != _font)
        {
            _font.text = _strText;
            _font.Commit();

            //위치
            _FontBG.width = 20 + _font.GetLineWidth();

            // Offsets add up from the box centre. With a box width of 200, LEFT gives -96, and
            // direction RIGHT then adds half of a 100-wide background for -46. CENTER cases leave
            // that axis unchanged.
            float fPosX = 0, fPosY = 0;
            switch (_eAlignHor)
            {
                case E_ALIGN_HORIZON.LEFT:
                    fPosX -= _Box.width * 0.5f - 4;
                    break;
                case E_ALIGN_HORIZON.RIGHT:
                    fPosX += _Box.width * 0.5f - 6;
                    break;
            }

            switch (_eAlignVer)
            {
                case E_ALIGN_VERTICAL.TOP:
                    fPosY += _Box.height * 0.5f - 4;
                    break;
                case E_ALIGN_VERTICAL.CENTER:
                    break;
                case E_ALIGN_VERTICAL.BOTTOM:
                    fPosY -= (_Box.height * 0.5f + (_FontBG.height - 5));
                    break;
            }

            switch (_eInOut)
            {
                case E_INOUT.IN:
                    fPosX += 1;
                    fPosY -= _FontBG.height * 0.5f;
                    break;
                case E_INOUT.OUT:
                    fPosY += _FontBG.height * 0.5f - 1;
                    break;
            }

            switch (_eDirect)
            {
                case E_DIRECT.RIGHT:
                    fPosX += _FontBG.width * 0.5f;
                    break;
                case E_DIRECT.LEFT:
                    fPosX -= _FontBG.width * 0.5f;
                    break;
            }

            // Z is fixed at -1 here, while AutoRound keeps the current z.
            _FontBG.transform.localPosition = new Vector3(fPosX, fPosY, -1);
        }
    }
}
