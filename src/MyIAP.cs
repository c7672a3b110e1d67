/*
 * Holds only three flags, matching the other service components, with no behaviour.
 */
using UnityEngine;


public class MyIAP : MonoBehaviour
{
	public static bool Initialized;
	public static bool AutoStart;
	public bool isInitialized;
	
}
