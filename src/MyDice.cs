using UnityEngine;

/// <summary>
/// One face of a die: its value, the sprite shown on the opened bowl and the smaller sprite of the
/// result and history rows.
/// </summary>
public class MyDice : MonoBehaviour
{
	public int value;
	public Sprite image;
	public Sprite imgShow;
}
