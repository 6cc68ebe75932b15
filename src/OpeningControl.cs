using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Opening control.
/// </summary>
public class OpeningControl : MonoBehaviour {

	[SerializeField] private Sprite[] m_OpeningSprites;
	[SerializeField] private Image m_NextIcon;
	[SerializeField] private Text m_NextText;
	[SerializeField] private Image m_PrevIcon;
	[SerializeField] private Text m_PrevText;
	[SerializeField] private Image m_Image;

	private Animator m_Anim;
	
	private int m_PageNumber;
	private bool m_TransitionSwitch;
	
	private bool m_IsAnimtion;

	[SerializeField] private OpeningLocalize m_Olocal;

	private AsyncOperation m_async;
    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start ()
	{
		m_PageNumber = 0;
		m_Anim = GetComponent<Animator>();
		
		// Taps are ignored for the first second, until the Invoke below calls EndTurn.
		m_IsAnimtion = true;
		
		Invoke("EndTurn", 1.0f);

		CheckPage();

		// With activation held back, progress stops at 0.9 and the scene waits until EndLoad sets
		// allowSceneActivation to true.
		m_async = Application.LoadLevelAsync("Game");
		m_async.allowSceneActivation = false;
		StartCoroutine(ProgressLoad());
	}
    
    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update () {
		TurnPage();
	}
	
	/// <summary>
	/// Turns the page.
	/// </summary>
	void TurnPage()
	{
		if (!Input.GetMouseButtonDown(0)) return;
		if (m_IsAnimtion) return;
		
		// A tap right of x 1.5 goes forward and one left of -1.5 goes back. Taps between the two
		// are ignored.
		Vector3 worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		
		if (worldPos.x > 1.5f && m_PageNumber < m_OpeningSprites.Length-1) {
			m_TransitionSwitch = true;
		} else if (worldPos.x < -1.5f && m_PageNumber > 0) {
			m_TransitionSwitch = false;
		} else {
			// A right tap on the last page starts the Start animation instead of turning the page.
			if(worldPos.x > 1.5f && m_PageNumber == m_OpeningSprites.Length-1)
			{
				//notify page start animation with animator.
				m_Anim.SetBool("Start",true);
				m_IsAnimtion = true;
			}
			return;
		}
		
		// Further taps stay blocked until EndTurn or SetStart clears m_IsAnimtion. Nothing in this
		// class calls Turn, so the page changes only when something else does.
		m_IsAnimtion = true;
		//notify page switch animation with animator.
		m_Anim.SetTrigger("Switch");
	}

    /// <summary>
    /// End the turn.
    /// </summary>
    void EndTurn()
	{
		m_IsAnimtion = false;
	}

    /// <summary>
    /// Turn this instance.
    /// </summary>
    void Turn()
	{
		// The direction chosen in TurnPage drives both the sprite and the localized text, so the
		// two advance in step.
		if(m_TransitionSwitch)
		{
			m_Olocal.Next();
			NextPage();
		}else{
			m_Olocal.Prev();
			PrevPage();
		}
		
		CheckPage();
	}

    /// <summary>
    /// Checks the page.
    /// </summary>
    void CheckPage()
	{
		if(m_PageNumber == 0)
		{
			m_PrevIcon.enabled = false;
			m_PrevText.enabled = false;
		}else{
			m_PrevIcon.enabled = true;
			m_PrevText.enabled = true;
		}

		if(m_PageNumber == m_OpeningSprites.Length-1){
		}else{
			m_NextIcon.enabled = true;
			m_NextText.enabled = true;
		}
	}

    /// <summary>
    /// Nexts the page.
    /// </summary>
    void NextPage()
	{
		m_PageNumber++;
		m_Image.sprite = m_OpeningSprites[m_PageNumber];
	}

    /// <summary>
    /// Previouss the page.
    /// </summary>
    void PrevPage()
	{
		m_PageNumber--;
		m_Image.sprite = m_OpeningSprites[m_PageNumber];
	}
	
	/// <summary>
	/// Sets the start.
	/// </summary>
	/// <param name="_switch">If set to <c>true</c> _switch.</param>
	public void SetStart(bool _switch)
	{
		m_Anim.SetBool("Start",_switch);
		m_IsAnimtion = false;
	}

	/// <summary>
	/// Plaies the end.
	/// </summary>
	public void PlayEnd()
	{
		m_Anim.SetTrigger("End");
	}

	/// <summary>
	/// Ends the load.
	/// </summary>
	public void EndLoad()
	{
		// FIRST_LOAD is saved before the Game scene is allowed to activate.
		PlayerPrefs.SetInt ("FIRST_LOAD" , 1);
		m_async.allowSceneActivation = true;
	}

	/// <summary>
	/// シーンのロード中に呼ばれる処理
	/// </summary>
	/// <returns>The load.</returns>
	IEnumerator ProgressLoad()
	{
		// Exits once loading reaches the 0.9 hold point, logging progress once per frame.
		while (m_async.progress < 0.9f)
		{
			Debug.Log(m_async.progress);
			yield return new WaitForEndOfFrame();
		}		
	}
}
