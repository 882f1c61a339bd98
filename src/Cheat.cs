/*
 * Developer cheat panel: it registers with MTCheat on Awake and shows its entry button only while
 * authorized. Its UI handlers grant currency through User with the Cheat source, or switch the
 * ServerTime endpoint between two fixed addresses.
 */
using UnityEngine;
using QuabeRex;

public class Cheat : MonoBehaviour, MTCheatListener {
	public GameObject enterButton;
	public GameObject cheatBox;
    
	public Cheat() {
	}

	/// <summary>
	/// Any authorization change closes the box; the entry button then follows the new state.
	/// </summary>
	void MTCheatListener.OnAuthorChanged(bool authorized) {
    	Debug.Log("Cheat\tOnAuthorChanged\tauthorized=" + authorized);
		cheatBox.SetActive(false);
		enterButton.SetActive(authorized);
	}

    void Awake() {
		// Registered in Awake, so the listener is in place before any Start runs.
		MTCheat.Instance.AddListener(this);
		// here assign user id for cheating
		MTCheat.Instance.UserId = Tracker.Instance.TrackId;
    }
    
    public void ShowCheat() {
		enterButton.SetActive(false);
		cheatBox.SetActive(true);
    }
    
    public void CloseCheat() {
		enterButton.SetActive(true);
		cheatBox.SetActive(false);
    }

    public void AddCoin() {
        User user = User.Instance;
        // The coin amount equals the cost in the hero config entry for the user's current hero
        // level.
        LevelInfo info = Config.Get<HeroConfig>().GetLevelInfo(user.HeroLevel);
        user.GetAwardsWithCheckNoticeBox(new SystemItem(SystemItemType.Coin, info.cost), GotGoodsSourceVia.Cheat);
    }

    public void AddDiamond() {
        User.Instance.GetAwardsWithCheckNoticeBox(new SystemItem(SystemItemType.Diamond, 999), GotGoodsSourceVia.Cheat);
    }

    public void AddHeart() { 
        User.Instance.GetAwardsWithCheckNoticeBox(new SystemItem(SystemItemType.Heart, 3), GotGoodsSourceVia.Cheat);
    }

    public void AddPiece() {
        User.Instance.GetAwardsWithCheckNoticeBox(new SystemItem(SystemItemType.WeaponPiece, 9999), GotGoodsSourceVia.Cheat);
    }

    public void UseCheatServerTime() {
        // 正式服务器不可用 
        ServerTime.Instance.ServerURL = "http://dev-time.example:8085/time";
    }

    public void UseNormalServerTime() {
        ServerTime.Instance.ServerURL = "https://api-time.example/time";
    }
}
