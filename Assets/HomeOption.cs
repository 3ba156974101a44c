/*
 * Home option popup base whose virtual Init, OptionIn and OptionOut hooks do nothing here.
 */
using UnityEngine;

public class HomeOption : PopupScene
{	
	#region static methods
	#endregion

	#region system methods
	#endregion

	#region public methods
	public virtual void Init()
	{
	}

	public virtual void OptionIn()
	{
	}

	public virtual void OptionOut()
	{
	}
	#endregion

	#region private methods
	#endregion
}
