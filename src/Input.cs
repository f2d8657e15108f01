using UnityEngine;

/// <summary>
/// The game's own input: enabled is the lock that scripts take and give back; keys come from Unity.
/// </summary>
public static class Input
{
	public static bool enabled = true;

	public static bool GetKeyDown(KeyCode key)
	{
		return UnityEngine.Input.GetKeyDown(key);
	}
}
