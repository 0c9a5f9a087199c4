/*
 * Runs a twelve-slot skin shop in which each playGroup entry shows its state through Buy, Select,
 * Selected and Spendcoin children. Ownership is saved in PlayerPrefs as BuyItem plus the index,
 * and the chosen slot as PlaySelected. Awake rebuilds the states from those keys, purchases spend
 * GlobalValue.Coin or fall back to a video request through Service, and Update copies the coin
 * total to coinText every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager_Rolling : MonoBehaviour {
    public static ShopManager_Rolling instance;

    private Transform play; //item的transform
    public Transform[] playGroup;

    public Text coinText; //金币数
    private Text spendcoin; //购买所花钱
    private Transform buy; //购买按钮
    private Transform select; //选择按钮
    private Transform selected; //已选择按钮

    public Service service; //服务脚本

    public GameObject videoReward;

    private int playSelected;


    // Use this for initialization
    private void Awake () {
        instance = this;

        // playGroup must hold at least 12 entries, or this loop throws; slots that are not owned
        // keep the state they were created with.
        for (int i = 0; i < 12; i++) { //初始化
            int buyItem = PlayerPrefs.GetInt ("BuyItem" + i, 0);
            if (buyItem == 1) {
                UnSelectItem (i);
            }
        }

        playSelected = PlayerPrefs.GetInt ("PlaySelected", 0);
        // Both branches mark the saved slot Selected; the else branch also shows slot 0 as Select,
        // treating it as owned even when BuyItem0 was never saved.
        if (playSelected == 0) {
            SelectItem (playSelected);
        } else {
            SelectItem (playSelected);
            UnSelectItem (0);
        }
    }

    private void Start () {
        if (GlobalValue.VideoAppear == 1) {
            videoReward.SetActive (true);
        } else {
            videoReward.SetActive (false);
        }
    }

    public void SelectItem (int item) { //选择的界面状态
        Transform play = playGroup[item];
        play.Find ("Buy").gameObject.SetActive (false);
        play.Find ("Select").gameObject.SetActive (false);
        play.Find ("Selected").gameObject.SetActive (true);
        play.Find ("Spendcoin").gameObject.SetActive (false);
    }

    public void UnSelectItem (int item) { //未选择的界面状态
        Transform play = playGroup[item];
        play.Find ("Buy").gameObject.SetActive (false);
        play.Find ("Select").gameObject.SetActive (true);
        play.Find ("Selected").gameObject.SetActive (false);
        play.Find ("Spendcoin").gameObject.SetActive (false);
    }

    public void ShopItemBuy (int item) {

        play = playGroup[item];
        spendcoin = play.Find ("Spendcoin").GetComponent<Text> ();

        // The price is parsed from the label text, so that text must be a number; for example, 150
        // coins against a price of 100 leaves 50.
        if (GlobalValue.Coin >= int.Parse (spendcoin.text)) { //购买按钮状态
            buy = play.Find ("Buy");
            select = play.Find ("Select");
            selected = play.Find ("Selected");
            buy.gameObject.SetActive (false);
            select.gameObject.SetActive (true);
            spendcoin.gameObject.SetActive (false);
            selected.gameObject.SetActive (false);
            GlobalValue.Coin -= int.Parse (spendcoin.text);
            PlayerPrefs.SetInt ("BuyItem" + item, 1);
        } else if (GlobalValue.VideoAppear == 1) {
            Service.order_num3 = item;
            service.CallVideo (4);
        } else {
            service.CallShowToast ("金币不足"); //显示文字提示
        }

    }

    /// <summary>
    /// Makes the same state change and ownership save as a successful purchase, but with no coin
    /// check or deduction.
    /// </summary>
    public void ShopItemVideo (int item) {
        play = playGroup[item];
        spendcoin = play.Find ("Spendcoin").GetComponent<Text> ();
        buy = play.Find ("Buy");
        select = play.Find ("Select");
        selected = play.Find ("Selected");
        buy.gameObject.SetActive (false);
        select.gameObject.SetActive (true);
        spendcoin.gameObject.SetActive (false);
        selected.gameObject.SetActive (false);
        PlayerPrefs.SetInt ("BuyItem" + item, 1);
    }

    public void ShopItemSelect (int item) { //选择
        // The old slot is read back before the new index is saved, so it reverts to Select;
        // picking the same slot again still ends Selected because SelectItem runs second.
        UnSelectItem (PlayerPrefs.GetInt ("PlaySelected", 0));

        SelectItem (item);

        PlayerPrefs.SetInt ("PlaySelected", item);
    }

    private void Update () {
        coinText.text = GlobalValue.Coin.ToString ();
    }

    public void VideoReward () {
        service.CallVideo (5);
    }
}
