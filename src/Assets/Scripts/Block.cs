/*
 * A breakable block with a random mid-toned colour. When the ball hits it, it turns the ball,
 * reports to AppBrain, spawns a matching broken copy and destroys itself.
 */
using UnityEngine;

public class Block : MonoBehaviour
{
    [HideInInspector]
    public AppBrain brain;
    public int scores;

    private SpriteRenderer sprite_r;
    public BrokenBlock broken_block_prefab;
    private void Start()
    {
        sprite_r = GetComponent<SpriteRenderer>();
        // Each channel lies between 0.33 and 0.67, so colours avoid both very dark and very bright
        // tones.
        sprite_r.color = new Color(Random.Range(0.33f, 0.67f), Random.Range(0.33f, 0.67f), Random.Range(0.33f, 0.67f));
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        Ball ball;
        if (collision.gameObject.TryGetComponent<Ball>(out ball))
        {
            // The ball leaves along the line from the block's centre to the ball.
            ball.transform.up = ball.transform.position - transform.position;
            // This comes before UpdateSpeed so that any speed increase it makes applies to this
            // bounce.
            brain.UpdateInformation(scores, this);
            ball.UpdateSpeed();


            BrokenBlock broken_block = Instantiate(broken_block_prefab, transform.position, Quaternion.identity);
            // The debris takes this block's colour, which Start sets.
            foreach(SpriteRenderer s in broken_block.sprites)
            {
                s.color = sprite_r.color;
            }
            broken_block.Scatter(ball.speed, ball.transform.position);

            Destroy(gameObject);
        }
    }
}
