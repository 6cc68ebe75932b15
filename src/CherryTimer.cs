/*
 * Runs a per-level countdown that survives app restarts by storing a DateTime in PlayerPrefs under
 * "CherryTimer" plus the level. Initialized sets the level, turns the inspector hours, minutes and
 * seconds into a limit in seconds, subtracts the time elapsed since the saved DateTime, then calls
 * TimerReset to load m_time from GetLimitTime. Update counts m_time down each frame. The per-level
 * IsSave flag (0 or 1) decides whether a saved DateTime is read and whether the computed limit is
 * used.
 */
using UnityEngine;

public class CherryTimer : MonoBehaviour {
	
	private const string KEY_CHERRY_TIMER = "CherryTimer";
	private const string KEY_IS_SAVE = "IsSave";

	//インスペクターの設定用
	[SerializeField]
	private float m_hour = 0;
	[SerializeField]
	private float m_minute = 0;
	[SerializeField]
	private float m_second = 0;
	//デバッグ用
	[SerializeField]
	private bool m_isDebug = false;

	//未使用のまま残っている時間を示す
	private float m_limitTime;
	private float m_limitTimeOffset;
	private float m_mainLimitTimeOffset;

	public float m_time;
	public int m_level;

	private void Start() {
		double value = DateTimeAssistant.MainTimeDiff();
		// Negated seconds since DateTimeAssistant's CurrentDateTime, so 5 s elapsed gives -5; with
		// nothing saved, GetLimitTime uses it only when positive.
		m_mainLimitTimeOffset = -(float)value;
		TimerReset();
	}

	private void Update() {
		TimerUpdate();
		ResetSave();
	}

	private void TimerUpdate() {
		//実時間に合わせるためにUpdateがコールされた時差分時間を減算
		m_time -= Time.deltaTime;
		if (IsTimeOver()) {
			m_time = 0;

			//時間が切れたらDisableメソッドがコールされるがそこでもリセットされるのでOFF処理のみ
			m_limitTimeOffset = 0;
			// Clearing the flag at zero lets the next SaveNowTime write a fresh DateTime instead
			// of returning early.
			PlayerPrefs.SetInt(GetKey() + KEY_IS_SAVE, 0);
		}
	}

	//デバッグ用
	private void ResetSave() {
		if (Input.GetKeyDown(KeyCode.R)) {
			DebugText("DateTime保存をしたフラグをを初期化しました。");
			PlayerPrefs.SetInt(GetKey() + KEY_IS_SAVE, 0);
			DateTimeAssistant.main.ResetCurrentTime();
		}
	}

	public void ForceTimerReset() {
		DebugText("DateTime保存をしたフラグをを初期化しました。");
		PlayerPrefs.SetInt(GetKey() + KEY_IS_SAVE, 0);
		DateTimeAssistant.main.ResetCurrentTime();
		// Zeroing m_time makes IsTimeOver true, so the next TimerUpdate also runs its zero
		// handling.
		m_time = 0;
	}

	private System.DateTime LoadDateTime() {
		//KEY_CHERRY_TIMER + LvがなければLoad出来ない
		bool canLoad = ( m_level != 0 && PlayerPrefs.HasKey(GetKey() + KEY_IS_SAVE));
		// SaveNowTime refuses level 0, so level 0 never has data here; returning Now makes the
		// elapsed difference in Initialized about zero.
		if (!canLoad) {
			DebugText("TimeDateの読み込みに失敗しました。レベルが０かキーが間違っています。");
			return System.DateTime.Now;
		}
		//保存情報がない場合
		if (PlayerPrefs.GetInt(GetKey() + KEY_IS_SAVE) == 0) {
			DebugText("保存情報がないため現在の時刻を返しました。");
			return System.DateTime.Now;
		}

		DebugText("保存されたTimeDateを読み込みました。");
		return DateTimeAssistant.LoadDateTime(GetKey());
	}

	//制限時間を返す
	private float GetLimitTime() {
		if (PlayerPrefs.GetInt(GetKey() + KEY_IS_SAVE) == 0) {
			DebugText("保存情報がないた0で初期化しました。");

			if (m_mainLimitTimeOffset > 0) {
				return m_mainLimitTimeOffset;
			}

			return 0;
		}
		DebugText("CherryTimerの制限時間を初期化しました。");
		// With the flag set, the limit already reduced in Initialized is shifted by both offsets.
		return m_limitTime + m_limitTimeOffset + m_mainLimitTimeOffset;
	}

	private string GetKey() {
		return KEY_CHERRY_TIMER + m_level;
	}

	//初期化
	public void Initialized(int _level) {
		m_level = _level;

		//制限時間を秒で計算　インスペクターで入力したフレームを配慮して計算
		m_hour = Mathf.Max(m_hour, 0);
		m_minute = Clamp.F_Clamp(m_minute, 0, 59);
		m_second = Clamp.F_Clamp(m_second, 0, 59);
		// Example: a 600 s limit with 200 s passed since the saved DateTime leaves m_limitTime at
		// 400 after the subtraction below.
		m_limitTime = TimeMath.HourToSecond(m_hour) + TimeMath.MinuteToSecond(m_minute) + m_second;
				
		//アプリを再起動した時の差を求める
		double value = DateTimeAssistant.TimeDiff(LoadDateTime());
		//差を制限時間から引いて本来の次のチェリー取得時間を算出
		m_limitTime -= (float)value;
		
		//制限時間のタイマーをリセット
		TimerReset();
	}

	public void TimerReset() {
		m_time = GetLimitTime();
	}

	public void SaveNowTime() {
		//最初に設定したレベルが０なら0でないチェリータイマーが生成されているはず
		if (m_level == 0) {
			DebugText("保存できませんでした。チェリータイマーのレベルが０です。");
			return;
		}

		//保存されたフラグがあった場合
		if (PlayerPrefs.GetInt(GetKey() + KEY_IS_SAVE) == 1) {
			// An existing save is never overwritten, so the stored DateTime stays at the first
			// save until the flag is cleared.
			DebugText("保存されたデータがあるため保存を中止しました。");
			return;
		}

		//キーを渡して現在の日時を保存する
		DateTimeAssistant.SaveDateTime(GetKey(), System.DateTime.Now);

		//キーを設定して保存されたフラグを立てる
		PlayerPrefs.SetInt(GetKey() + KEY_IS_SAVE, 1);

		DebugText("現在のTimeDateを保存しました。");
	}

	public override string ToString() {
		// Each part is zero-padded to two digits, so 1, 5 and 9 print as 01:05:09.
		string h = string.Format("{0:00}", GetHour());
		string m = string.Format("{0:00}", GetMinute());
		string s = string.Format("{0:00}", GetSecond());
		return h + ":" + m + ":" + s;
	}

	//タイマーから時分秒に計算して返すメソッド
	public int  GetHour()   { return TimeMath.SecondToHour(m_time);   }
	public int  GetMinute() { return TimeMath.SecondToMinute(m_time); }
	public int  GetSecond() { return TimeMath.GetSecond(m_time);      }
	public float GetTotalTime() { return m_time; }
	public bool IsTimeOver() { return m_time <= 0; }

	private void DebugText(string _msg) {
		// Logs only when m_isDebug is set; each message carries the key and the current time.
		if (m_isDebug) {
			string output = KEY_CHERRY_TIMER + m_level + " : " + _msg + " : " + System.DateTime.Now.ToString();
			Debug.Log(output);
		}
	}
}
