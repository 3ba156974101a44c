/*
 * Holds a player record as a serialized component field.
 */
using UnityEngine;

public class PlayerFront : MonoBehaviour
{
	public Defines.STPlayer _stPlayer;
}
