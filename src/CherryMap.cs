/*
 * A map node with a countdown. Update copies m_cherryTimer's text into the front and back TextMesh
 * labels and hides both once time is over, so CherryTimerAttach must run before the first Update.
 * Initialize turns the node to face the map camera, sorts its BG sprite and stores its levels. A
 * click loads a level only when IsPlay allows it.
 */
using UnityEngine;

public class CherryMap : MonoBehaviour
{
    private bool m_ChallangeSwitch = false;


    private int m_currentLevel;
    private int m_cherryLevel;

    private TextMesh m_timerText;
    private TextMesh m_timerText_back;

    public CherryTimer m_cherryTimer;

    // Use this for initialization
    public void Awake()
    {
        m_ChallangeSwitch = true;

        m_timerText = this.transform.Find("Timer").GetComponent<TextMesh>();
        m_timerText_back = this.transform.Find("TimerBack").GetComponent<TextMesh>();
    }

    public void CherryTimerAttach(CherryTimer _timer)
    {
        m_cherryTimer = _timer;
    }
    // Update is called once per frame
    void Update ()
    {
        m_timerText.gameObject.SetActive(!m_cherryTimer.IsTimeOver());
        m_timerText_back.gameObject.SetActive(!m_cherryTimer.IsTimeOver());
        m_timerText.text = m_cherryTimer.ToString();
        m_timerText_back.text = m_cherryTimer.ToString();
    }

    // Cameraと Nodeの角度をそろえる
    void InitRotation()
    {
        var map_camera_transform = LevelMap.mapCamera.transform;
        transform.rotation = map_camera_transform.rotation;
    }
    // nodesの初期化
    void InitLayer()
    {
        var bg = this.transform.Find("BG");
        var bg_sr = bg.GetComponent<SpriteRenderer>();

        bg.localScale = Vector3.one;
        SortingLayer.SortingLayerY(this.transform.position, bg_sr, 0);
    }
    public void Initialize(int _level,int _cherryLevel)
    {
        InitRotation();
        InitLayer();
        m_cherryLevel = _cherryLevel;
        m_currentLevel = _level;
    }

    public void OnMouseDown()
    {
        if (!IsPlay())
            return;
        // クリック処理をここに記述。
        if (m_ChallangeSwitch)
        {
            // Integer Random.Range excludes its maximum, so with m_currentLevel 5 this picks a
            // level from 1 to 4. With 1, Range(1, 1) returns 1.
            var randomLevel = Random.Range(1, m_currentLevel);
            SessionAssistant.main.challengeLevel = m_currentLevel;
            SessionAssistant.main.isChallenge = true;
            Level.LoadLevel(randomLevel);
            LevelCherryAssistant.main.currentLevel = m_cherryLevel;
        }
        else
        {
            LevelCherryAssistant.main.currentLevel = m_cherryLevel;
            Level.LoadCherry(m_cherryLevel);
        }
    }

    private bool IsPlay()
    {
        // Clickable only when the profile's current level is past this node's level and the timer
        // has run out. For example, node level 10 needs current_level 11 or more.
        return m_currentLevel < ProfileAssistant.main.local_profile.current_level && m_cherryTimer.IsTimeOver();
    }
}
