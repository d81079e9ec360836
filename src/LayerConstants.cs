/*
 * Physics layer numbers compared against GameObject.layer; they must match the project's layer
 * settings.
 */
using UnityEngine;

public class LayerConstants
{
	public static int PlayerWeapon = 8;
	public static int Enemy = 9;
	public static int Player = 10;
	public static int PowerUp = 11;
	public static int Brat = 12;
	public static int Snowball = 13;
	public static int Breakable = 14;

}
