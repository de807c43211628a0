/*
 * Debris left behind by a block. Awake collects the child sprites and their rigidbodies, Scatter
 * throws the pieces away from the ball, and Update fades the object and removes it three seconds
 * after it appears.
 */
using System.Collections.Generic;
using UnityEngine;

public class BrokenBlock : MonoBehaviour
{
    [HideInInspector]
    public List<SpriteRenderer> sprites = new List<SpriteRenderer>();
    private List<Rigidbody2D > rigs = new List<Rigidbody2D>();

    private float time_to_destroy = 3f;
    private void Awake()
    {
        sprites.AddRange(GetComponentsInChildren<SpriteRenderer>());
        for (int i = 0; i < sprites.Count; i++)
        {
            // Rigidbodies are looked up on the same objects as the sprites, so both lists share
            // indices.
            rigs.Add(sprites[i].GetComponent<Rigidbody2D>());
        }
    }
    private void UpdateTimers()
    {
        time_to_destroy -= Time.deltaTime;
    }
    private void Update()
    {
        UpdateTimers();
        if(time_to_destroy <= 1f)
        {
            foreach(SpriteRenderer s in sprites)
            {
                // Alpha equals the remaining time during the final second, so 0.5 seconds left
                // gives half opacity.
                s.color = new Color(s.color.r, s.color.g, s.color.b, time_to_destroy);
            }
        }
        if(time_to_destroy <= 0f)
        {
            Destroy(gameObject);
        }
    }

    public void Scatter(float ball_speed, Vector2 ball_pos)
    {
        foreach(Rigidbody2D rig in rigs)
        {
            // The push grows with the piece's distance from the ball and with ball speed, and the
            // int overload picks a factor from 20 to 99.
            rig.AddForce(((Vector2)rig.transform.position - ball_pos) * ball_speed * Random.Range(20, 100));
            // An integer impulse from -20 to 20 sets the spin.
            rig.AddTorque(Random.Range(-20, 21), ForceMode2D.Impulse);
        }
    }
}
