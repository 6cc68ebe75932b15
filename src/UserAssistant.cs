/*
 * Keeps the local player's identity in PlayerPrefs and wraps NCMB user calls. On Start it stores a
 * new UUID only if none is saved, generating a dashless GUID and retrying while IsSetUUIDonServer
 * reports that value in the RANKING class. Login, signup and logout change the in-memory player
 * name only from their success callbacks. It also reads and adds to an event counter whose
 * PlayerPrefs key comes from RankingAssistant.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NCMB;

public class UserAssistant : MonoBehaviour
{
    public static UserAssistant main;

    private string currentPlayerName;

    private const string PLAYER_NAME_KEY = "PLAYER_NAME";

    private const string PLAYER_UUID_KEY = "PLAYER_UUID";

    void Awake()
    {
        main = this;
    }

    private void Start()
    {
        StartLogin();
    }

    private void StartLogin()
    {
        if (!IsGetUUID()){
            SetUUID(CreateUUID());
        }
    }

    public void DebugCreateHuman()
    {
        Debug.Log("UUID :" + GetUUID());
        Debug.Log("Player : " + GetPlayerName());
    }

    /// <summary>
    /// Uses the literal held by PLAYER_NAME_KEY, as the UUID methods do with PLAYER_UUID_KEY, so
    /// each key must be changed in every place together.
    /// </summary>
    public bool IsPlayerName()
    {
        return PlayerPrefs.HasKey("PLAYER_NAME");
    }

    public void SetPlayerName(string _name)
    {
        PlayerPrefs.SetString("PLAYER_NAME", _name);
    }

    public string GetPlayerName()
    {
        return PlayerPrefs.GetString("PLAYER_NAME", string.Empty);
    }

    public string CreateUUID()
    {
        // Removing the dashes from Guid.ToString() leaves 32 hex characters.
        string uuid = Guid.NewGuid().ToString().Replace("-", string.Empty);
        while (IsSetUUIDonServer(uuid))
        {
            uuid = Guid.NewGuid().ToString().Replace("-", string.Empty);
        }
        return uuid;
    }

    public string GetUUID()
    {
        return PlayerPrefs.GetString("PLAYER_UUID");
    }

    public void SetUUID(string _id)
    {
        PlayerPrefs.SetString("PLAYER_UUID", _id);
    }

    public bool IsGetUUID()
    {
        return PlayerPrefs.HasKey("PLAYER_UUID");
    }

    public bool IsSetUUIDonServer(string _id)
    {
        // fetchOn starts false and only the FindAsync callback can set it, to true when the query
        // returns at least one object with no error.
        bool fetchOn = false;
        NCMBQuery<NCMBObject> objQuery = new NCMBQuery<NCMBObject> ("RANKING");
        objQuery.WhereEqualTo("UUID", _id);
        objQuery.FindAsync((List<NCMBObject> objList ,NCMBException e) => {
           if (e == null) {
               fetchOn = objList != null && objList.Count > 0;
           }
         });
        return fetchOn;
    }

    /// <summary>
    /// currentPlayer() stays null until a login or signup callback succeeds; a failed call leaves
    /// the previous value.
    /// </summary>
    public void logIn(string id, string pw)
    {
        NCMBUser.LogInAsync(id, pw,
                    (NCMBException e) => {
                        if (e == null) {
                            currentPlayerName = id;
                        }
                    });
    }

    public void signUp(string id, string pw)
    {
        NCMBUser user = new NCMBUser();
        user.UserName = id;
        user.Password = pw;
        user.SignUpAsync ((NCMBException e) =>  {
            if (e == null) {
                currentPlayerName = id;
            }
        });
    }

    public void logOut()
    {
        NCMBUser.LogOutAsync((NCMBException e) => {
            if (e == null) {
               currentPlayerName = null;
            }
        });
    }

    public string currentPlayer()
    {
        return currentPlayerName;
    }

    public int GetEventCount()
    {
        // A missing key reads as 10.
        return PlayerPrefs.GetInt(RankingAssistant.main.EVENT_NAME_KEY, 10);
    }
    public void AddEventCount(int _add)
    {
        // Adds only when the key's "Check" flag is nonzero and its "End" flag is not 1; with no
        // stored count, adding 3 stores 13.
        if (PlayerPrefs.GetInt(RankingAssistant.main.EVENT_NAME_KEY + "Check", 0) == 0)
            return;
        if (PlayerPrefs.GetInt(RankingAssistant.main.EVENT_NAME_KEY + "End", 0) == 1)
            return;
        int num = GetEventCount();
        num += _add;
        PlayerPrefs.SetInt(RankingAssistant.main.EVENT_NAME_KEY, num);
    }
    public void JumpPrivacyPolicy()
    {
        Application.OpenURL("http://www.policy-site.example/ja_policy.html");
    }
}
