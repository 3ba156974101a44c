/*
 * Drives a sprite button whose normal, pressed, checked and disabled looks come either from
 * textures swapped on the sprite's material or, when the sprite uses an atlas, from atlas element
 * names. Awake and ResettingAboutAtlas turn inspector textures into names in atlas mode, and the
 * SetImage methods replace images at run time. Touch handlers show the pressed or normal look
 * unless the button is checked, SetChecked and SetEnable switch look and state, and every pressed
 * or normal change is mirrored to an optional child button. Scale tweens run only when
 * IsAnimationScale is set.
 */
using System;
using UnityEngine;

public class T3SpriteButton : T3BaseButton
{
    /// <summary>
    /// Taken from the material in Awake and by the SetImage methods, not from the inspector.
    /// </summary>
    Texture2D _textNormal = null;
    [SerializeField] Texture2D _textPressed = null;
    [SerializeField] Texture2D _textChecked = null;
    [SerializeField] Texture2D _textDisable = null;

    /// <summary>
    /// Filled from the atlas element shown at Awake; an empty state name sends that state to its
    /// texture path.
    /// </summary>
    string _strNormal = string.Empty;
    [SerializeField] string _strPressed = string.Empty;
    [SerializeField] string _strChecked = string.Empty;
    [SerializeField] string _strDisable = string.Empty;

    /// <summary>
    /// Child button whose pressed and normal looks follow this one's.
    /// </summary>
    public T3SpriteButton _goChild = null;

    public override void Awake()
    {
        base.Awake();

        // In atlas mode, a state texture from the inspector becomes that state's element name and
        // is nulled, unless a name was already set.
        if (_sprite.useAtlas)
        {
            _strNormal = _sprite.GetCurrentElement().name;

            if (null != _textPressed && _strPressed.Equals(string.Empty))
            {
                _strPressed = _textPressed.name;
                _textPressed = null;
            }

            if (null != _textChecked && _strChecked.Equals(string.Empty))
            {
                _strChecked = _textChecked.name;
                _textChecked = null;
            }

            if (null != _textDisable && _strDisable.Equals(string.Empty))
            {
                _strDisable = _textDisable.name;
                _textDisable = null;
            }
        }

        // 노말 텍스쳐
        _textNormal = (Texture2D)_sprite.renderer.material.mainTexture;

        // A checked texture doubles as the pressed one when none is set.
        if (null != _textChecked && null == _textPressed)
            _textPressed = _textChecked;
    }

    public override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// 버튼 리셋, 아틀라스쓸때만.
    /// 예 
    /// 버튼상속받는 클래스에서 넘겨받는 스트링들 초기화 안함
    /// Normal,Pressed,Checked,Diable등
    /// </summary>
    public void ResettingAboutAtlas()
    {
        // Re-reads the sprite component first, then repeats Awake's name conversion without
        // recapturing the normal texture.
        if (this.GetComponent<exSprite>() != null)
            _sprite = this.GetComponent<exSprite>();
        if (_sprite.useAtlas)
        {
            _strNormal = _sprite.GetCurrentElement().name;

            if (null != _textPressed && _strPressed.Equals(string.Empty))
            {
                _strPressed = _textPressed.name;
                _textPressed = null;
            }

            if (null != _textChecked && _strChecked.Equals(string.Empty))
            {
                _strChecked = _textChecked.name;
                _textChecked = null;
            }

            if (null != _textDisable && _strDisable.Equals(string.Empty))
            {
                _strDisable = _textDisable.name;
                _textDisable = null;
            }
        }
    }

