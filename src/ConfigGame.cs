/*
 * Holds game-wide settings read from the config JSON's Config object.
 */
using UnityEngine;

using Jboy;

public class ConfigGame
{
	public float throwTime;
}
