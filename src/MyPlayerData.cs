/*
 * Keeps the player's progress and settings in static fields that mirror PlayerPrefs, so any script
 * can read them without a reference to this component. Awake fills every field through LoadData
 * and then sets Initialized; until then the fields hold the language defaults. Each property
 * setter stores its value under a fixed PlayerPrefs key, calls Save at once and logs through
 * MyTools.Log. The Abilities array holds up to four names, and AbilityCount decides how many of
 * them are written and read back. Start resets the per-run ability state, none of which is saved.
 */
using UnityEngine;

public class MyPlayerData : MonoBehaviour
{
    public static bool Initialized;

    private static int gems;
    private static int maxUnlockedLevel;
    private static int maxLevel;
    /// <summary>
    /// Created with four slots by LoadData or Start; only the first AbilityCount slots are stored
    /// and loaded, and the rest keep whatever the array already held.
    /// </summary>
    public static string[] Abilities; // player can have up to 4 abilities
	public static int ActiveAbility;
	public static float AbilitiesCoolDown;
	public static bool CanUseAbility;
	/// <summary>
	/// Backing field for AbilityCount, loaded from the "Ability Count" key.
	/// </summary>
	private static int abilityCount;
	public static bool HaveShield;
	public static bool HaveInvisibility;
	public static bool HaveSlow;
	public static bool HaveFreeze;
	public static Color OldColor;
	public static bool ShieldBlinking;

    public static int Score;
    private static string playerName;
    private static int bestScore;

    /// <summary>
    /// Stored as an int, 1 for true and 0 for false, because PlayerPrefs has no bool type.
    /// </summary>
    private static bool gpNeedToSave;
    private static int gpScore;

    void Awake()
    {
        // Data is loaded before the flag is set, so once Initialized reads true the static fields
        // already hold the stored values.
        LoadData();
        Initialized = true;
    }

    // Use this for initialization
    void Start()
    {
		// Awake on the same component runs first, and LoadData creates the array there, so this
		// normally keeps the loaded names instead of replacing them.
		if (Abilities == null) { Abilities = new string[4]; }
		// Active index, cooldown and use flag start fresh each time this component starts; no
		// setter saves them.
		ActiveAbility = 0;
		AbilitiesCoolDown = 5;
		CanUseAbility = false;

        MyTools.Log("MyPlayerData Class Initialized!");
    }

	/// <summary>
	/// The setter saves the count and then the first `value` slots as they are at that moment, so
	/// Abilities must be filled before assigning. For example, assigning 2 writes Abilities[0] to
	/// "Ability 1" and Abilities[1] to "Ability 2"; "Ability 3" and "Ability 4" keep old strings,
	/// which LoadData skips because the count is 2. A value of 0 or less saves only the count, and
	/// any value above 4 writes all four slots.
	/// </summary>
	public static int AbilityCount
	{
		get{ return abilityCount;}
		set{
			abilityCount = value;
			PlayerPrefs.SetInt("Ability Count", value);
			if (value >= 1){
				PlayerPrefs.SetString("Ability 1",Abilities[0]);
			}
			if (value >= 2){
				PlayerPrefs.SetString("Ability 2",Abilities[1]);
			}
			if (value >= 3){
				PlayerPrefs.SetString("Ability 3",Abilities[2]);
			}
			if (value >= 4){
				PlayerPrefs.SetString("Ability 4",Abilities[3]);
			}
			
			PlayerPrefs.Save();
			MyTools.Log("Abilities Saved!");
		}
	}

    /// <summary>
    /// Every assignment writes to disk at once, so `Gems += 5` reads the field, stores the sum and
    /// calls Save.
    /// </summary>
    public static int Gems
    {
        get { return gems; }
        set
        {
            gems = value;
            PlayerPrefs.SetInt("Gems", value);
            PlayerPrefs.Save();
            MyTools.Log("Current Gems Saved!");
        }
    }

    public static int MaxUnlockedLevel
    {
        get { return maxUnlockedLevel; }
        set
        {
            maxUnlockedLevel = value;
            PlayerPrefs.SetInt("Max Unlocked Level", value);
            PlayerPrefs.Save();
            MyTools.Log("Max Unlocked Level Saved!");
        }
    }

    public static int MaxLevel
    {
        get { return maxLevel; }
        set
        {
            maxLevel = value;
            PlayerPrefs.SetInt("Max Level", value);
            PlayerPrefs.Save();
            MyTools.Log("Player Max Level Saved!");
        }
    }

