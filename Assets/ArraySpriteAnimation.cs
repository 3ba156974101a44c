/*
 * Plays a flipbook animation on this object's material by setting the main texture scale and
 * offset so that one cell of a CountX by CountY grid shows. Each frame, Update moves a fractional
 * position through spriteArray at speed entries per second. It passes the cell number stored there
 * to setTextureNumber. The play type decides what happens at the end: wrap, reverse, or send
 * SpriteEnd and destroy the object.
 */
using UnityEngine;

public class ArraySpriteAnimation : MonoBehaviour {
	
	public int		CountX = 0;
	public int		CountY = 0;
	public int[]    spriteArray;
	public int		nowSprite;
	float			arrayNumber;
	
	public float		speed;
	public enum ePlayType
	{
		ePT_LOOP, 
		ePT_PINGPONG,
		ePT_ONCE
	}
	
	public ePlayType	playtype;
	
	Material			mat;
	int PlayFoward;
	
	public GameObject eventStartReciever;
	public GameObject eventEndReciever;
	
	// Use this for initialization
	void Start () 
	{
		// Reading renderer.material gives this renderer its own material instance, so offset
		// changes do not spill onto other objects.
		mat = renderer.material;
		
		if(eventStartReciever != null)
		{
			eventStartReciever.SendMessage("SpriteStart");
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(spriteArray != null && spriteArray.Length != 0)
		{
			switch(playtype)
			{
			case ePlayType.ePT_LOOP:
				PlayFoward = 0;
				arrayNumber = arrayNumber + speed * Time.deltaTime;
				if(arrayNumber >= spriteArray.Length)
				{
					arrayNumber = 0f;
				}
				
				int	number = spriteArray[(int)arrayNumber];
				setTextureNumber(number);
				break;
				
			case ePlayType.ePT_PINGPONG:
				if(PlayFoward == 0)
					arrayNumber = arrayNumber + speed * Time.deltaTime;
				else if(PlayFoward == 1)
					arrayNumber = arrayNumber - speed * Time.deltaTime;
				
				if(arrayNumber >= spriteArray.Length)
				{
					PlayFoward = 1;
					// Clamped to the last index so the backward pass starts there; with 4 entries,
					// a position of 4.2 becomes 3.
					arrayNumber = spriteArray.Length - 1;
				}
				else if(arrayNumber < 0f)
				{
					PlayFoward = 0;
					arrayNumber = 0f;
				}
				
				int	number2 = spriteArray[(int)arrayNumber];
				setTextureNumber(number2);
				break;	
				
			case ePlayType.ePT_ONCE:
				PlayFoward = 0;
				arrayNumber = arrayNumber + speed * Time.deltaTime;
				
				if(arrayNumber >= spriteArray.Length)
				{
					if(eventEndReciever != null)
					{
						eventEndReciever.SendMessage("SpriteEnd");
					}
					Destroy(this.gameObject);
				}
				else
				{
					int	number3 = spriteArray[(int)arrayNumber];	
					setTextureNumber(number3);
				}
				
				break;
			}
		}
	}
	
	public void setTextureNumber(int number)
    {
    	Vector2		offset = mat.mainTextureOffset;
        Vector2		scale = mat.mainTextureScale;
		
		scale.x = 1.0f / CountX;
		scale.y = 1.0f / CountY;
		
		// Cells count left to right, then up the rows from the texture origin: with CountX 4,
		// CountY 2 and number 5, scale is (0.25, 0.5) and offset is (0.25, 0.5).
		offset.x = scale.x * (number % CountX);
		offset.y = scale.y * (number / CountX);
		
		mat.mainTextureOffset = offset;
		mat.mainTextureScale = scale;
    }
}
