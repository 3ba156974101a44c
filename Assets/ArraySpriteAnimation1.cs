/*
 * Works like ArraySpriteAnimation's grid flipbook, but it builds its own frame list and can wait
 * before each cycle. Awake hides the mesh, and Update counts m_fWaitTime seconds before it shows
 * the mesh and animates. The loop and ping-pong modes zero that counter when a cycle restarts, so
 * the wait repeats with the first cell on screen. Once mode stops on the last cell instead of
 * destroying anything.
 */
using UnityEngine;

public class ArraySpriteAnimation1 : MonoBehaviour {
	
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
	
	public float		m_fWaitTime;
	private float		m_fCurrentTime;
	
	Material			mat;
	private MeshRenderer mr;
	
	int PlayFoward;
	public GameObject eventStartReciever;
	public GameObject eventEndReciever;
	void Awake()
	{
		mr = GetComponent<MeshRenderer>();
		mr.enabled = false;
	}
	    
	// Use this for initialization
	void Start () {
		mat = renderer.material;
		
		if(eventStartReciever != null)
		{
			eventStartReciever.SendMessage("SpriteStart");
		}
		
		// Any spriteArray set in the inspector is replaced. Rows are listed from the top row down,
		// left to right: CountX 3 and CountY 2 give [3, 4, 5, 0, 1, 2].
		spriteArray = new int[CountX * CountY];
		
		int iCount = 0;
		for(int i = CountY - 1; i >= 0; i--)		
		{
			for(int j = 0; j < CountX; j++)
			{
				spriteArray[iCount] = i * CountX + j;
				iCount++;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_fWaitTime != 0)
		{
			if(m_fCurrentTime < m_fWaitTime)
			{
				m_fCurrentTime = m_fCurrentTime + Time.deltaTime;
				return;
			}
		}
		mr.enabled = true;
	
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
					// Restarting the timer makes the next cycle wait again while it holds the
					// first cell, which is set a few lines below.
					m_fCurrentTime = 0f;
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
					arrayNumber = spriteArray.Length - 1;
				}
				else if(arrayNumber < 0f)
				{
					PlayFoward = 0;
					arrayNumber = 0f;
					m_fCurrentTime = 0f;
				}
				
				int	number2 = spriteArray[(int)arrayNumber];
				setTextureNumber(number2);
				break;	
				
			case ePlayType.ePT_ONCE:
				PlayFoward = 0;
				arrayNumber = arrayNumber + speed * Time.deltaTime;
				
				if(arrayNumber >= spriteArray.Length)
				{
					// Past the end, the final entry keeps being drawn, so the animation rests on
					// its last cell.
					int	number3 = spriteArray[spriteArray.Length - 1];
					setTextureNumber(number3);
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
		
		offset.x = scale.x * (number % CountX);
		offset.y = scale.y * (number / CountX);
		
		mat.mainTextureOffset = offset;
		mat.mainTextureScale = scale;
    }
}
