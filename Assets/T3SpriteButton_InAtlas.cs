/*
 * Drives a sprite button whose normal, pressed and checked looks are atlas element names set in
 * the inspector. Awake decides whether the sprite uses an atlas; when it does not, the touch and
 * check handlers change no image and only state flags and scale tweens apply. SetImage does
 * nothing, and SetEnable only shows or hides the sprite.
 */
using UnityEngine;

public class T3SpriteButton_InAtlas : T3BaseButton
{
    /// <summary>
    /// Stays true when Awake finds no sprite.
    /// </summary>
    private bool isAtlasMode = true;

    // 파일명 .png 제외.
    public string str_Normal = string.Empty;
    public string str_Pressed = string.Empty;
    public string str_Checked = string.Empty;
    public string str_Disable = string.Empty;

    public override void Awake()
    {
        base.Awake();

        if (null != sprite)
        {
            // 텍스쳐 모드를 처리하지 않는다.
            if (sprite.useAtlas)
            {
                isAtlasMode = true;

                // An empty normal name is filled from the element shown at Awake.
                if(str_Normal.Length <= 0)
                    str_Normal = sprite.GetCurrentElement().name;
            }
            else
            {
                isAtlasMode = false;
            } 
        }
    }

    public override void Start()
    {
        base.Start();
    }

    #region //method SetImage

    /// <summary>
    /// Both overloads ignore their arguments; images change only through the str_ fields.
    /// </summary>
    public override void SetImage(string strNor, string strPre = "", string strDis = "") { }

    public void SetImage(string strNor, string strPre = "", string strChk = "", string strDis = "") { }

    #endregion

    public override void SetEnable(bool bEnable)
    {
        if (bEnable)
        {
            if (_sprite.enabled == false)
                _sprite.enabled = true;
        }
        else
        {
            // 표시 안함
            if (null != _sprite)
                _sprite.enabled = bEnable;
        }

        _sprite.Commit();

        _bEnable = bEnable;
        AMisc.SetCollider(gameObject, _bEnable);
    }

    public override void SetChecked(bool bChecked)
    {
        // Checked shows the checked element, else the pressed one; unchecked restores normal.
        // Lookup results reach SetSprite without a range check.
        if (isAtlasMode)
        {
            if (bChecked)
            {
                if (str_Checked.Length > 0)
                {
                    _sprite.SetSprite(_sprite.atlas, _sprite.atlas.GetIndexByName(str_Checked));
                }
                else if (str_Pressed.Length > 0)
                {
                    _sprite.SetSprite(_sprite.atlas, _sprite.atlas.GetIndexByName(str_Pressed));
                }
            }
            else
            {
                if (str_Normal.Length > 0)
                {
                    _sprite.SetSprite(_sprite.atlas, _sprite.atlas.GetIndexByName(str_Normal));
                }
            }
        }

        _sprite.Commit();

        _bChecked = bChecked;

        if (IsAnimationScale)
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.1f));
    }

    public override void Update()
    {
        base.Update();
    }

    public override void OnTouchDown()
    {
        if (IsChecked)
            return;

        base.OnTouchDown();
        OnTouchDownImage();
    }

    public override void OnTouchUp()
    {
        if (IsChecked)
            return;

        if (false == _bEnable)   // 사용불가면 체크풀림
            return;

        base.OnTouchUp();
        OnTouchUpImage();
    }

    public override void OnTouchDownImage()
    {
        // 텍스쳐 모드는 처리하지 않음.
        if (isAtlasMode && !IsChecked)
        {
            if (str_Pressed.Length > 0)
            {
                _sprite.SetSprite(_sprite.atlas, _sprite.atlas.GetIndexByName(str_Pressed));
            }
        }

        // The scale tween sits outside the mode and check test, so it also runs in texture mode
        // and for a checked button reached through OnTouchMove.
        if (IsAnimationScale)
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1.15f, "y", 1.15f, "time", 0.05f));
    }

    void OnEnd(object[] obj)
    {
        GameObject.Destroy((GameObject)obj[0]);
    }

    public override void OnTouchUpImage()
    {
        // 텍스쳐 모드는 처리하지 않음.
        // 이미지가 정해지있고 체크해제가 되어있다면.
        if (isAtlasMode && !IsChecked)
        {
            if (str_Normal.Length > 0)
            {
                _sprite.SetSprite(_sprite.atlas, _sprite.atlas.GetIndexByName(str_Normal));
            }
        }

        if (IsAnimationScale)
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "easeType", iTween.EaseType.easeInOutQuart, "time", 0.08f));
    }

    public override void OnTouchMove()
    {
        base.OnTouchMove();
    }

    public override string OnTouchMove(bool bScroll, Vector2 vec2Hit)
    {
        base.OnTouchMove(bScroll, vec2Hit);

        // 버튼 클릭 무시
        if (bScroll)
        {
            OnTouchUpImage();
            return this.name;
        }

        // 체크.
        float w = sprite.width * sprite.scale.x;
        float h = sprite.height * sprite.scale.y;

        float x = transform.position.x - (w / 2);
        float y = transform.position.y - (h / 2);

        // 스프라이트 중심 기점 좌표
        if ((x < vec2Hit.x) && (x + w > vec2Hit.x)
            && (y < vec2Hit.y) && (y + h > vec2Hit.y)
            )
        {
            OnTouchDownImage();
        }
        else
        {
            OnTouchUpImage();
        }

        return string.Empty;
    }
}
