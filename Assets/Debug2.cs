/*
 * Wraps Unity's console logging and forwards each message's text to one optional static callback.
 */
using UnityEngine;
public class Debug2
{
	public delegate void DelegateLog(string log);
	private static DelegateLog _delLog;
	private static bool _bEditorOnly = true;

	public static void SetEditorOnly(bool bEditorOnly = true)
	{
		_bEditorOnly = bEditorOnly;
	}
	public static void SetDelLog(DelegateLog log)
	{
		_delLog = log;
	}
	public static void Log(object obj)
	{
		if (_bEditorOnly)
		{
			Debug.Log(obj);
		}
		else
		{
			Debug.Log(obj);
		}
		// Null messages reach the callback as the string "Null", not a null reference.
		if (_delLog != null)
			_delLog(obj != null ? obj.ToString() : "Null");
	}
}
