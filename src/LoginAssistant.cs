/*
 * Opens the login bonus panel half a second after start and hands LoginPanel the two key names
 * stored here. It then moves the camera to y 20.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;

public class LoginAssistant : MonoBehaviour {
    private const string LOGIN_BONUS_KEY = "LOGIN_BONUS_KEY";
    private const string LOGIN_TIME = "LOGIN_TIME";

    //動画広告視聴系
    public const string MOVIE_LIFE_KEY = "MOVIE_LIFE";
    public const string MOVIE_ROULETTE_KEY = "MOVIE_ROULETTE";
    public const string MOVIE_RECOVERY_KEY = "MOVIE_RECOVERY";

    public static LoginAssistant main;
    private LoginPanel m_LoginPanel;

	void Awake(){
        main = this;
    }
	
	/// <summary>
	/// Invoke looks the method up by its name string, so renaming EnterLoginBonus breaks this call
	/// without a compile error.
	/// </summary>
	void Start(){ Invoke("EnterLoginBonus", 0.5f); }

    public void DebugTimeReset() {
        if (m_LoginPanel == null) {
            m_LoginPanel = FindObjectOfType<LoginPanel>().GetComponent<LoginPanel>();
        }
        m_LoginPanel.DebugTimeReset();
    }

    public void EnterLoginBonus() {
        StartCoroutine(EnterLoginBonusRoutine());
    }

    public IEnumerator EnterLoginBonusRoutine() {
        UIAssistant.main.ShowPage("LoginBonusPanel");

        if (m_LoginPanel == null) {
            m_LoginPanel = FindObjectOfType<LoginPanel>().GetComponent<LoginPanel>();
        }

		m_LoginPanel.Initialize(LOGIN_TIME, LOGIN_BONUS_KEY);
        
        // One frame passes after Initialize before the camera moves.
        yield return null;

        GameCamera.main.transform.position = new Vector3(0, 20f, -10);
    }
}
