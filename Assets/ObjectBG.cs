using UnityEngine;

/// <summary>
/// Shows or hides every child renderer found at Awake without touching the GameObjects, so scripts
/// on them keep running.
/// </summary>
public class ObjectBG : MonoBehaviour
{
    public Renderer[] objChild = null;
    
	void Awake()
	{
		objChild = this.GetComponentsInChildren<Renderer>();
	}

	// Use this for initialization
    void Start()
    {
	    
    }
	
	// Update is called once per frame
	void Update()
    {
	    
    }

	public void SetVisible(bool bV ) 
	{
		for( int i = 0 ; i < objChild.Length ; ++i )
		{
			// Skips renderers that were destroyed after Awake collected them.
			if( objChild[i] != null )
				objChild[i].enabled = bV;
		}
	}
	
}
