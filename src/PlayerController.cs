using UnityEngine;

/// <summary>
/// The ball. While it may move it paints the cell under it each frame.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public static bool s_canMove;

    private Vector3 m_startPosition;
    private Vector3 m_lastPosition;

    private void Awake()
    {
        m_startPosition = m_lastPosition = transform.position;
    }

    private void Update()
    {
        if (!s_canMove)
        {
            // Moved while it may not: put back.
            transform.position = m_lastPosition;
            return;
        }
        GameManager.Instance.Paint(transform.position);
        if (transform.position != m_lastPosition)
        {
            m_lastPosition = transform.position;
            GameplayEvents.SendBallMoved();
        }
    }

    /// <summary>
    /// Puts the ball back where the scene placed it.
    /// </summary>
    public void MoveToStart()
    {
        transform.position = m_lastPosition = m_startPosition;
    }

    /// <summary>
    /// A power pill.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        GameplayEvents.SendGotPowerPill();
        Destroy(other.gameObject);
    }

    /// <summary>
    /// A moving wall hit the ball.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        GameManager.Instance.GameOver();
    }
}
