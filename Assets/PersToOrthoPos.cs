using UnityEngine;


// orthographic 2.0 시스템을 이용할때 orthographic size 가 프리셋 값 이상은 일그러지지만,
// 내려가는 부분에 대해서는 별도로 처리되지 않아 이를 적절히 처리하기 위해 만들어졌다.
public class PersToOrthoPos : MonoBehaviour
{
    // Default X position
	private float _fDefaultX;
	
    // Default aspect ratio size
	public float width = 3.0f;
	public float height = 2.0f;
	
	// Use this for initialization
	void Start ()
	{
	    Camera camera = this.GetComponent<Camera>();

		// Read once at Start, so later screen size changes are not applied.
		_fDefaultX		= camera.rect.x;

        // Get default aspect ratio
        float fDefaultAspectRatio = width / height;
        
        // Get current aspect ratio
        float fAspectRatio = (float)Screen.width / (float)Screen.height;
        
        // Get view scala size
        float fViewScala = fDefaultAspectRatio / fAspectRatio;

        // Only x is scaled. For example, 3:2 (1.5) on 16:9 (1.78) gives a factor of 0.84, so x 0.5
        // becomes 0.42.
        camera.rect = new Rect(_fDefaultX * fViewScala, camera.rect.y, camera.rect.width, camera.rect.height);
	}
}