    public static string PlayerName
    {
        get { return playerName; }
        set
        {
            playerName = value;
            PlayerPrefs.SetString("Player Name", value);
            PlayerPrefs.Save();
            MyTools.Log("Player Name Saved!");
        }
    }

    public static int BestScore
    {
        get { return bestScore; }
        set
        {
            bestScore = value;
            PlayerPrefs.SetInt("Best Score", value);
            PlayerPrefs.Save();
            MyTools.Log("Best Score Saved!");
        }
    }

    /// <summary>
    /// True is stored as 1 and false as 0; LoadData turns the value back into a bool by comparing
    /// it with 1.
    /// </summary>
    public static bool GPNeedToSave
    {
        get { return gpNeedToSave; }
        set
        {
            gpNeedToSave = value;
            PlayerPrefs.SetInt("GP Need To Save", value == true ? 1 : 0);
            PlayerPrefs.Save();
            MyTools.Log("GP Need To Save Saved!");
        }
    }

    public static int GPScore
    {
        get { return gpScore; }
        set
        {
            gpScore = value;
            PlayerPrefs.SetInt("GP Score", value);
            PlayerPrefs.Save();
            MyTools.Log("GP Score Saved!");
        }
    }

    /// <summary>
    /// Each key falls back to a default when it is absent: 0 for the ints, "NoName" for the name
    /// and false for the flag. Calling this again reloads the stored values over the in-memory
    /// ones.
    /// </summary>
    public static void LoadData()
    {
        if (PlayerPrefs.HasKey("Gems")) { gems = PlayerPrefs.GetInt("Gems"); }
        else { gems = 0; }

        if (PlayerPrefs.HasKey("Max Unlocked Level")) { maxUnlockedLevel = PlayerPrefs.GetInt("Max Unlocked Level"); }
        else { maxUnlockedLevel = 0; }

        if (PlayerPrefs.HasKey("Max Level")) { maxLevel = PlayerPrefs.GetInt("Max Level"); }
        else { maxLevel = 0; }
		
		if (PlayerPrefs.HasKey("Ability Count")) { abilityCount = PlayerPrefs.GetInt("Ability Count"); }
		else { abilityCount = 0; }
	
		// Slots are read only up to the stored count, in the same key order that the AbilityCount
		// setter writes them.
		if (Abilities == null) { Abilities = new string[4]; }
		if (abilityCount >= 1)	{Abilities[0] = PlayerPrefs.GetString("Ability 1");}
		if (abilityCount >= 2)	{Abilities[1] = PlayerPrefs.GetString("Ability 2");}
		if (abilityCount >= 3)	{Abilities[2] = PlayerPrefs.GetString("Ability 3");}
		if (abilityCount >= 4)	{Abilities[3] = PlayerPrefs.GetString("Ability 4");}	
		

        if (PlayerPrefs.HasKey("Player Name")) { playerName = PlayerPrefs.GetString("Player Name"); }
        else { playerName = "NoName"; }

        if (PlayerPrefs.HasKey("Best Score")) { bestScore = PlayerPrefs.GetInt("Best Score"); }
        else { bestScore = 0; }

        // Any stored number other than 1 reads as false.
        if (PlayerPrefs.HasKey("GP Need To Save")) { gpNeedToSave = PlayerPrefs.GetInt("GP Need To Save") == 1 ? true : false; }
        else { gpNeedToSave = false; }

        if (PlayerPrefs.HasKey("GP Score")) { gpScore = PlayerPrefs.GetInt("GP Score"); }
        else { gpScore = 0; }
    }

    /// <summary>
    /// These overloads write any key without touching the static fields, so saving a key a property
    /// also uses, such as "Gems", changes only the stored value until LoadData runs again.
    /// </summary>
    public static void SaveData(string key, string val)
    {
        PlayerPrefs.SetString(key, val);
        PlayerPrefs.Save();
        MyTools.Log("Saved " + key + " : " + val);
    }

    public static void SaveData(string key, int val)
    {
        PlayerPrefs.SetInt(key, val);
        PlayerPrefs.Save();
        MyTools.Log("Saved " + key + " : " + val);
    }

    public static void SaveData(string key, bool val)
    {
        // Uses the same 1/0 encoding as GPNeedToSave, so the value reads back with GetInt compared
        // to 1.
        PlayerPrefs.SetInt(key, val == true ? 1 : 0);
        PlayerPrefs.Save();
        MyTools.Log("Saved " + key + " : " + val);
    }

    public static void SaveData(string key, float val)
    {
        PlayerPrefs.SetFloat(key, val);
        PlayerPrefs.Save();
        MyTools.Log("Saved " + key + " : " + val);
    }
}