    /// <summary>
    /// Empty pressed or disabled arguments leave those states as they were; in atlas mode names
    /// pass through AMisc.Check_LoadedImageName and only the normal one is shown at once.
    /// </summary>
    public override void SetImage(string strNor, string strPre = "", string strDis = "")
    {
        if (_sprite.useAtlas == false)
        {
            AMisc.SetImage(_sprite, strNor, false);
            _textNormal = (Texture2D)_sprite.renderer.material.mainTexture;

            if (strPre.Length > 0)
                _textPressed = (Texture2D)Resources.Load(strPre);
            if (strDis.Length > 0)
                _textDisable = (Texture2D)Resources.Load(strDis);
        }
        else
        {
            string str = strNor;
            str = AMisc.Check_LoadedImageName(_sprite, str);
            AMisc.SetAtlasImage(_sprite, str);
            _strNormal = str;

            if (strPre.Length > 0)
            {
                str = strPre;
                str = AMisc.Check_LoadedImageName(_sprite, str);
                _strPressed = str;
            }
            if (strDis.Length > 0)
            {
                str = strDis;
                str = AMisc.Check_LoadedImageName(_sprite, str);
                _strDisable = str;
            }
        }
    }

    /// <summary>
    /// Through a T3SpriteButton reference, calls with up to four strings bind here, since C# drops
    /// candidates declared in a base type when a derived method applies; a third string is then the
    /// checked image. Without a checked image, the pressed one is reused.
    /// </summary>
    public void SetImage(string strNor, string strPre = "", string strChk = "", string strDis = "")
    {
        if (_sprite.useAtlas == false)
        {
            AMisc.SetImage(_sprite, strNor, false);
            _textNormal = (Texture2D)_sprite.renderer.material.mainTexture;

            if (strPre.Length > 0)
                _textPressed = (Texture2D)Resources.Load(strPre);

            if (strChk.Length > 0)
                _textChecked = (Texture2D)Resources.Load(strChk);
            else
            {
                // Texture mode copies both the pressed texture and the pressed name into the
                // checked state.
                if (null != _textPressed)
                    _textChecked = _textPressed;
                if (_strPressed.Length > 0)
                    _strChecked = _strPressed;
            }

            if (strDis.Length > 0)
                _textDisable = (Texture2D)Resources.Load(strDis);
        }
        else
        {
            string str = strNor;
            str = AMisc.Check_LoadedImageName(_sprite, str);
            AMisc.SetAtlasImage(_sprite, str);
            _strNormal = str;

            if (strPre.Length > 0)
            {
                str = strPre;
                str = AMisc.Check_LoadedImageName(_sprite, str);
                _strPressed = str;
            }
            if (strDis.Length > 0)
            {
                str = strDis;
                str = AMisc.Check_LoadedImageName(_sprite, str);
                _strDisable = str;
            }

            if (strChk.Length > 0)
            {
                str = strChk;
                str = AMisc.Check_LoadedImageName(_sprite, str);
                _strChecked = str;
            }
            else if(_strPressed.Length > 0)
            {
                _strChecked = _strPressed;
            }
        }
    }

    /// <summary>
    /// Unlike SetImage, all four names are stored as given, so empty arguments clear those states;
    /// an empty normal name changes nothing.
    /// </summary>
    public void SetImage_ForAtlas(string strNor, string strPre = "", string strChk = "", string strDis = "")
    {
        if (strNor.Length == 0)
            return;

        _strNormal = strNor;
        _strPressed = strPre;
        _strChecked = strChk;
        _strDisable = strDis;

        AMisc.SetAtlasImage(_sprite, strNor);

        _textNormal = (Texture2D)_sprite.renderer.material.mainTexture;
    }

    public override void SetEnable(bool bEnable)
    {
        if (bEnable)
        {
            if (_sprite.enabled == false)
                _sprite.enabled = true;
            // Enabling restores the normal texture and, in atlas mode, the normal element when the
            // atlas contains it.
            _sprite.renderer.material.mainTexture = _textNormal;
            if (_sprite.useAtlas && _strNormal.Length > 0)
            {
                int index = _sprite.atlas.GetIndexByName(_strNormal);
                if (0 <= index)
                    _sprite.SetSprite(_sprite.atlas, index);
            }
        }
        else
        {
            // 텍스쳐로 처리 중
            if (null != _textDisable)
            {
                // With a disable texture the sprite stays visible showing it; otherwise the
                // disabled element, if named and found, is set and the sprite is then hidden
                // anyway.
                _sprite.renderer.material.mainTexture = _textDisable;
            }
            else
            {
                // 아틀라스로 처리 중
                if (_strDisable.Length > 0)
                {
                    int index = _sprite.atlas.GetIndexByName(_strDisable);
                    if (0 <= index)
                        _sprite.SetSprite(_sprite.atlas, index);
                }

                // 표시 안함
                if (null != _sprite)
                    _sprite.enabled = bEnable;
            }
        }

        _sprite.Commit();

        _bEnable = bEnable;
        AMisc.SetCollider(gameObject, _bEnable);
    }

