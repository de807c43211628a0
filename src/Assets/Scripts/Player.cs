/*
 * The paddle. Arrow keys move it horizontally, Enter starts the game if it hasn't begun, and once
 * the game has started, contact with the ball turns the ball away from the paddle's centre.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    private AppBrain brain;
    private Rigidbody2D rig;
    public float speed;
    private void Start()
    {
        brain = FindObjectOfType<AppBrain>();
        rig = GetComponent<Rigidbody2D>();
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        Ball ball;
        if(brain.game_started && collision.gameObject.TryGetComponent<Ball>(out ball))
        {
            // An off-centre hit sends the ball off at an angle.
            ball.transform.up = ball.transform.position - transform.position;
            ball.UpdateSpeed();
        }
    }
    private void Update()
    {
        // Zeroed every frame so the paddle stops when no arrow key is held. Right wins over Left,
        // and Enter is checked only when neither arrow is pressed.
        rig.velocity = Vector2.zero;
        if (Input.GetKey(KeyCode.RightArrow))
            rig.velocity = new Vector2(speed, 0);
        else if(Input.GetKey(KeyCode.LeftArrow))
            rig.velocity = new Vector2(-speed, 0);
        else if(Input.GetKey(KeyCode.Return) && !brain.game_started)
        {
            brain.StartTheGame();
        }
    }
}
