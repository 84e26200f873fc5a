/*
 * Player controller that moves from the input axes, turns the animator toward the last input
 * direction and fires copies of the shot object on F. Movement and firing both run only while
 * battle and storyon are zero.
 */
using UnityEngine;

public class mains : MonoBehaviour
{

    public float speed = 3;

    public int maxHealth = 5;

    private int currentHealth;

    public float timeInvincible = 2.0f;

    private bool isInvincible;

    private float invincibleTimer;

    public int health { get { return currentHealth; } }

    private Vector2 lookDirection = new Vector2(1, 0);

    public int encount;

    public int storyon;

    public int battle;

    public GameObject mainobj;

    Rigidbody2D rigidbody2d;

    Animator animator;

    public GUIStyle buttonStyle;

    public float ScreenWidth;

    public float ScreenHeight;

    public float buttonsize = 20;

    public GameObject shot;

    public int sangle;

    public float m_shotTimer;

    public float m_shotInterval;
    public float AimX;
    public float AimY;
    // Start is called before the first frame update
    void Start()
    {
        rigidbody2d = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
    }
    void Update()
    {
        if (battle == 0 && storyon == 0)
        {
            float horizontal = Input.GetAxis("Horizontal");
            float vertical = Input.GetAxis("Vertical");

            Vector2 move = new Vector2(horizontal, vertical);

            // Facing and aim change only while there is input, so an idle player keeps its last
            // direction and a still shot goes the way it last moved.
            if (!Mathf.Approximately(move.x, 0.0f) || !Mathf.Approximately(move.y, 0.0f))
            {
                lookDirection.Set(move.x, move.y);
                lookDirection.Normalize();
                AimX = move.x;
                AimY = move.y;
            }

            animator.SetFloat("x", lookDirection.x);
            animator.SetFloat("y", lookDirection.y);

            Vector2 position = transform.position;

            // Full axis input moves three units per second.
            position.x = position.x + 3 * horizontal * Time.deltaTime;
            position.y = position.y + 3 * vertical * Time.deltaTime;
            transform.position = position;
            rigidbody2d.MovePosition(position);

            // The timer stops growing once it reaches the interval, and the return below blocks
            // firing until then. Movement has already run before that check, so waiting on the
            // timer never stops the player.
            if (m_shotTimer < m_shotInterval)
            {
                m_shotTimer += Time.deltaTime;
            }

            if (m_shotTimer < m_shotInterval)
            {
                return;
            }

            if (Input.GetKey(KeyCode.F))
            {
                // The template is set up before Instantiate, so the spawned copy starts with this
                // direction and a one-second lifetime.
                shot.GetComponent<Shot>().shotangle(AimX, AimY);
                shot.GetComponent<Shot>().bulletcount = 1;
                Instantiate(shot, transform.position, Quaternion.identity);
                // Resetting to zero starts the next interval, which limits firing to one shot per
                // m_shotInterval seconds while F is held.
                m_shotTimer = 0;
            }
        }
    }
    /// <summary>
    /// 1 faces right, 2 left, 3 up and 4 down. Any other value leaves the animator unchanged.
    /// </summary>
    public void SetAnimationDirection(int i)
    {
        if (i == 1)
        {
            animator.SetFloat("y", 0.0f);
            animator.SetFloat("x", 1.0f);
        }
        if (i == 2)
        {
            animator.SetFloat("y", 0.0f);
            animator.SetFloat("x", -1.0f);

        }
        if (i == 3)
        {
            animator.SetFloat("x", 0.0f);
            animator.SetFloat("y", 1.0f);
        }
        if (i == 4)
        {
            animator.SetFloat("x", 0.0f);
            animator.SetFloat("y", -1.0f);
        }
    }
}
