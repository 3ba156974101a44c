/*
 * Holds a left and a right squad player reference and a position index that starts at -1.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class SquadPlayerReserve : PopupScene
{
	public SquadPlayer _scrSquadPlayerLeft;
	public SquadPlayer _scrSquadPlayerRight;
	
	public int _iPosition = -1;
}
