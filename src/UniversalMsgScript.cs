/*
 * Runs one popup dialog that is driven by title strings. A message event from MyEventManager turns
 * the object on and calls ShowMessage. ShowMessage matches the title to set the text, the title
 * colour and the visible buttons: notices show OK alone, and confirmations show Yes and No and
 * record BuyMode. Yes first runs a network test and then acts on BuyMode by starting a purchase,
 * checking a restore or raising the store event. No and OK only hide the dialog.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;
using static DORVANEX;

public class UniversalMsgScript : MonoBehaviour
{
    public Button OkButton; // Only ok button will show up!
    public Button YesButton; // BOTH YES and NO buttons WILL show up!
    public Button NoButton;

    public Text TitleText;
    public Text MsgText;

    /// <summary>
    /// Set only by confirmation titles; OK-only notices leave it as it was, so it holds the last
    /// confirmation shown.
    /// </summary>
    private string BuyMode;

    static Dictionary<string, int> messages_en_na;
    
    static Dictionary<string, int> messages_es_sp;

	void OnDestroy()
	{
		MyEventManager.onShowMessage -= HandleonShowMessage;
	}
	
	/// <summary>
	/// The handler is added in Awake and removed in OnDestroy, which keeps the static event from
	/// calling a destroyed dialog. Awake runs only once the object is first active, so a dialog
	/// that starts inactive hears no messages until it is activated.
	/// </summary>
	void Awake()
	{
		MyEventManager.onShowMessage += HandleonShowMessage;
	}

	void HandleonShowMessage (string Msg)
	{
		// The object is turned on before its content is filled; ShowMessage turns it on again at
		// the end.
		if (!this.gameObject.activeSelf)
		{
			this.gameObject.SetActive(true);
		}

		ShowMessage(Msg);
	}
	
	void Start()
    {

    }

    void Update()
    {

    }

    void FixedUpdate()
    {

    }

    public void YesButtonPressed()
    {
        // When the network test fails, the dialog stays open and switches to CONNECTION ERROR,
        // which hides Yes and No; BuyMode is left unchanged.
        if (MyNetwork.NetworkTest())
        {
            // Each mode maps to an item index: NO-ADS uses 1, PACKOFGEMS 2, SACKOFGEMS 3 and
            // BARRELOFGEMS 4. RESTORE checks index 1, the same index NO-ADS buys.
            switch (BuyMode)
            {
                case "PACKOFGEMS":
                    { iMyIAB.BuyItem(2); break; }
                case "SACKOFGEMS":
                    { iMyIAB.BuyItem(3); break; }
                case "BARRELOFGEMS":
                    { iMyIAB.BuyItem(4); break; }
                case "NO-ADS":
                    { iMyIAB.BuyItem(1); break; }
                case "RESTORE":
                    {
                        // The dialog is reused to show the restore result, and return skips the
                        // SetActive(false) below so that result stays visible.
                        if (iMyIAB.CheckItem(1)) { MyGameData.GameHaveAds = false; ShowMessage("PURCHASE RESTORED!"); }
                        else { ShowMessage("NO PURCHASE FOUND!"); }
                        return;
                    }
                case "STORE":
                    {
                        // STORE does not buy anything; it only raises the store event and then
                        // hides the dialog.
                        MyEventManager.TriggerShowStore();
                        break;
                    }
                default:
                    {
                        // Reached when BuyMode is null or unrecognised, for example when Yes is
                        // pressed before any confirmation was shown; the dialog still hides.
                        MyTools.Log("Something wrong with code! Check for any bugs!");
                        break;
                    }
            }

            this.gameObject.SetActive(false);
        }
        else
        { ShowMessage("CONNECTION ERROR!"); }
    }

    public void NoButtonPressed()
    {
        this.gameObject.SetActive(false);
    }

    public void OkButtonPressed()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// The title must match a case exactly, including capitals and punctuation. An unknown title
    /// leaves the previous text and buttons as they were but still activates the dialog. For
    /// example, "PURCHASE NO-ADS!" sets a yellow title, shows Yes and No and sets BuyMode to
    /// "NO-ADS", so Yes then calls BuyItem(1).
    /// </summary>
    public void ShowMessage(string TitleMsg)
    {
        switch (TitleMsg)
        {
            case "CONNECTION ERROR!":
                {
                    TitleText.text = TitleMsg;
                    TitleText.color = Color.red;
                    MsgText.text = "Not connected to\nnetwork!  Please make\nsure you are connected\nto WIFI or 3G to enable\nGAME CENTER and\nFACE BOOK!";

                    OkButton.gameObject.SetActive(true);
                    YesButton.gameObject.SetActive(false);
                    NoButton.gameObject.SetActive(false);

                    break;
                }
            case "BUY PACK OF GEMS!":
                {
                    TitleText.text = TitleMsg;
                    TitleText.color = Color.green;
                    MsgText.text = "Are you sure\nyou want to buy\na Pack of GEMS?";

                    OkButton.gameObject.SetActive(false);
                    YesButton.gameObject.SetActive(true);
                    NoButton.gameObject.SetActive(true);

                    BuyMode = "PACKOFGEMS";
                    break;
                }
            case "BUY SACK OF GEMS!":
                {
                    TitleText.text = TitleMsg;
                    TitleText.color = Color.green;
                    MsgText.text = "Are you sure\nyou want to buy\na Sack of GEMS?";

                    OkButton.gameObject.SetActive(false);
                    YesButton.gameObject.SetActive(true);
                    NoButton.gameObject.SetActive(true);

                    BuyMode = "SACKOFGEMS";
                    break;
                }
            case "BUY BARREL OF GEMS!":
                {
                    TitleText.text = TitleMsg;
                    TitleText.color = Color.green;
                    MsgText.text = "Are you sure\nyou want to buy\na Barrel of GEMS?";

                    OkButton.gameObject.SetActive(false);
                    YesButton.gameObject.SetActive(true);
                    NoButton.gameObject.SetActive(true);

                    BuyMode = "BARRELOFGEMS";
                    break;
                }
            case "PURCHASE GEMS!":
                {
                    TitleText.text = TitleMsg;
                    TitleText.color = Color.green;
                    MsgText.text = "You don't have enough\nGEMS to redeem this\nPower-Up, do you\nwant to buy extra\nGEMS?";

                    OkButton.gameObject.SetActive(false);
                    YesButton.gameObject.SetActive(true);
                    NoButton.gameObject.SetActive(true);

                    // Unlike the other gem confirmations, this title sends Yes to the store
                    // instead of buying a gem item.
                    BuyMode = "STORE";
                    break;
                }
            case "PURCHASE NO-ADS!":
                {
                    TitleText.text = TitleMsg;
                    TitleText.color = Color.yellow;
                    MsgText.text = "Do you really want\nto buy the No-Ads\nVersion of the game\nfor continuous fun\nand no interruptions?";

                    OkButton.gameObject.SetActive(false);
                    YesButton.gameObject.SetActive(true);
                    NoButton.gameObject.SetActive(true);

                    BuyMode = "NO-ADS";
                    break;
                }
            case "CHECK AND RESTORE!":
                {
                    TitleText.text = TitleMsg;
                    TitleText.color = Color.yellow;
                    MsgText.text = "Do you want to\ncheck if there are\nany previous purchases\nmade from this\ngame?";

                    OkButton.gameObject.SetActive(false);
                    YesButton.gameObject.SetActive(true);
                    NoButton.gameObject.SetActive(true);

                    BuyMode = "RESTORE";
                    break;
                }
            // Shown by YesButtonPressed after a successful restore check, or by any message event
            // with this title.
            case "PURCHASE RESTORED!":
                {
                    TitleText.text = TitleMsg;
                    TitleText.color = Color.yellow;
                    MsgText.text = "Previous purchase\nsuccessfully restored.\nThank you!";

                    OkButton.gameObject.SetActive(true);
                    YesButton.gameObject.SetActive(false);
                    NoButton.gameObject.SetActive(false);

                    break;
                }

            case "NO PURCHASE FOUND!":
                {
                    TitleText.text = TitleMsg;
                    TitleText.color = Color.yellow;
                    MsgText.text = "There are no records\nof any previous\npurchase found.";

                    OkButton.gameObject.SetActive(true);
                    YesButton.gameObject.SetActive(false);
                    NoButton.gameObject.SetActive(false);

                    break;
                }
            case "FB NOTIFICATION!":
                {
                    TitleText.text = TitleMsg;
                    TitleText.color = Color.yellow;
                    MsgText.text = "You are already\nsigned in on\nFACEBOOK.";

                    OkButton.gameObject.SetActive(true);
                    YesButton.gameObject.SetActive(false);
                    NoButton.gameObject.SetActive(false);
                    break;
                }
            default:
                break;
        }

        // The dialog is activated after its content is set, and this happens for every title,
        // including ones that match no case.
        this.gameObject.SetActive(true);
    }
}
