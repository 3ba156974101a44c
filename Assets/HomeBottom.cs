/*
 * Declares an empty popup scene that inherits all its behaviour from PopupScene.
 */
using UnityEngine;

public class HomeBottom : PopupScene
{
}
