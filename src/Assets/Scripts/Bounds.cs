/*
 * Trigger zones for the top, left and right edges. Entering one turns the ball by replacing its up
 * axis with a direction built from its reversed up axis for the zone's type, then reapplies its
 * velocity. While the ball stays in a zone or leaves it, Ball.ResetIfPast checks whether it has
 * gone beyond 5 units on that edge and, if so, returns it to its start pose.
 */
using UnityEngine;

public class Bounds : MonoBehaviour
{
    private AppBrain brain;
    public BoundsType boundType;
    private void Start()
    {
        brain = FindObjectOfType<AppBrain>();
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Ball ball;
        if (collision.gameObject.TryGetComponent<Ball>(out ball))
        {
            Vector2 new_dir;
            switch (boundType)
            {
                case BoundsType.Up:
                    new_dir = ball.transform.InverseTransformDirection(ball.transform.up * -1);
                    new_dir = new Vector2(ball.transform.InverseTransformDirection(new_dir).x, ball.transform.InverseTransformDirection(new_dir).y);
                    ball.transform.up = new_dir;
                    break;
                case BoundsType.Left:
                    new_dir = ball.transform.InverseTransformDirection(ball.transform.up * -1);
                    new_dir = new Vector2(-ball.transform.InverseTransformDirection(new_dir).x, -ball.transform.InverseTransformDirection(new_dir).y);
                    ball.transform.up = new_dir;
                    break;
                case BoundsType.Right:
                    new_dir = ball.transform.InverseTransformDirection(ball.transform.up * -1);
                    new_dir = new Vector2(-ball.transform.InverseTransformDirection(new_dir).x, -ball.transform.InverseTransformDirection(new_dir).y);
                    ball.transform.up = new_dir;
                    break;
            }
            // Velocity follows transform.up only after this call, so the turn takes effect here.
            ball.UpdateSpeed();
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        Ball ball;
        if (collision.gameObject.TryGetComponent<Ball>(out ball))
        {
            ball.ResetIfPast(boundType);
        }
    }
    /// <summary>
    /// The check also runs on every physics step of contact, so a ball that lingers inside a zone
    /// is still reset once it passes the limit.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        Ball ball;
        if (collision.gameObject.TryGetComponent<Ball>(out ball))
        {
            ball.ResetIfPast(boundType);
        }
    }
}
/// <summary>
/// Selects which edge a Bounds zone guards and which coordinate ResetIfPast tests.
/// </summary>
public enum BoundsType
{
    Up, Left, Right
}
