/*
 * Polls internet reachability every 30 seconds once Init runs, and raises OnConnected or
 * OnDisconnect only when the state changes.
 */
using UnityEngine;

public class MyNetwork : MonoBehaviour
{
	public static bool Initialized;
	public static bool AutoStart;
	public bool isInitialized;
	private static float Interval;
	public static bool isNetworkAvailable;
	public static bool NetworkTested;
	
	public delegate void MyNetworkInitialized();
	public static event MyNetworkInitialized OnMyNetworkInit;

	public delegate void Connected();
	public delegate void Disconnect();
	
	public static event Connected OnConnected;
	public static event Disconnect OnDisconnect;
	
	void Awake()
	{
		// AutoStart is true here, so Start begins polling without another script calling Init.
		AutoStart = true;
		Initialized = true;
	}
	
	void Start()
	{
		isInitialized = false;
		if(AutoStart) {Init();}
		
		MyTools.Log("MyNetwork Class Initialized!");
	}
	
	public void Init()
	{
		if(!isInitialized)
		{
			Interval = 30f;
			isNetworkAvailable = false;
			NetworkTested = false;
			// DoTest is invoked by name, first immediately and then every Interval seconds, so
			// renaming the method silently stops the polling.
			InvokeRepeating("DoTest", 0f, Interval);
			isInitialized = true;
		
			if(OnMyNetworkInit != null) {OnMyNetworkInit.Invoke();}
		}
		else
		{
			MyTools.Log("MyNetwork Initialized already!");
		}
		
		
	}
	
	private void DoTest()
	{
		NetworkTest();
	}
	
	/// <summary>
	/// Callable directly from any script: returns current reachability and fires an event only when
	/// the result differs from the last one.
	/// </summary>
	public static bool NetworkTest()
	{
		MyTools.Log("Starting a Network Test!");
		if(!NetworkTested) {NetworkTested = true;}
		
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			MyTools.Log("Internet Available! " + isNetworkAvailable);
			// isNetworkAvailable starts false, so the first reachable test raises OnConnected,
			// while a first unreachable test raises nothing.
			if(!isNetworkAvailable) 
			{
				MyTools.Log("Connected Event will be triggered once! (MyNetWork)");
				isNetworkAvailable = true;
				if(OnConnected != null) {OnConnected.Invoke();}
			}
			return true;
		}
		else
		{
			MyTools.Log("Internet Not Available! " + isNetworkAvailable);
			if(isNetworkAvailable)
			{
				MyTools.Log("Disconnected Event will be triggered once! (MyNetWork)");
				isNetworkAvailable = false;
				if(OnDisconnect != null) {OnDisconnect.Invoke();}
			}
			return false;
		}
	}
	
}
