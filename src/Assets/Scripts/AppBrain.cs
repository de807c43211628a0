/*
 * Runs a breakout-style round. On Start it gathers every Block in the scene, gives each a
 * reference back to itself, resets the score display and reapplies the stored difficulty. Blocks
 * report hits through UpdateInformation, which adds points, plays a random clip and then restarts
 * the scene, adds a new row or speeds the ball up. The static difficulty and best score outlive
 * the scene reload that ends each round, whether the round ends by clearing all blocks or through
 * Failing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AppBrain : MonoBehaviour
{
    /// <summary>
    /// Static so the chosen level survives scene reloads; it multiplies points, the starting ball
    /// speed and each speed increment.
    /// </summary>
    [Range(1, 3)]
    public static int difficult = 1;
    [SerializeField]
    private AudioClip[] audioClips = new AudioClip[4];

    public Block block_prefab;

    public static int best_score = 0;
    public Scores score_text;

    private Ball ball;
    private List<Block> blocks = new List<Block>();
    public float ball_speed;

    private List<SelectDifficultButton> difficult_buttons = new List<SelectDifficultButton>();

    /// <summary>
    /// Gates the paddle's ball redirect and the Enter key start in Player.
    /// </summary>
    public bool game_started = false;

    private AudioSource audioSource;
    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
        blocks.AddRange(FindObjectsOfType<Block>());
        foreach(Block b in blocks)
        {
            b.brain = this;

        }

        score_text.FromBrainStart();
        difficult_buttons.AddRange(FindObjectsOfType<SelectDifficultButton>());
        ChangeDifficult(difficult);
    }

    public void UpdateInformation(int scores, Block block)
    {
        UpdateScores(scores);
        blocks.Remove(block);
        // The int overload of Random.Range excludes its upper bound, so the index always falls
        // inside the array.
        audioSource.clip = audioClips[Random.Range(0, audioClips.Length)];
        audioSource.Play();
        if (blocks.Count == 0)
        {
            score_text.UpdateTextBest();
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            return;
        }
        // With 14 or fewer blocks left, a new row is added instead of the single speed increase
        // below, and the row raises speed four times over.
        if (blocks.Count <= 14)
        {

            InstantiateMoreBlocks();
            return;
        }
        ball_speed += 0.1f * difficult;
        ball.speed = ball_speed;
    }
    public void UpdateScores(int scores)
    {
        // Points scale with difficulty, so a 10-point block gives 30 on level 3.
        scores *= difficult;
        score_text.UpdateText(scores);
    }
    public void ChangeDifficult(int number)
    {
        difficult = number;
        // Only the button whose number matches shows its highlight, and an unmatched number leaves
        // all of them hidden.
        foreach(SelectDifficultButton sdb in difficult_buttons)
        {
            sdb.selected.enabled = false;
            if (sdb.number == number)
            {
                sdb.selected.enabled = true;
            }
        }
    }
    public void StartTheGame()
    {
        Time.timeScale = 1;
        // A speed of 4 on level 2 gives a starting speed of 8.
        ball_speed *= difficult;
        ball = FindObjectOfType<Ball>();
        ball.speed = ball_speed;
        ball.UpdateSpeed();
        game_started = true;
    }
    public void Failing()
    {
        score_text.UpdateTextBest();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void InstantiateMoreBlocks()
    {
        // Existing blocks drop 0.6 units to make room for the new row at y 4.6.
        foreach (Block b in blocks)
        {
            b.transform.position = new Vector2(b.transform.position.x, b.transform.position.y - 0.6f);
        }
        // i runs from 0 to 4, and each i above 0 also places a mirrored block, which gives 9
        // blocks at x = 0, ±1.1, ±2.2, ±3.3 and ±4.4.
        for (int i = 0; i <= 4; i++)
        {
            Block block = Instantiate(block_prefab, new Vector2(1.1f * i, 4.6f), Quaternion.identity);
            blocks.Add(block);
            block.brain = this;

            if (i != 0)
            {
                block = Instantiate(block_prefab, new Vector2(1.1f * -i, 4.6f), Quaternion.identity);
                blocks.Add(block);
                block.brain = this;
                ball_speed += 0.1f * difficult;
                ball.speed = ball_speed;
            }
        }
    }
}
