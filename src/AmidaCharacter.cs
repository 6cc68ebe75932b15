/*
 * Moves a piece down a grid of lines. Once PlayMove sets m_IsStart, each Update steps it in its
 * current direction. Trigger hits on "SwitchPoint" objects snap the piece to that point and turn
 * it. A "GoolObject" hit stores that goal's number for GetGollNumber. Movement stops when local y
 * reaches -1.65 or lower. ResetPosition returns the piece to the world position captured in Start
 * and faces it Down again.
 */
using UnityEngine;

public class AmidaCharacter : MonoBehaviour
{
    private enum MoveDirection
    {
        Down,
        Right,
        Left
    }

    /// <summary>
    /// Units moved per Update call. No frame time scales this step, so the distance covered per
    /// second follows the frame rate.
    /// </summary>
    private const float MoveSpeed = 0.04f;
    
    private MoveDirection m_direction;
    private Vector3 m_StartPosition;
    private bool m_IsStart;
    private bool m_IsFinish;
    private bool m_IsPick;

    private int m_GoolNumber;

    private SpriteRenderer m_SpriteRenderer;
    [SerializeField]
    private Sprite[] m_Characters;

    // Use this for initialization
    void Start()
    {
        m_IsFinish = false;
        m_StartPosition = transform.position;
        m_direction = MoveDirection.Down;
    }

    // Update is called once per frame
    void Update()
    {
        Move();
    }

    public void SetSprite(int _number)
    {
        m_SpriteRenderer = GetComponent<SpriteRenderer>();
        // _number indexes m_Characters directly, so it must be within the length of the serialized
        // array.
        m_SpriteRenderer.sprite = m_Characters[_number];
    }

    void Move()
    {
        if (!m_IsStart)
            return;
        switch (m_direction)
        {
            case MoveDirection.Down:
                transform.position += new Vector3(0, -MoveSpeed, 0);
                break;
            case MoveDirection.Right:
                transform.position += new Vector3(MoveSpeed, 0, 0);
                break;
            case MoveDirection.Left:
                transform.position += new Vector3(-MoveSpeed, 0, 0);
                break;
        }

        GoolFlag();
    }

    void GoolFlag()
    {
        // The stop test reads localPosition, so -1.65 is measured in the parent's space, while
        // Move shifts the world position.
        if (transform.localPosition.y <= -1.65f)
        {
            m_IsStart = false;
        }
    }

    void ChangeDirection(SwitchType _type)
    {
        // A switch met while moving sideways always sends the piece back Down, whatever its type.
        // Only a switch met while moving Down turns it Right or Left, so each sideways run ends at
        // the next switch point.
        if (m_direction != MoveDirection.Down)
        {
            m_direction = MoveDirection.Down;
            return;
        }

        switch (_type)
        {
            case SwitchType.Right:
                m_direction = MoveDirection.Right;
                break;
            case SwitchType.Left:
                m_direction = MoveDirection.Left;
                break;
        }
    }

    public bool GetIsStart()
    {
        return m_IsStart;
    }
    public int GetGollNumber()
    {
        return m_GoolNumber;
    }
    public void SwitchPick(bool _switch) { m_IsPick = _switch; }

    public void PlayMove()
    {
        m_IsStart = true;
    }

    public void ResetPosition()
    {
        transform.position = m_StartPosition;
        m_IsStart = false;
        m_direction = MoveDirection.Down;
    }

    private void OnTriggerEnter2D(Collider2D c)
    {
        if (c.gameObject.tag == "SwitchPoint")
        {
            SwitchPoint switchPoint = c.gameObject.GetComponent<SwitchPoint>();
            SwitchType type = switchPoint.GetSwitchType();
            ChangeDirection(type);

            // Snapping to the switch point's x and y, with z forced to 0, puts the piece exactly
            // on the line. Without it, 0.04-unit steps would leave it offset from the point.
            transform.position = new Vector3(c.gameObject.transform.position.x, c.gameObject.transform.position.y, 0);
        }
        if (c.gameObject.tag == "GoolObject")
        {
            AmidaGool gool = c.gameObject.GetComponent<AmidaGool>();
            m_GoolNumber = gool.GetNumber();
        }
    }
}
