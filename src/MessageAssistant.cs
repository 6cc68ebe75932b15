/*
 * Keeps a mailbox of item messages in PlayerPrefs as one string of "message,count,type;" records,
 * parses it into m_Message, and shows a count badge and the message list. Receiving an entry adds
 * its items to the profile and removes it by list index. It then saves, reloads so the indices are
 * renumbered, and rebuilds the list UI. A treasure entry instead opens the treasure page, whose
 * callback replaces it with a one-item diamond message. LoginRewardGet opens the first treasure
 * only when the ad manager for the current language reports loaded and m_IsFirstLoad is set.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.Analytics;
using AutoLocalization;

/// <summary>
/// One mailbox entry. m_listNumber is its position in m_Message at the last load and is the index
/// passed to RemoveAt, so it is valid only until the list is reloaded.
/// </summary>
public class ItemMessage {
    //表示したいメッセージ:80文字ほど
    public string message;

    //アイテムの数：改変の可能性？
    public int m_itemnum;
    
    //アイテム：珍しい物はないかな
    public ItemType m_type;

    //リストの番号
    public int m_listNumber;

    public ItemMessage(string _message, int _number, ItemType _type, int _listNumber) {
        message = _message;
        m_itemnum = _number;
        m_type = _type;
        m_listNumber = _listNumber;
    }

    //デバック用
    public void DebugPrint() {
        Debug.Log(message + " " + m_itemnum + " " + m_type);
    }
}

public class MessageAssistant : MonoBehaviour {
    
    /// <summary>
    /// Holds the whole mailbox; messages must not contain ',' or ';', which separate fields and
    /// records.
    /// </summary>
    private const string MESSAGE_SAVE_KEY = "MESSAGE_SAVE";
    public static MessageAssistant main;

    [HideInInspector]
    public MessageWindow m_MessageWindow;
    private MessageInform m_MessageInform;
    public Sprite[] m_ItemSprites;
    private RewardTreasure m_RewardTreasure;
    public MessageParent m_MessageParent;
    UnityAdManager m_UnityAd;
    MaioInitializer m_Maio;

    private ItemType m_LocalType;
    private int m_LocalCount;

    /// <summary>
    /// Rebuilt from PlayerPrefs by every LoadMessageBox, keeping the stored order.
    /// </summary>
    private List<ItemMessage> m_Message = new List<ItemMessage>();

    //ログインボーナスは広告の前に取得する
    public bool m_IsFirstLoad;

    // Use this for initialization
    void Awake() {
        main = this;
    }

    void Start() {
        //setmessageされる前にロードされる可能性があるから暴発対策
        Invoke("LoadMessageBox", 1.0f);
        // Only the ad manager of the language at start is looked up; LoginRewardGet looks up the
        // other after a language change.
        if(LocalizationData.Entity.CurrentLanguage == AvailableLanguage.Japanese) {
            m_Maio = FindObjectOfType<MaioInitializer>().GetComponent<MaioInitializer>();
        } else {
            m_UnityAd = FindObjectOfType<UnityAdManager>().GetComponent<UnityAdManager>();
        }
    }

    /// <summary>指定した文字列、アイテム数、アイテム種類をセットする</summary>
    public void SetMessageBox(string _message, int _itemnum, ItemType _type) {
        // Appends one record to the stored string, then reloads so that m_Message and the badge
        // include it at the end of the list.
        string temp = PlayerPrefs.GetString(MESSAGE_SAVE_KEY, string.Empty);
        string save = _message + "," + _itemnum.ToString() + "," + (int)_type + ";";
        temp += save;

        PlayerPrefs.SetString(MESSAGE_SAVE_KEY, temp);

        //セットしたら自動的に読み込みまで行う
        LoadMessageBox();
    }

    /// <summary>メッセージボックスのリスト引き出し</summary>
    public void LoadMessageBox() {
        m_Message.Clear();
        // A trailing ';' leaves an empty last piece: "A,1,0;B,2,1;" splits into "A,1,0", "B,2,1"
        // and "", and the check below skips the empty one.
        string[] _message = PlayerPrefs.GetString(MESSAGE_SAVE_KEY, string.Empty).Split(new char[] { ';' });

        int count = 0;
        foreach (string temp in _message) {
            string[] fragment = temp.Split(new char[] { ',' });
            if (fragment[0] == string.Empty) {
                continue;
            }

            //追加したときにnullにならないように
            m_Message.Add(new ItemMessage(fragment[0]
                                          , int.Parse(fragment[1])
                                          , (ItemType)System.Enum.ToObject(typeof(ItemType), int.Parse(fragment[2]))
                                          , count));
            // count rises only for kept records, so list numbers match positions in m_Message.
            count++;
        }

        UpdateMessageInform();
    }

    private void UpdateMessageInform() {
        if(m_MessageInform == null) {
            // If no MessageInform exists yet, nothing is cached and the next load tries again.
            if(!FindObjectOfType<MessageInform>()) {
                return;
            }
            m_MessageInform = FindObjectOfType<MessageInform>().GetComponent<MessageInform>();
        }

        if(m_Message.Count == 0) {
            m_MessageInform.SetActive(false);
        } else {
            m_MessageInform.SetActive(true);
            m_MessageInform.SetCount(m_Message.Count);
        }
    }

    public void SaveMessageBox() {
        // Rewrites the whole string from m_Message, so removals made in memory persist only once
        // this runs.
        string temp = string.Empty;

        foreach (ItemMessage item in m_Message) {
            temp += item.message + ",";
            temp += item.m_itemnum.ToString() + ",";
            temp += (int)item.m_type + ";";
        }
        PlayerPrefs.SetString(MESSAGE_SAVE_KEY, temp);
    }

    //引数で得たitemを一個づつ加算するメソッド
    private void AddItem(ItemType _type, int _itemnum) {
        // cherry adds to "seed" and to the event count, and diamond adds to "crown". treasure
        // changes nothing here, but the inventory is still saved and the counters refreshed.
        switch (_type) {
            case ItemType.cherry:
                //ポン
                ProfileAssistant.main.local_profile["seed"] += _itemnum;
                //ミッションの達成条件にもなる
                UserAssistant.main.AddEventCount(_itemnum);
                break;
            case ItemType.diamond:
                //王冠のかけら
                ProfileAssistant.main.local_profile["crown"] += _itemnum;
                break;
            case ItemType.treasure:
                //宝箱は保存がいらないのでここにはいない
                break;
        }

        //セーブ
        ProfileAssistant.main.SaveUserInventory();
        //アイテムリストの更新用
        ItemCounter.RefreshAll();

    }

    public void EnterTreasure() {
        UIAssistant.main.ShowPage("RewardTreasure");
        // The RewardTreasure is found once, after the page is shown, and reused afterwards.
        if (m_RewardTreasure == null) {
            m_RewardTreasure = FindObjectOfType<RewardTreasure>().GetComponent<RewardTreasure>();
        }
    }

    public void LoginRewardGet() {
        // The ad manager is chosen by the current language again, and is looked up here if Start
        // found the other one.
        if (LocalizationData.Entity.CurrentLanguage == AvailableLanguage.Japanese) {
            if (m_Maio == null) {
                m_Maio = FindObjectOfType<MaioInitializer>().GetComponent<MaioInitializer>();
            }
            if (!m_Maio.GetIsLoad()) {
                Debug.Log("dont get load");
                return;
            }
        } else {
            if (m_UnityAd == null) {
                m_UnityAd = FindObjectOfType<UnityAdManager>().GetComponent<UnityAdManager>();
            }
            if (!m_UnityAd.GetIsLoad()) {
                Debug.Log("dont get load");
                return;
            }
        }
        
        // Reached only once the ad is loaded. Clearing the flag below makes later calls stop here
        // until it is set again.
        if (!m_IsFirstLoad) {
            Debug.Log("ログインボーナスなし");
            return;
        }
        Debug.Log("ログインボーナスあり");
        m_IsFirstLoad = false;
        LoadMessageBox();
        EnterTreasure();
        // Only the first treasure entry is handed over; if there is no treasure, the page opens
        // with no SetTreasure call.
        foreach (ItemMessage item in m_Message) {
            if (item.m_type == ItemType.treasure) {
                m_RewardTreasure.SetTreasure(DirectOpenTreasure, item.m_listNumber);
                break;
            }
        }
    }

    public void OpenTreasure(int _listNumber) {
        
        // SetMessageBox appends the diamond message at the end before the treasure is removed, so
        // _listNumber still points at the treasure. For example, with a treasure at 1 in a list of
        // 3, the crown becomes index 3, RemoveAt(1) drops the treasure, and the reload renumbers
        // the crown to 2.
        UIAssistant.main.AddPageHistory("LevelList");
        SetMessageBox(LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageTreasureHead) +
                      " " +
                      LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageCrown), 1, ItemType.diamond);
        EnterMessage(m_ItemSprites[(int)ItemType.diamond], 0, LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageBoxGetCrown) + "\n" +
                                                               LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageBoxCheckBox));

        m_Message.RemoveAt(_listNumber);
        SaveMessageBox();
        // Reloading renumbers every m_listNumber before the boxes are rebuilt with ReceiveItem.
        LoadMessageBox();
        m_MessageParent.Reset();
        foreach (ItemMessage item in m_Message) {
            m_MessageParent.CreateMessageBox(m_ItemSprites[0], item, ReceiveItem);
        }

        //メッセージボックスにアイテムをたす
        ProfileAssistant.main.SaveUserInventory();
        ItemCounter.RefreshAll();

        //ランキング類追加がやってきた
        Analytics.CustomEvent("OpenTreasure", new Dictionary<string, object> { { "Open", true } });
    }

    public void DirectOpenTreasure(int _listNumber) {
        // Same flow as OpenTreasure, but it returns to the login bonus page and finds
        // MessageParent if it is not set yet.
        UIAssistant.main.AddPageHistory("LoginBonusPanel");
        SetMessageBox(LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageTreasureHead) +
                      " " +
                      LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageCrown), 1, ItemType.diamond);
        EnterMessage(m_ItemSprites[(int)ItemType.diamond], 0, LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageBoxGetCrown) + "\n" +
                                                               LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageBoxCheckBox));

        m_Message.RemoveAt(_listNumber);
        SaveMessageBox();
        LoadMessageBox();
        if (m_MessageParent == null) {
            m_MessageParent = FindObjectOfType<MessageParent>();
        }
        m_MessageParent.Reset();
        foreach (ItemMessage item in m_Message) {
            m_MessageParent.CreateMessageBox(m_ItemSprites[0], item, ReceiveItem);
        }

        //メッセージボックスにアイテムをたす
        ProfileAssistant.main.SaveUserInventory();
        ItemCounter.RefreshAll();

        //ランキング類追加がやってきた
        Analytics.CustomEvent("OpenTreasure", new Dictionary<string, object> { { "Open", true } });
    }
    
    public void ReceiveItem(ItemType _type, int _itemnum, int _listNumber) {
        // A treasure is neither granted nor removed here; OpenTreasure does that once the treasure
        // page calls back with the same list number.
        if (_type != ItemType.treasure) {
            AddItem(_type, _itemnum);
        } else {
            EnterTreasure();
            m_RewardTreasure.SetTreasure(OpenTreasure, _listNumber);
            return;
        }
        EnterMessage(m_ItemSprites[(int)_type], _itemnum, GetItemName((int)_type) + LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageBoxWo));

        // Items are granted and the message shown before the entry is removed. The reload
        // afterwards gives the rebuilt boxes indices that match the new list.
        m_Message.RemoveAt(_listNumber);

        SaveMessageBox();
        LoadMessageBox();
        m_MessageParent.Reset();
        foreach (ItemMessage item in m_Message) {
            m_MessageParent.CreateMessageBox(m_ItemSprites[0], item, ReceiveItem);
        }

        ProfileAssistant.main.SaveUserInventory();
        ItemCounter.RefreshAll();
    }

    //すべての入手に仕えるようにしました
    public void AllReceiveItem() {
        //listにまだデータが詰まっているなら実行
        if (m_Message.Count == 0) {
            string message = LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_NotMoreReceived);
            EnterMessage(m_ItemSprites[0], 0, message);
            return;
        }

        //宝箱しかない状態の時
        bool isOnlyTreasure = true;
        // isOnlyTreasure stays true only if every entry is a treasure.
        foreach (ItemMessage item in m_Message) {
            if (item.m_type != ItemType.treasure) {
                isOnlyTreasure = false;
            }
        }

        // Checked after the empty test, so a mailbox holding only treasures shows the same
        // "nothing more" message.
        if (isOnlyTreasure) {
            string message = LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_NotMoreReceived);
            EnterMessage(m_ItemSprites[0], 0, message);
            return;
        }

        // Counts are summed per type, indexed by the type's integer value, so every ItemType value
        // must be below the number of values. For example, cherry messages of 100 and 50 give one
        // AddItem of 150 and one message window.
        int[] itemList = new int[System.Enum.GetValues(typeof(ItemType)).Length];
        foreach (ItemMessage item in m_Message) {

            //宝箱は貰えないよ
            if (item.m_type == ItemType.treasure) {
                continue;
            }

            itemList[(int)item.m_type] += item.m_itemnum;
        }

        EnterMessage(m_ItemSprites[0], 0, LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageBoxGetAll));
        // Types with a zero total are skipped, so only the types actually granted get a message.
        for (int i = 0; i < itemList.Length; i++) {
            if (itemList[i] == 0) {
                continue;
            }
            AddItem((ItemType)System.Enum.ToObject(typeof(ItemType), i), itemList[i]);

            EnterMessage(m_ItemSprites[i], itemList[i], GetItemName(i) + LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageBoxWo));
        }

        //宝箱以外消してる
        for(int i = 0; i < m_Message.Count; i++) {
            if (m_Message[i].m_type != ItemType.treasure) {
                m_Message.RemoveAt(i);
                i--;
            }
        }

        SaveMessageBox();
        LoadMessageBox();
        m_MessageParent.Reset();
        foreach (ItemMessage item in m_Message) {
            m_MessageParent.CreateMessageBox(m_ItemSprites[0], item, ReceiveItem);
        }

        ItemCounter.RefreshAll();
        ProfileAssistant.main.SaveUserInventory();
    }

    private string GetItemName(int _num) {
        string name = string.Empty;
        // A value without a case returns an empty name.
        switch ((ItemType)System.Enum.ToObject(typeof(ItemType), _num)) {
            case ItemType.cherry:
                name = LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessagePon);
                break;
            case ItemType.diamond:
                name = LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageCrown);
                break;
            case ItemType.treasure:
                name = LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageTreasure);
                break;
        }
        return name;
    }

    public IEnumerator EnterMessageRoutine(Sprite _sprite, int _itemnumber, string _message) {
        UIAssistant.main.ShowPage("MessageWindow");
        // yield return 0 waits a frame while CPanel.uiAnimation is above zero, so the window is
        // filled after the page transition.
        while (CPanel.uiAnimation > 0) {
            yield return 0;
        }

        if (m_MessageWindow == null) {
            m_MessageWindow = FindObjectOfType<MessageWindow>().GetComponent<MessageWindow>();
        }

        //ロード生成
        m_MessageWindow.CreateMessage(_sprite, _itemnumber, _message);
    }

    public void EnterMessage(Sprite _sprite, int _itemnumber, string _message) {
        // Each call starts its own coroutine, so AllReceiveItem starts several in the same frame.
        StartCoroutine(EnterMessageRoutine(_sprite, _itemnumber, _message));
    }

    public void DebugSetMessage() {
        //一応送るmessageは50文字？100文字？使いそうな気はする
        SetMessageBox("[デバック] 宝箱", 1, ItemType.treasure);
    }

    public void DebugSetSeed() {
        SetMessageBox("[デバック] ポン", 100, ItemType.cherry);
    }

    /// <summary>
    /// メッセージボックスを開く
    /// </summary>
    public void EnterMessageBox() {
        StartCoroutine(EnterMessageBoxRoutine());
    }

    /// <summary>
    /// メッセージボックを開くコルーチン
    /// メッセージ保存はＰＰなので複数になって表よしではあっても値渡しは無理そう 
    /// </summary>
    public IEnumerator EnterMessageBoxRoutine() {
        UIAssistant.main.ShowPage("MessageBox");
        while (CPanel.uiAnimation > 0) {
            yield return 0;
        }

        if (m_MessageParent == null) {
            m_MessageParent = FindObjectOfType<MessageParent>();
        }

        // The list is reloaded from PlayerPrefs before the rebuild, so the boxes show the stored
        // entries with current list numbers.
        LoadMessageBox();
        m_MessageParent.Reset();
        foreach(ItemMessage item in m_Message) {
            m_MessageParent.CreateMessageBox(m_ItemSprites[0], item, ReceiveItem);
        }

        // The camera moves to y 20 only after the list is built.
        GameCamera.main.transform.position = new Vector3(0, 20f, -10);
    }
}
