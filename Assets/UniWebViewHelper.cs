using UnityEngine;

/// <summary>
/// This class provides some helper methods for some common used checkings.
/// </summary>
public class UniWebViewHelper {

	/// <summary>
	/// Check whether current running on Retina display.
	/// </summary>
	/// 
	/// <returns>
	/// Always <c>false</c>.
	/// </returns>
	public static bool RunningOnRetinaIOS() {
		// Returns false on every device, so no Retina-specific path runs.
		return false;
	}
}
