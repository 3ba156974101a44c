/*
 * Blinks the next-match label by alternating two images every half second. Start sets the first
 * image and, for a non-atlas sprite, loads both textures once. Update then swaps texture
 * references or atlas names on each half-second step.
 */
using UnityEngine;

public class RegularNextMatch : MonoBehaviour {

    public exSprite _sprNextMatch;

    Texture2D _texNextMatch1;
    Texture2D _texNextMatch2;

    float _fTimeTick;

    bool _bNextMatch1 = true;

	void Start ()
    {
        if (!_sprNextMatch.useAtlas)
        {
            // Loaded once here so that Update only swaps references instead of loading on each
            // blink.
            _texNextMatch1 = (Texture2D)Resources.Load("Images/Regular/regular_info_nextmatch1");
            _texNextMatch2 = (Texture2D)Resources.Load("Images/Regular/regular_info_nextmatch2");

            _sprNextMatch.renderer.material.mainTexture = _texNextMatch1;
            _sprNextMatch.Commit();
        }
        else{
            AMisc.SetAtlasImage(_sprNextMatch, "regular_info_nextmatch1");
        }
        
        _bNextMatch1 = true;
        _fTimeTick = 0.0f;
	}
	
	void Update ()
    {
        _fTimeTick += Time.deltaTime;
        if (0.5f <= _fTimeTick)
        {
            // Subtracting rather than zeroing keeps the 0.5 s cadence when frames overrun. A frame
            // longer than 1 s leaves 0.5 or more, so the next frame swaps again.
            _fTimeTick -= 0.5f;

            if (!_sprNextMatch.useAtlas)
            {
                if (_bNextMatch1)
                {
                    _sprNextMatch.renderer.material.mainTexture = _texNextMatch1;
                }
                else
                {
                    _sprNextMatch.renderer.material.mainTexture = _texNextMatch2;
                }
                _sprNextMatch.Commit();
            }
            else{
                if (_bNextMatch1)
                {
                    AMisc.SetAtlasImage(_sprNextMatch, "regular_info_nextmatch1");
                }
                else
                {
                    AMisc.SetAtlasImage(_sprNextMatch, "regular_info_nextmatch2");
                }
            }
            
            // Start leaves the flag true, so the first swap at 0.5 s reapplies image 1, and image
            // 2 first appears at 1.0 s.
            _bNextMatch1 = !_bNextMatch1;
        }
    }
}
