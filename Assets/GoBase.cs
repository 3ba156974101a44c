/*
 * Shared base for field objects: Start caches the field camera from MPGame, and Set3D records the
 * mode that Billboard checks before turning the object to face that camera.
 */
using UnityEngine;

public class GoBase : MonoBehaviour {

    public bool b3D = false;
    protected Camera _Camera;
    protected Texture2D _texUniform2D = null;
    protected Texture2D _texUniform3D = null;

    protected float wl = 20.0f;
    protected float wm = 10.0f;

    protected virtual void Start()
    {
        _Camera = MPGame._this._cameraField;
    }

    protected void Billboard()
    {
        // In 3D mode the object keeps its own rotation.
        if (b3D)
            return;

	    // 카메라를 직접 쳐 보지 않는 한 카메라의 정면을 향하도록 한다.
	    this.transform.LookAt(this.transform.position + _Camera.transform.rotation * Vector3.forward
	   , _Camera.transform.rotation * Vector3.up); 
    }

    public virtual void Set3D(bool b3)
    {
        b3D = b3;
    }
}
