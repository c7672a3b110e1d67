using UnityEngine;

/// <summary>
/// The game's static events. Scripts subscribe in Awake and unsubscribe in OnDestroy; each Trigger
/// raises its event only when someone listens.
/// </summary>
public static class MyEventManager
{
	/// <summary>
	/// Four events are named with a lower-case "on" (onShowStore, onShowMessage, onShowSettings,
	/// onHideSettings), and subscribers must use those exact names.
	/// </summary>
	public delegate void GameOver();
	public delegate void PlayerCollect(int value);
	public delegate void HitEvent(GameObject owner, GameObject guest);
	public delegate void ShowStore();
	public delegate void LoadNewLevel();
	public delegate void ShowMessage(string msg);
	public delegate void ShowSettings();
	public delegate void HideSettings();
	public delegate void UserSpecial();
	public delegate void GameStart();
	public delegate void GameContinue();
	public delegate void LevelComplete();
	public delegate void GameMoving();

	/// <summary>
	/// The events are static, so handlers outlive scene loads. A handler not removed in OnDestroy
	/// stays referenced and is still called after its object is gone.
	/// </summary>
	public static event GameOver OnGameOver;
	public static event PlayerCollect OnPlayerCollect;
	public static event HitEvent OnHitEvent;
	public static event ShowStore onShowStore;
	public static event LoadNewLevel OnLoadNewLevel;
	public static event ShowMessage onShowMessage;
	public static event ShowSettings onShowSettings;
	public static event HideSettings onHideSettings;
	public static event UserSpecial OnUserSpecial;
	public static event GameStart OnGameStart;
	public static event GameContinue OnGameContinue;
	public static event LevelComplete OnLevelComplete;
	public static event GameMoving OnGameMoving;

	public static void TriggerGameOver()
	{
		// Without the null check, raising an event with no handlers would throw
		// NullReferenceException. Handlers run at once in subscription order, and one that throws
		// stops those after it.
		if(OnGameOver != null) {OnGameOver.Invoke();}
	}

	public static void TriggerPlayerCollect(int value)
	{
		if(OnPlayerCollect != null) {OnPlayerCollect.Invoke(value);}
	}

	public static void TriggerHitEvent(GameObject owner, GameObject guest)
	{
		if(OnHitEvent != null) {OnHitEvent.Invoke(owner, guest);}
	}

	public static void TriggerShowStore()
	{
		if(onShowStore != null) {onShowStore.Invoke();}
	}

	public static void TriggerLoadNewLevel()
	{
		if(OnLoadNewLevel != null) {OnLoadNewLevel.Invoke();}
	}

	public static void TriggerShowMessage(string msg)
	{
		if(onShowMessage != null) {onShowMessage.Invoke(msg);}
	}

	public static void TriggerShowSettings()
	{
		if(onShowSettings != null) {onShowSettings.Invoke();}
	}

	public static void TriggerHideSettings()
	{
		if(onHideSettings != null) {onHideSettings.Invoke();}
	}

	public static void TriggerUserSpecial()
	{
		if(OnUserSpecial != null) {OnUserSpecial.Invoke();}
	}

	public static void TriggerGameStart()
	{
		if(OnGameStart != null) {OnGameStart.Invoke();}
	}

	public static void TriggerGameContinue()
	{
		if(OnGameContinue != null) {OnGameContinue.Invoke();}
	}

	public static void TriggerLevelComplete()
	{
		if(OnLevelComplete != null) {OnLevelComplete.Invoke();}
	}

	public static void TriggerGameMoving()
	{
		if(OnGameMoving != null) {OnGameMoving.Invoke();}
	}
}
