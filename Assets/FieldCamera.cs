/*
 * A camera that, each frame after all Update calls, positions itself by the static nCameraMode: a
 * damped follow view, a fixed-angle follow view, or a fixed overhead view. In the follow view with
 * smoothing on, public setters for goal kicks, free kicks, corner kicks, zooms and rollbacks, plus
 * a sideline check of its own, start timed shots. Each timer is a Time.time stamp, and zero means
 * inactive. Detail and Detail2 lower and pull back the follow offsets, and RollBack eases the
 * height back up over one second.
 */
using UnityEngine;

public class FieldCamera : MonoBehaviour
{
	private const float FOV_BASIC = 55.0f;
	private const float FOV_DIFF = 40.0f;
	private const float TERM_ZOOM = 1.0f;
	private const float Y_INIT = 100.0f;
	private const float Y_SIMPLE = 120.0f;
	private const float ZCHECK_SIZE_IN = -200.0f;
	public const float Z_INIT = -300.0f;
	public const float Z_INIT2 = -350.0f;
	private const float TERM_GOAL_KICK = 5.0f;
	private const float TERM_FREE_KICK = 3.0f;
	private float TERM_INTRO = 5.0f;
	private const float TERM_NEAR_LINE = 5.0f;
	private const float NEAR_X = 200.0f;
	public const float Y_DETAIL = 30.0f;
	public const float Y_DETAIL2 = 5.0f;
	private const float TERM_ROLLBACK = 1.0f;

	public const int CAM_MODE_NUM = 3;
	public const int CAM_MODE_DYNAMIC = 0;
	public const int CAM_MODE_SIMPLE = 1;
	public const int CAM_MODE_TOP = 2;

	/// <summary>
	/// Static, so every instance shares it; a value other than 0, 1 or 2 leaves the camera where it
	/// is.
	/// </summary>
	public static int nCameraMode = CAM_MODE_DYNAMIC;

	
	public float fYInit = Y_INIT;
	public float fZCheck = 200.0f;

	public float fZInit = Z_INIT;

	public float dampingP;
	public float dampingH;
	public bool smooth;


	public Transform target;

	private Camera cam;

	private float tickZoom;

	private float fGoalKick;
	private Vector3 vecGoalKick;

	private float fFreeKick;

	private float fNearline;
	private float fYNear;
	private float fOldNear;

	private float fBackupY;
	private float fRollback;

	private float fStartIntro;

    public void InitPos() {
        transform.position = new Vector3( 0f, 150f, Z_INIT );
        transform.localRotation = Quaternion.Euler( new Vector3( 20f, 0f, 0f ) );
    }
	

	void LateUpdate()
	{
		if ( CAM_MODE_DYNAMIC == nCameraMode ) {
			UpdateDynamic();
		}
		else if ( CAM_MODE_SIMPLE == nCameraMode ) {
			UpdateSimple();
		}
		else if ( CAM_MODE_TOP == nCameraMode ) {
			UpdateTop();
		}
	}


