using UnityEngine;


// 옘 지금 2d에서 포함하고 있는 Orthographic 2.0 의 경우 카메라가 움직이면 perspective base 로 sprite 가 움직이지를 않는다. 
// 직접 코드를 작성하여 처리해줘야한다.
// 이건 orthographic 카메라를 사용했을 경우에 한해서만.. perspective 카메라의 경우는 따로 처리해줘야한다. (이 코드 참고요망)

public class PerspectiveEx2dSize : MonoBehaviour
{
    private exSprite    _exSprite;
    private Vector2     _sizeLast;

    private float       _fScaleLast;

    public float        scale = 1.84f;
	
	// Use this for initialization
	void Start ()
    {
        _fScaleLast = scale;
        
        // Uniform on all axes, e.g. 1.84 gives (1.84, 1.84, 1.84).
        transform.localScale = new Vector3(1f, 1f, 1f) * scale;
    
	    _exSprite = this.GetComponent<exSprite>();

        _sizeLast.x = _exSprite.width;
        _sizeLast.y = _exSprite.height;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // When the sprite's size changes, the new size is written back to its width and height.
        if(_sizeLast.x != _exSprite.width || _sizeLast.y != _exSprite.height)
        {
            _sizeLast.x = _exSprite.width;
            _sizeLast.y = _exSprite.height;

            _exSprite.width     = _sizeLast.x;
            _exSprite.height    = _sizeLast.y;
        }
        
        // Changing scale at runtime reapplies it uniformly to all axes.
        if(this.scale != this._fScaleLast)
        {
            transform.localScale = new Vector3(1f, 1f, 1f) * scale;
        }
	}
}
