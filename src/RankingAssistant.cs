/*
 * Holds the ranking and event state for an NCMB backend. It reads two remote text files to decide
 * whether an event is open and whether this app version supports it, sends the player's score into
 * a ranking class keyed by UUID, and loads the rank, top-seven and neighbour lists. Each fetch
 * method starts an asynchronous query and sets a completion flag in its callback. The coroutines
 * chain those methods in order, poll the flags each frame and then set m_allfetch. Callers use the
 * static main instance, call ResetRank before a new load, and read the result fields once
 * m_allfetch is true.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using NCMB;

public class RankingAssistant : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the latest instance; other code and the event file callbacks reach this
	/// component through it.
	/// </summary>
	public static RankingAssistant main = null;
    /// <summary>
    /// The player's position: either the count of higher scores plus one from fetchRank, or the row
    /// number across pages from AllFetchRankingList.
    /// </summary>
    public int currentRank;

    private Score _score;
    
    public List<Score> topRankers;
    public List<Score> neighbors;
	/// <summary>
	/// allRankers holds only the rows of the most recently fetched page, because each page call
	/// replaces the list. rRankers is the seven-row window cut from it by FetchNeighbors or
	/// FetchSelectRankNeighbors.
	/// </summary>
	public List<Rankers> allRankers;
	public List<Rankers> rRankers;
    
    /// <summary>
    /// True once a file callback has finished, with or without an error; until then CallEvent shows
    /// the connecting page.
    /// </summary>
    public bool m_IsEventGetFlag = false;
    private bool m_IsEventVersionFlag = false;
    private bool m_IsEventOpenFlag = false;
    public bool m_allfetch;
    /// <summary>
    /// Set when a score send has been issued or skipped, not when SaveAsync completes.
    /// </summary>
    public bool m_IsRankingSend = false;
    /// <summary>
    /// 0 means no event or an unreadable file, 1 means the event is open and scores are sent, and 2
    /// means the event has ended: its pages stay reachable, but the class overload of
    /// SendRankingScore skips sending.
    /// </summary>
    public int m_IsEventAggregate = 0;
    /// <summary>
    /// Prefix of the PlayerPrefs keys written when the event file is read, for example Event01Check
    /// and Event01End.
    /// </summary>
    public string EVENT_NAME_KEY = "Event01";

    //ランキング取得に使用
	private int m_Skip;
	private int m_Limit;
	private bool m_IsLimit;
    /// <summary>
    /// Completion flags polled by the coroutines; only Awake and ResetRank clear them.
    /// </summary>
    private bool m_fetch;
    private bool m_topfetch;
    private bool m_neifetch;

    [Serializable]
	public class Rankers
	{
		public int rank;
		public string name;
		public string uuid;
		public int score;
		public bool myRank;

		public Rankers(int _rank, string _name, string _uuid, int _score, bool _myRank)
		{
			rank = _rank;
			name = _name;
			uuid = _uuid;
			score = _score;
			myRank = _myRank;
		}
	}

    void Awake() {
		main = this;
		m_fetch = false;
		m_topfetch = false;
		m_neifetch = false;
		m_allfetch = false;
		m_IsRankingSend = false;

        m_IsEventGetFlag = false;
        m_IsEventOpenFlag = false;
        m_IsEventVersionFlag = false;
        m_IsEventAggregate = 0;
	}

	void Start () {
		_score = new Score (0, "RANKING");
		_score.fetch ();

        Score _eScore = new Score(0, "EVENT");
        _eScore.fetch();
	}

    //Awake等でイベント開催フラグ流すと十秒近くロードに時間が掛かる
    public void EventLoad()
    {
        // The flags are cleared first so that CallEvent shows the connecting page until the new
        // responses arrive.
        m_IsEventGetFlag = false;
        m_IsEventOpenFlag = false;
        m_IsEventVersionFlag = false;
        m_IsEventAggregate = 0;

        GetisOpenFile();
        GetVersionFile();
    }

    //イベント開催に必要なゲーム本体のバージョン
    private void GetVersionFile() {

        NCMBFile file = new NCMBFile ("ONKP_version.txt");

		file.FetchAsync ( (byte[] fileData, NCMBException error) => {

			if (error != null) {
                m_IsEventVersionFlag = false;
                m_IsEventGetFlag = true;
			} else {
                //取得したバージョン番号
                float version;
                // The file holds the minimum app version as a number. Both it and
                // Application.version are parsed with the invariant culture, so a dot is the
                // decimal separator whatever the device locale.
                version = float.Parse(System.Text.Encoding.UTF8.GetString(file.FileData), CultureInfo.InvariantCulture);

                //イベントを開けるバージョン番号かの確認
                if (version <= float.Parse(Application.version, CultureInfo.InvariantCulture)){
                    m_IsEventVersionFlag = true;
                }else {
                    m_IsEventVersionFlag = false;
                }

                m_IsEventGetFlag = true;
			}

		});
	}

    //開催時にイベント名のファイルを流してもらう
    private void GetisOpenFile() {

        string isOpenfile;
		NCMBFile file = new NCMBFile ("ONKP_event.txt");

		file.FetchAsync ( (byte[] fileData, NCMBException error) => {

			if (error != null) {
                m_IsEventOpenFlag = false;
                m_IsEventGetFlag = true;
			} else {
				isOpenfile = System.Text.Encoding.UTF8.GetString(file.FileData);
                Debug.Log(isOpenfile);
                // The whole file text must equal Open or End exactly; any other content, including
                // extra whitespace, falls to the closed branch.
                if (isOpenfile == "Open"){
                    m_IsEventOpenFlag = true;
                    m_IsEventAggregate = 1;
                    PlayerPrefs.SetInt(main.EVENT_NAME_KEY + "Check", 1);
                    PlayerPrefs.SetInt(main.EVENT_NAME_KEY + "End", 0);
                }else if(isOpenfile == "End"){
                    m_IsEventOpenFlag = true;
                    m_IsEventAggregate = 2;
                } else{
                    m_IsEventOpenFlag = false;
                    m_IsEventAggregate = 0;
                    PlayerPrefs.SetInt(main.EVENT_NAME_KEY + "Check", 0);
                    PlayerPrefs.SetInt(main.EVENT_NAME_KEY + "End", 1);
                }

                m_IsEventGetFlag = true;
            }
		});
    }

    //ランキング取得実行用のメソッド
    public void StartGetRanking(string _rankName, int _rankScore)
    {
        StartCoroutine(GetRanker(_rankName, _rankScore));
    }

	public IEnumerator GetRanker(string _rankName, int _rankScore)
	{
		// Order matters: fetchNeighbors uses the currentRank that fetchRank sets, so each step
		// waits for the previous step's flag.
		fetchRank (_rankName,_rankScore);
		while (!m_fetch) {
			yield return null;
		}
		fetchTopRankers (_rankName);
		while (!m_topfetch) {
			yield return null;
		}
		fetchNeighbors (_rankName);
		while (!m_neifetch) {
			yield return null;
		}
		m_allfetch = true;
	}
    public IEnumerator NewGetRanker(string _rankName)
    {
        // Paging starts from the top with 1000 rows per query. AllFetchRankingList calls itself
        // for further pages until it finds the player or a short page ends the list.
        m_Skip = 0;
        m_IsLimit = false;
        m_Limit = 1000;
        AllFetchRankingList(_rankName, m_Skip);
        while (!m_fetch) {
            yield return null;
        }
        // A short page without the player ends the coroutine with m_allfetch left false, so
        // callers can tell the player has no ranked row.
        if (m_IsLimit) {
            yield break;
        }
        m_allfetch = true;
    }

    public IEnumerator SelectRankGetRanker(string _rankName,int _rankScore,int _rank)
	{
        fetchRank (_rankName,_rankScore);
		while (!m_fetch) {
			yield return null;
		}
		fetchTopRankers (_rankName);
		while (!m_topfetch) {
			yield return null;
		}
		// Neighbours are centred on the chosen rank instead of the player's own.
		fetchNeighbors (_rankName,_rank);
		while (!m_neifetch) {
			yield return null;
		}
		m_allfetch = true;
	}

	public IEnumerator SelectClassGetRanker(string _className ,string _rankName,int _rankScore)
	{
		fetchRank (_className,_rankName,_rankScore);
		while (!m_fetch) {
			yield return null;
		}
		fetchTopRankers (_className, _rankName);
		while (!m_topfetch) {
			yield return null;
		}
		fetchNeighbors (_className, _rankName);
		while (!m_neifetch) {
			yield return null;
		}
		m_allfetch = true;
    }

    //デバッグ用
    public void DebugAction()
    {
    }

    //スコアの送信部
    public void SendRankingScore(string _rankName, int _score) {

		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> (_rankName);

        query.WhereEqualTo("UUID", UserAssistant.main.GetUUID());
        query.FindAsync((List<NCMBObject> objList, NCMBException e) => {

            if (e == null)
            {
                // The player's row is expected to exist already in the class; only its score
                // column and name are overwritten, and SaveAsync is not awaited.
                objList[0][_rankName + "SCORE"] = _score;
                objList[0]["USER_NAME"] = UserAssistant.main.GetPlayerName();
                objList[0].SaveAsync();
                m_IsRankingSend = true;
            }
        });
	}

    //年ごとなどの期間ランキング用
    public void SendRankingScore(string _className, string _rankName, int _score) {

        // No score is sent unless the event is open (aggregate 1). m_IsRankingSend is still set,
        // so a caller waiting on it carries on.
        if (main.m_IsEventAggregate == 0 || main.m_IsEventAggregate == 2){
            m_IsRankingSend = true;
            return;
        }

        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> (_className);

        query.WhereEqualTo("UUID", UserAssistant.main.GetUUID());
        query.FindAsync((List<NCMBObject> objList, NCMBException e) => {

            if (e == null)
            {
                objList[0][_rankName + "SCORE"] = _score;
                objList[0]["USER_NAME"] = UserAssistant.main.GetPlayerName();
                objList[0].SaveAsync();
                m_IsRankingSend = true;
            }
        });
    }


    //ランキングシーンなどの鳴らないことが多いAwake/Start等で保存してる値を初期化させる
    public void ResetRank()
    {
        m_fetch = false;
        m_neifetch = false;
        m_topfetch = false;
        m_allfetch = false;
    }

    //上から何番目かの取得
    public void fetchRank(string _rankName, int _currentScore)
	{
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> (_rankName);
		// Only strictly higher scores are counted, so ties share a rank: two scores of 900 above
		// the player's 800 give count 2 and rank 3, while a player tied with the 900s gets rank 1.
		query.WhereGreaterThan (_rankName + "SCORE", _currentScore);
		query.CountAsync((int count, NCMBException e) => {
			if(e != null){
				Debug.Log("取得失敗");
			}else{
				currentRank = count + 1;
				m_fetch = true;
			}
		});
    }

    //上から何番目かの取得（クラスもとる）
    public void fetchRank(string _className, string _rankName, int _currentScore)
	{
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> (_className);
		query.WhereGreaterThan (_rankName + "SCORE", _currentScore);
		query.CountAsync((int count, NCMBException e) => {
			if(e != null){
				Debug.Log("取得失敗");
			}else{
				currentRank = count + 1;
				m_fetch = true;
			}
		});
    }

    //ランキングのプレイヤー周辺全取得
    public void AllFetchRankingList(string _rankName,int _skip)
	{
		allRankers = new List<Rankers>();
		allRankers.Clear ();
		bool isPlayerFetched = false;
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> (_rankName);

		string orderName = _rankName + "SCORE";
		query.OrderByDescending(_rankName + "SCORE");
		query.Skip = _skip;
		// NewGetRanker sets m_Limit to 1000 rows per page before the first call.
		query.Limit = m_Limit;

		query.FindAsync((List<NCMBObject> objList, NCMBException e) => {

			if(e != null){
			}else{

				string _serchUUID = UserAssistant.main.GetUUID();

				int displayrank = 0;
				int tempRank = 0;
				int tempScore = 0;

				foreach(NCMBObject rankData in objList)
				{ 
					int score = Convert.ToInt32(rankData[orderName]);
					string playerName = Convert.ToString(rankData["USER_NAME"]);
					string playerUUID = Convert.ToString(rankData["UUID"]);
					

					// Dense rank within this page: 900, 800, 800, 700 give 1, 2, 2, 3. The first row
					// is rank 1 whatever its score, and numbering restarts on each page.
					if(tempScore != score || displayrank == 0)
					{
						tempScore = score;
						displayrank ++;
					}
					tempRank ++;

					//名前と同じユーザのみ違うフラグを立てる
					if(_serchUUID == playerUUID)
					{
						allRankers.Add(new Rankers(displayrank,playerName,playerUUID,score,true));
						// This is the row number in the whole ordering, not the dense rank: the
						// fifth row of the page fetched with skip 1000 gives 1005.
						currentRank = tempRank + m_Skip;
						isPlayerFetched = true;
					}else{
						allRankers.Add(new Rankers(displayrank,playerName,playerUUID,score,false));
					}
				}

				//取得数未満、尚且つ違うフラグを持っていないならそいつはランキングスコア0
				if (allRankers.Count != m_Limit && isPlayerFetched == false)
				{
					m_fetch = true;
					m_IsLimit = true;
				}

				//違うフラグを持っているユーザが取得出来ているなら終了
				if (isPlayerFetched == true)
				{
					m_fetch = true;
				}else if (!m_IsLimit){
					//同じランキングのユーザが取得出来ていないのでさらに取得
					m_Skip += allRankers.Count;
					Debug.Log ("Skip");
					AllFetchRankingList (_rankName,m_Skip);
				}
			}
		});
	}

	//自分のスコアと最も近い上３名を含む７名
	public void FetchNeighbors(string _serchUUID)
	{
		rRankers = new List<Rankers> ();

		bool isFound = false;
		int rankersCount = 0;

		for (int i = 0 ; i < allRankers.Count ; i++) {

			if (allRankers [i].uuid == _serchUUID) {
				if (isFound == false) {
					isFound = true;
					// On the first match the index steps back three, so this same iteration starts
					// adding three rows above. Later matches don't shift again because isFound is
					// set. A player at index 10 yields indices 7 to 13, and a player at index 1
					// yields 0 to 6.
					i -= 3;
					if (i <= 0) {
						i = 0;
					}
				}

			}

			if (isFound) {
				rRankers.Add (allRankers [i]);
				rankersCount++;
			}

			if (rankersCount >= 7) {
				break;
			}

		}
    }

	//指定順位と最も近い上３名を含む７名（順位指定）
	public void FetchSelectRankNeighbors(int _rank)
	{
		rRankers = new List<Rankers> ();

		bool isFound = false;
		int rankersCount = 0;

		for (int i = 0 ; i < allRankers.Count ; i++) {

			// _rank is compared with the list index, which starts at 0; _rank 5 gives indices 2 to
			// 8.
			if (i == _rank) {
				if (isFound == false) {
					isFound = true;
					i -= 3;
					if (i <= 0) {
						i = 0;
					}
				}

			}

			if (isFound) {
				rRankers.Add (allRankers [i]);
				rankersCount++;
			}

			if (rankersCount >= 7) {
				break;
			}

		}
    }

    //トップ７の取得
    public void fetchTopRankers(string _rankName)
	{
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> (_rankName);

		query.OrderByDescending(_rankName + "SCORE");
		// The server sorts by score, highest first, and returns at most seven rows; only names and
		// scores are kept, not UUIDs.
		query.Limit = 7;
		query.FindAsync((List<NCMBObject> objList, NCMBException e) => {

			if(e != null){
			}else{
				//スコアランキング格納用
				List<Score> _returnScores = new List<Score>();

				foreach(NCMBObject rankData in objList){
					int score = Convert.ToInt32(rankData[_rankName + "SCORE"]);
					string playerName = Convert.ToString(rankData["USER_NAME"]);
					_returnScores.Add(new Score(score, playerName));
				}
				topRankers = _returnScores;
				m_topfetch = true;
			}
		});
    }

    //トップ７の取得(クラス付き)
    public void fetchTopRankers(string _className,string _rankName)
	{
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> (_className);

		query.OrderByDescending(_rankName + "SCORE");
		query.Limit = 7;
		query.FindAsync((List<NCMBObject> objList, NCMBException e) => {

			if(e != null){
			}else{
				//スコアランキング格納用
				List<Score> _returnScores = new List<Score>();

				foreach(NCMBObject rankData in objList){
					int score = Convert.ToInt32(rankData[_rankName + "SCORE"]);
					string playerName = Convert.ToString(rankData["USER_NAME"]);
					_returnScores.Add(new Score(score, playerName));
				}
				topRankers = _returnScores;
				m_topfetch = true;
			}
		});
    }

    //自分の周りの七人を取得
    public void fetchNeighbors (string _rankName)
	{
		neighbors = new List<Score>();

		// The query starts three rows above the player's rank: rank 10 gives skip 6, so rows from
		// the seventh onward. Ranks 1 to 4 clamp to skip 0.
		int skip = currentRank - 4;
		if (skip < 0)
			skip = 0;

		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> (_rankName);

		query.OrderByDescending(_rankName + "SCORE");
		query.Skip = skip;

		query.FindAsync((List<NCMBObject> objList, NCMBException e) => {

			if(e != null){
				Debug.Log("検索失敗");
			}else{
				//返戻用格納リスト
				List<Score> _returnScores = new List<Score>();

				//検索名とユーザー名が一致したらフラグ用
				bool playerFlag = false;

				//七人目までを取得カウント用
				int rankersCount = 0;

				//データ取得数
				int limitCount = 7;

				//自分のUUID
				string _serchUUID = UserAssistant.main.GetUUID();

				foreach(NCMBObject rankData in objList){
					int score = Convert.ToInt32(rankData[_rankName + "SCORE"]);
					string playerName = Convert.ToString(rankData["USER_NAME"]);
					string uuid = Convert.ToString(rankData["UUID"]);

					//名前でソートされていたら七人目までは取得する
					if(uuid == _serchUUID){
						playerFlag = true;
					}

					_returnScores.Add(new Score(score, playerName));
					rankersCount ++;

					//ソートされていなかったら三人目で消して最長７人目で終了
					if (playerFlag == false && rankersCount >= 4){
						_returnScores.RemoveAt(0);
						rankersCount --;
					}

					if (rankersCount >= limitCount)
					{
						break;
					}
				}

				neighbors = _returnScores;

				m_neifetch = true;
			}
		});
	}

    //自分の周りの七人を取得（クラス付き）
    public void fetchNeighbors(string _className, string _rankName)
    {
        neighbors = new List<Score>();

        // Same start three rows above, using the rank from the class-based fetchRank.
        int skip = currentRank - 4;
        if (skip < 0)
            skip = 0;

        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(_className);

        query.OrderByDescending(_rankName + "SCORE");
        query.Skip = skip;

        query.FindAsync((List<NCMBObject> objList, NCMBException e) =>
        {

            if (e != null)
            {
                Debug.Log("検索失敗");
            }
            else
            {
                //返戻用格納リスト
                List<Score> _returnScores = new List<Score>();

                //検索名とユーザー名が一致したらフラグ用
                bool playerFlag = false;

                //七人目までを取得カウント用
                int rankersCount = 0;

                //データ取得数
                int limitCount = 7;

                //自分のUUID
                string _serchUUID = UserAssistant.main.GetUUID();

                foreach (NCMBObject rankData in objList)
                {
                    int score = Convert.ToInt32(rankData[_rankName + "SCORE"]);
                    string playerName = Convert.ToString(rankData["USER_NAME"]);
                    string uuid = Convert.ToString(rankData["UUID"]);

                    //名前でソートされていたら七人目までは取得する
                    if (uuid == _serchUUID)
                    {
                        playerFlag = true;
                    }

                    _returnScores.Add(new Score(score, playerName));
                    rankersCount++;

                    //ソートされていなかったら三人目で消して最長７人目で終了
                    if (playerFlag == false && rankersCount >= 4)
                    {
                        _returnScores.RemoveAt(0);
                        rankersCount--;
                    }

                    if (rankersCount >= limitCount)
                    {
                        break;
                    }
                }

                neighbors = _returnScores;

                m_neifetch = true;
            }
        });
    }

    //順位選択からの七人を取得
    public void fetchNeighbors (string _rankName, int _rank)
	{
		neighbors = new List<Score>();

		// Seven rows starting three above the chosen rank: rank 10 gives skip 6 and limit 7.
		int skip = _rank - 4;
		if(skip < 0) skip = 0;

		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> (_rankName);
		query.OrderByDescending(_rankName + "SCORE");
		query.Skip = skip;
		query.Limit = 7;

		query.FindAsync((List<NCMBObject> objList, NCMBException e) => {

			if(e != null){
				Debug.Log("検索失敗");
			}else{
				List<Score> _returnScores = new List<Score>();

				//自分のUUID
				string _serchUUID = UserAssistant.main.GetUUID();

				foreach(NCMBObject rankData in objList){
					int score = Convert.ToInt32(rankData[_rankName + "SCORE"]);
					string playerName = Convert.ToString(rankData["USER_NAME"]);
					_returnScores.Add(new Score(score, playerName));
				}

				neighbors = _returnScores;

				m_neifetch = true;
			}
		});
	}

    public void CallRankingEvent() {
        // Players without a registered name are sent to the name page first.
        if (UserAssistant.main.IsPlayerName()){
            UIAssistant.main.ShowPage("Ranking");
        }
        else {
            UIAssistant.main.ShowPage("Name");
        }
    }

    public void CallEvent() {

        // The checks run in order: server response, event open, app version, then player name. The
        // first one that fails decides the page.
        if (m_IsEventGetFlag == false)
        {
            Debug.Log("サーバーへの接続を試みています");
            UIAssistant.main.ShowPage("Connecting");
        }    
        else if(m_IsEventOpenFlag == false)
        {
            Debug.Log("開催までお待ちください");
            UIAssistant.main.ShowPage("NotOpen");
        }
        else if (m_IsEventVersionFlag == false)
        {
            Debug.Log("バージョンアップをお願いします");
            UIAssistant.main.ShowPage("UpdateVersion");

        }else if (UserAssistant.main.IsPlayerName()){
            UIAssistant.main.ShowPage("EBoard");
        }
        else {
            UIAssistant.main.ShowPage("Name");
        }
    }
}