    #region Dynamic
	private void UpdateDynamic()	
	{
	    if ( target ) {
	        #region Follow
			if ( smooth ) {
				Quaternion rotation = Quaternion.LookRotation( target.position - transform.position );
				transform.rotation = Quaternion.Slerp( transform.rotation, rotation, Time.deltaTime * dampingH );

				// A goal-kick hold (5 s) or free-kick hold (3 s) returns early, so the follow,
				// near-line and zoom steps are all skipped while it lasts; during a free-kick hold
				// only the rotation keeps easing toward the target.
				if ( 0f != fGoalKick ) {
					if ( Time.time > fGoalKick + TERM_GOAL_KICK ) {
						fGoalKick = 0f;
					}
					else {
						GoalKick();
					}

					return;
				}
				else if ( 0f != fFreeKick ) {
					if ( Time.time > fFreeKick + TERM_FREE_KICK ) {
						fFreeKick = 0f;
					}

					return;
				}
				else if ( 0f != fNearline ) {
					UpdateNear();
				}
				else {
					UpdateRollback();
				}

				// The camera trails the target by fZCheck on z but never sits behind fZInit; e.g.
				// target z -150 with fZCheck 200 gives -350, clamped to -300 under the default
				// fZInit.
				float zNew = target.position.z - fZCheck;
				
				if ( zNew < fZInit ) {
					zNew = fZInit;
				}
				
				float newY = target.position.y + fYInit;
				
				// A near-line shot starts only when none is running, more than 20 seconds have
				// passed since the last one, and the target is both deep (z below -200) and wide
				// (|x| above 200).
				if (0f == fNearline && fOldNear + 20f < Time.time) {
					if ( target.position.z < ZCHECK_SIZE_IN ) {
						if ( Mathf.Abs(target.position.x) > NEAR_X ) {
							SetNearLine();
						}
					}
				}
				
				// x and z ease toward their goals, while y jumps straight to newY.
				transform.position = new Vector3( Mathf.Lerp( transform.position.x, target.position.x, Time.deltaTime * dampingP ), newY, Mathf.Lerp( transform.position.z, zNew, Time.deltaTime ) );
			}
			else {
				transform.LookAt( target );
			}
			#endregion
			#region Zoom
			if ( 0f != tickZoom ) {
                UpdateZoom();
			}
			#endregion
	    }
    }
    #endregion

    #region Simple
	private void UpdateSimple()	
	{
		if ( null == target ) {
			return;
		}

		transform.rotation = Quaternion.Euler( new Vector3( FOV_DIFF, 0f, 0f ) );
		transform.position = new Vector3( Mathf.Lerp( transform.position.x, target.position.x, Time.deltaTime ), Y_SIMPLE, Mathf.Lerp( transform.position.z, target.position.z - 150.0f, Time.deltaTime ) );

		// Keeps z within -480 to -80 after the ease.
		if ( -80.0f < transform.position.z  ) {
			transform.position = new Vector3( transform.position.x, transform.position.y, -80.0f );
		}
		else if ( -480.0f > transform.position.z ) {
			transform.position = new Vector3( transform.position.x, transform.position.y, -480.0f );
		}
    }
    #endregion

    #region Top
	private void UpdateTop()	
	{
	    transform.localPosition = new Vector3( 0f, 600f, 0f );
	    transform.localRotation = Quaternion.Euler( new Vector3( 90f, 0f, 0f ) );
    }
    #endregion


	void Start () 
	{
		if (rigidbody) {
			rigidbody.freezeRotation = true;
		}

		cam = GetComponent<Camera>();
	}


	/// <summary>
	/// True only when the camera is both behind z -410 and below 30 units high.
	/// </summary>
	public bool HideSignBoard()
	{
		if ( transform.position.z < -410f ) {
			if ( transform.position.y < Y_DETAIL ) {
				return true;
			}
		}

		return false;
	}


	#region Zoom
	private void UpdateZoom()
	{
		float fTime = Time.time;

		if ( fTime > tickZoom + TERM_ZOOM )	{
			tickZoom = 0;
			cam.fieldOfView = FOV_BASIC;
			return;
		}

		// fDelta runs from 0 to 1 over TERM_ZOOM, so the sine makes the field of view dip from 55
		// to 15 at half a second and then return to 55.
		float fDelta = (fTime-tickZoom)/TERM_ZOOM;
		float fAdd = 0.1f + fDelta;
		if ( fAdd > 1.0f ) {
			fAdd = 1.0f;
		}
		cam.fieldOfView = FOV_BASIC - Mathf.Sin( fDelta * Mathf.PI ) * FOV_DIFF;
	}


	public void Zoom()
	{
		tickZoom = Time.time;
	}
	#endregion

	#region GoalKick
	private void GoalKick()
	{
		transform.position = vecGoalKick;
		transform.rotation = Quaternion.LookRotation( target.position - transform.position );
	}

	public void SetGoalKick( Vector3 vecPos )
	{
		// Mirrors this fixed spot into the quadrant of vecPos; e.g. vecPos (-10, 0, 5) gives
		// (-440, 16, 65).
		Vector3 vecRe = new Vector3( 440f, 16f, 65f );

		if ( vecPos.x < 0f ) {
			vecRe.x *= -1f;
		}
        
        if ( vecPos.z < 0f ) {
			vecRe.z *= -1f;
		}

		vecGoalKick = vecRe;
		fGoalKick = Time.time;
	}
	#endregion

