/*
 * Moves the ball along its own up axis at a speed that AppBrain sets, and puts it back at its
 * start pose after it leaves the play area past one of the bounds.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    private AppBrain brain;
    [HideInInspector]
    public Rigidbody2D rig;
    [HideInInspector]
    public float speed;

    private Vector2 start_pos;
    private Quaternion start_rot;
    private void Start()
    {

        brain = FindObjectOfType<AppBrain>();
        rig = GetComponent<Rigidbody2D>();
        // The start pose is captured once so that ResetIfPast can restore it.
        start_pos = transform.position;
        start_rot = transform.rotation;
    }
    public void UpdateSpeed()
    {
        // A change to transform.up only moves the ball once this method is called again.
        rig.velocity = transform.up * speed;
    }
    public void ResetIfPast(BoundsType bt)
    {
        if(bt == BoundsType.Left && transform.position.x < -5f)
        {
            transform.position = start_pos;
            transform.rotation = start_rot;
            UpdateSpeed();
            // Each reset awards 150 points, which UpdateScores multiplies by difficulty, so level
            // 2 gives 300.
            brain.UpdateScores(150);
        }
        if (bt == BoundsType.Right && transform.position.x > 5f)
        {
            
            transform.position = start_pos;
            transform.rotation = start_rot;
            UpdateSpeed();
            brain.UpdateScores(150);
        }
        if (bt == BoundsType.Up && transform.position.y > 5f)
        {
            transform.position = start_pos;
            transform.rotation = start_rot;
            UpdateSpeed();
            brain.UpdateScores(150);
        }
    }
}
