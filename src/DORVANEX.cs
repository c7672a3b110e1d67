using UnityEngine;

/// <summary>
/// The services registry and the game's start. It sits on the one object of the first scene, keeps
/// that object across scenes, adds every service class to it and keeps the five that the scripts
/// call in its static fields.
/// </summary>
public class DORVANEX : MonoBehaviour
{
	public static MyAdMob iMyAdMob;
	public static MyIAB iMyIAB;
	public static MyFB iMyFB;
	public static MyGooglePlay iMyGooglePlay;
	public static MyUnityAd iMyUnityAd;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);

		// MyTools comes first so that its Start turns logging on before the others start.
		gameObject.AddComponent<MyTools>();
		gameObject.AddComponent<MyGameData>();
		gameObject.AddComponent<MyPlayerData>();
		gameObject.AddComponent<MyNetwork>();
		iMyFB = gameObject.AddComponent<MyFB>();
		iMyIAB = gameObject.AddComponent<MyIAB>();
		gameObject.AddComponent<MyIAP>();
		gameObject.AddComponent<MyiAd>();
		iMyGooglePlay = gameObject.AddComponent<MyGooglePlay>();
		iMyUnityAd = gameObject.AddComponent<MyUnityAd>();
		iMyAdMob = gameObject.AddComponent<MyAdMob>();
		BCG.iMyGPMultiplayer = gameObject.AddComponent<MyGPMultiplayer>();
	}
}
