// Stand-in for the ex2D 2D sprite library (1.x): the frame-animation player of a sprite. The game only finds it and moves its GameObject.
using UnityEngine;

public class exSpriteAnimation : MonoBehaviour
{
}
