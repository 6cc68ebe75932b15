/*
 * Persists DateTime values in PlayerPrefs as six int entries per key (Year to Second), so anything
 * below a second is dropped, and reports elapsed seconds from such values to now. Awake publishes
 * the instance as main, creates the CurrentDateTime entry if missing, and rewrites it with the
 * current time whenever the stored one lies in the past, so MainTimeDiff measures from the latest
 * start.
 */
using UnityEngine;

public class DateTimeAssistant : MonoBehaviour {
	const string CURRENT_DATE_TIME = "CurrentDateTime";

	public static DateTimeAssistant main;
	private int m_isFirst;
	private System.DateTime m_currentDateTime;

	private void Awake() {
		main = this;
		if (!HasKeyDateTime(CURRENT_DATE_TIME)) {
			SaveDateTime(CURRENT_DATE_TIME, System.DateTime.Now);
		}

		System.DateTime currentDateTime = LoadDateTime(CURRENT_DATE_TIME);
		float seconds = (float)DateTimeAssistant.TimeDiff(currentDateTime);

		// A stored time later than now gives zero or negative seconds and is left unchanged.
		if (seconds > 0) {
			SaveDateTime(CURRENT_DATE_TIME, System.DateTime.Now);
		}
	}

	//TimeSpanを秒数を返す
	public static double TimeDiff(System.DateTime _dateTime) {
		//現在時刻とstartの日時の差
		return (System.DateTime.Now - _dateTime).TotalSeconds;
	}

	public static double MainTimeDiff() {
		return (System.DateTime.Now - LoadDateTime(CURRENT_DATE_TIME)).TotalSeconds;
	}

	//DateTimeを保存する
	public static void SaveDateTime(string _key, System.DateTime _dateTime) {
		PlayerPrefs.SetInt(_key + "Year", _dateTime.Year);
		PlayerPrefs.SetInt(_key + "Month", _dateTime.Month);
		PlayerPrefs.SetInt(_key + "Day", _dateTime.Day);
		PlayerPrefs.SetInt(_key + "Hour", _dateTime.Hour);
		PlayerPrefs.SetInt(_key + "Minute", _dateTime.Minute);
		PlayerPrefs.SetInt(_key + "Second", _dateTime.Second);
	}

	//DateTimeを読み込む
	public static System.DateTime LoadDateTime(string _key) {
		//DateTimeが取得できない場合
		bool isLoad = HasKeyDateTime(_key);
		// If any of the six keys is missing the current time is returned, so TimeDiff on the
		// result is about zero.
		if (!isLoad) {
			return System.DateTime.Now;
		}
		//DateTimeが取得出来た場合
		int year = PlayerPrefs.GetInt(_key + "Year");
		int month = PlayerPrefs.GetInt(_key + "Month");
		int day = PlayerPrefs.GetInt(_key + "Day");
		int hour = PlayerPrefs.GetInt(_key + "Hour");
		int minute = PlayerPrefs.GetInt(_key + "Minute");
		int second = PlayerPrefs.GetInt(_key + "Second");

		return new System.DateTime(year, month, day, hour, minute, second);
	}

	//DATETIMEが存在するか
	//一つでも存在しなければfalseを返す
	public static bool HasKeyDateTime(string _key) {
		return 
			PlayerPrefs.HasKey(_key + "Year") &&
			PlayerPrefs.HasKey(_key + "Month") &&
			PlayerPrefs.HasKey(_key + "Day") &&
			PlayerPrefs.HasKey(_key + "Hour") &&
			PlayerPrefs.HasKey(_key + "Minute") &&
			PlayerPrefs.HasKey(_key + "Second");
	}

	public void ResetCurrentTime() {
		SaveDateTime(CURRENT_DATE_TIME, System.DateTime.Now);
	}

	private void Start() {
	}
	
	private void Update() {}
}
