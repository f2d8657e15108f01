/*
 * Holds an empty DebugKey method that does nothing when called.
 */
using UnityEngine;

public class debug : MonoBehaviour {
	
	public void DebugKey()
	{
	}
}