    #region FreeKick
	public void SetFreeKick( Vector3 vecPos )
	{
		transform.position = vecPos;
		fFreeKick = Time.time;

		Detail();
		ImmediateLook();
	}
	#endregion

	#region CornerKick
	public void SetCornerKick()
	{
		fFreeKick = Time.time;
		
		Detail();

		float zNew = target.position.z - fZCheck;
		
		if ( zNew < fZInit ) {
			zNew = fZInit;
		}
		
		float newY = target.position.y + fYInit;
		
		transform.position = new Vector3( target.position.x, newY, zNew );
		ImmediateLook();
	}
	#endregion

    #region ImmediateLook
	private void ImmediateLook()
	{
		transform.rotation = Quaternion.LookRotation( target.position - transform.position );
	}
	#endregion


	#region Rollback
	public void Detail2()
	{
		fBackupY = Y_INIT;
		fYInit = Y_DETAIL2;
		fZInit = Z_INIT2;
	}


	public void Detail()
	{
		fBackupY = Y_INIT;
		fYInit = Y_DETAIL;
		fZInit = Z_INIT2;
	}


	/// <summary>
	/// Also true partway through a rollback or a near-line shot, since any fYInit other than Y_INIT
	/// counts.
	/// </summary>
	public bool IsDetail()
	{
		if ( fYInit != Y_INIT ) {
			return true;
		}

		return false;
	}


	private void UpdateRollback()
	{
		if ( 0f != fRollback ) {
			if ( Time.time > fRollback + TERM_ROLLBACK ) {
				fRollback = 0f;
				fYInit = fBackupY;
				fZInit = Z_INIT;
			}
			else {
				// Blends the height linearly from Y_DETAIL to fBackupY; halfway through with a
				// backup of 100 that is 0.5*100 + 0.5*30 = 65. fZInit returns to Z_INIT only when
				// the second is up, and this runs only while no near-line shot is active.
				float fTerm = ( Time.time - fRollback ) / TERM_ROLLBACK;
				fYInit = fTerm * fBackupY + ( 1f - fTerm ) * Y_DETAIL;
			}
		}
	}


	public void RollBack()
	{
		fRollback = Time.time;
	}
	#endregion

	#region NearLine
	private void UpdateNear()
	{
		if ( 0f != fNearline ) {
			if ( Time.time > fNearline + TERM_NEAR_LINE ) {
				fNearline = 0f;
				fRollback = 0f;
				fBackupY = Y_INIT;

				fYInit = fBackupY = Y_INIT;
				fZInit = Z_INIT;
			}
			else {
				// In the first quarter of the 5-second window the height dips from fYNear to 5 (at
				// fTerm 0.25 the sine is 1, giving fYNear - (fYNear - 5)). It holds between 0.25
				// and 0.75. In the last quarter it climbs from 5 back to fBackupY as the sine
				// falls from 1 to 0.
				float fTerm = ( Time.time - fNearline ) / TERM_NEAR_LINE;

				if ( fTerm < 0.25f ) {
					float diff = 1f - ( TERM_NEAR_LINE / fYNear );
					fYInit = fYNear - Mathf.Sin( fTerm * 2 * Mathf.PI ) * fYNear * diff;
				}
				else if ( fTerm > 0.75f ) {
					float diff = 1f - (TERM_NEAR_LINE/fBackupY);
					fYInit = fBackupY - Mathf.Sin( (fTerm - 0.5f) * 2 * Mathf.PI ) * fBackupY * diff;
				}
			}
		}
	}


	/// <summary>
	/// The shot starts from the current fYInit, and fOldNear starts the 20-second wait before the
	/// next one.
	/// </summary>
	private void SetNearLine()
	{
		fNearline = Time.time;
		fOldNear = Time.time;

		fYNear = fYInit;
		fBackupY = Y_INIT;
	}
	#endregion
}