    public override void SetChecked(bool bChecked)
    {
        if (null == _sprite)
            return;

        if (bChecked)
        {
            // Texture mode shows the checked texture, else the pressed one, which is then kept as
            // the checked texture.
            if (false == _sprite.useAtlas)
            {
                if (null != _textChecked)
                {
                    _sprite.renderer.material.mainTexture = _textChecked;
                }
                else if (null != _textPressed)
                {
                    _textChecked = _textPressed;
                    _sprite.renderer.material.mainTexture = _textChecked;
                }
            }
            else
            {
                // Atlas mode falls back to the pressed name when no checked name exists and
                // changes nothing if the atlas lacks the element.
                if(_strChecked.Length <= 0)
                    _strChecked = _strPressed;

                {
                    int index = _sprite.atlas.GetIndexByName(_strChecked);
                    if (0 <= index)
                        _sprite.SetSprite(_sprite.atlas, index);
                }
            }

            if (null != _goChild)
                _goChild.OnTouchDownImage();
        }
        else
        {
            if (false == _sprite.useAtlas)
            {
                if (null != _textNormal)
                {
                    _sprite.renderer.material.mainTexture = _textNormal;
                }
            }
            else
            {
                // Unlike the checked path, the normal index goes to SetSprite without a range
                // check.
                _sprite.SetSprite(sprite.atlas, _sprite.atlas.GetIndexByName(_strNormal));
            }

            if (null != _goChild)
                _goChild.OnTouchUpImage();
        }

        _sprite.Commit();

        _bChecked = bChecked;

        // Checking or unchecking tweens any pressed scale-up back to 1 over 0.1 s.
        if (IsAnimationScale)
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.1f));
    }

    public override void Update()
    {
        base.Update();
    }

    public override void OnTouchDown()
    {
        // A checked button ignores touches so its checked look stays; touch-up is also skipped
        // while disabled.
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
        if (!IsChecked)
        {
            // The atlas name wins over the pressed texture; with neither, only the child and scale
            // react.
            if (_strPressed.Length > 0)
            {
                int index = sprite.atlas.GetIndexByName(_strPressed);
                if (0 <= index)
                    sprite.SetSprite(sprite.atlas, index);
            }
            else if (null != _textPressed)
            {
                _sprite.renderer.material.mainTexture = _textPressed;
            }

            if (null != _goChild)
                _goChild.OnTouchDownImage();

            if (IsAnimationScale)
                iTween.ScaleTo(gameObject, iTween.Hash("x", 1.15f, "y", 1.15f, "time", 0.05f));
        }
    }

    void OnEnd(object[] obj)
    {
        GameObject.Destroy((GameObject)obj[0]);
    }

    public override void OnTouchUpImage()
    {
        // 이미지가 정해지있고 체크해제가 되어있다면.
        if (!IsChecked)
        {
            // A non-empty normal name takes the atlas path; otherwise the captured normal texture
            // is restored.
            if (_strNormal.Length > 0)
            {
                int index = _sprite.atlas.GetIndexByName(_strNormal);
                if (0 <= index)
                    _sprite.SetSprite(_sprite.atlas, index);
            }
            else
            {
                _sprite.renderer.material.mainTexture = _textNormal;
            }

            if (null != _goChild)
                _goChild.OnTouchUpImage();

            if (IsAnimationScale)
                iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "easeType", iTween.EaseType.easeInOutQuart, "time", 0.08f));
        }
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
            // While the view scrolls, the press is released and the button's name returned;
            // otherwise the result is an empty string.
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
