/*
 * xUnit tests that play the scene through Game.Command and check the objects Status reads. The
 * constructor runs before each test. It resets AppBrain's static difficulty and best score, which
 * survive scene loads, and loads a fresh scene. Every accepted command runs at least one 0.02 s
 * frame, which the expected numbers count on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    /// <summary>
    /// The launch direction (1, 2) has length √5.
    /// </summary>
    private static readonly float s = System.MathF.Sqrt(5);

    public GameTests()
    {
        AppBrain.difficult = 1;
        AppBrain.best_score = 0;
        Game.Load();
    }

    private static Ball Ball => Game.Find<Ball>()[0];
    private static Scores Scores => Game.Find<Scores>()[0];
    private static string ScoreText => Scores.GetComponent<Text>().text;

    private static void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Game.Command(command);
        }
    }

    private static void Near(float x, float y, Vector2 actual)
    {
        Assert.Equal(x, actual.x, 0.001f);
        Assert.Equal(y, actual.y, 0.001f);
    }

    [Fact]
    public void TheChosenDifficultyIsShownAndKeptAfterARestart()
    {
        Play("difficulty 3", "fail");
        Assert.Equal(new[] { 3 }, Game.Find<SelectDifficultButton>().Where(b => b.selected.enabled).Select(b => b.number));
    }

    [Theory]
    [InlineData("start")]
    [InlineData("enter")]
    public void StartingRunsTimeAndLaunchesTheBallAtSpeedTimesDifficultyOnce(string command)
    {
        Play("difficulty 2", "frames 5");
        Assert.Equal(0, Time.timeScale);
        Near(0, 0, Ball.rig.velocity);
        // Speed 5 times difficulty 2 gives (10/√5, 20/√5); the extra enter must not change it.
        Play(command, "enter");
        Assert.Equal(1, Time.timeScale);
        Near(10 / s, 20 / s, Ball.rig.velocity);
    }

    [Fact]
    public void ArrowKeysMoveThePaddleOnlyWhileHeld()
    {
        Transform paddle = Game.Find<Player>()[0].transform;
        // One held frame at speed 8 moves 0.16; two left frames then give -0.16.
        Play("start", "right", "frames 3");
        Near(0.16f, -4, paddle.position);
        Play("left", "left");
        Near(-0.16f, -4, paddle.position);
    }

    [Fact]
    public void ThePaddleReturnsTheBallOnlyOnceStarted()
    {
        Play("paddle");
        Near(1 / s, 2 / s, Ball.transform.up);
        // Before start the hit leaves the direction alone; after it, the return is straight up at
        // 5.
        Play("start", "paddle");
        Near(0, 5, Ball.rig.velocity);
    }

    [Fact]
    public void BreakingABlockScoresTimesDifficultyFlingsItsPiecesAndSpeedsTheBall()
    {
        Play("difficulty 2", "start");
        Color color = Game.Find<Block>()[0].GetComponent<SpriteRenderer>().color;
        // 20 is 10 points times difficulty 2; speed 10 becomes 10.2 downward.
        Play("block 0");
        Assert.Equal("Scores: 20", ScoreText);
        Assert.Equal(17, Game.Find<Block>().Length);
        Assert.NotNull(Game.Find<AudioSource>()[0].played);
        Near(0, -10.2f, Ball.rig.velocity);
        BrokenBlock broken = Game.Find<BrokenBlock>().Single();
        Assert.All(broken.sprites, p => Assert.Equal(color, p.color));
        Assert.All(broken.GetComponentsInChildren<Rigidbody2D>(), r => Assert.True(r.velocity.y > 0));
    }

    [Fact]
    public void AtFourteenBlocksLeftTheRowsMoveDownAndANewBreakableRowComesIn()
    {
        // The first four blocks go, both rows drop 0.6 and nine new blocks enter at 4.6; index 22
        // is a new one, and five hits give 50.
        Play("start", "block 0", "block 0", "block 0", "block 0");
        var rows = Game.Find<Block>().GroupBy(b => b.transform.position.y.ToString("0.0")).Select(g => g.Key + " " + g.Count());
        Assert.Equal(new[] { "4.0 5", "3.4 9", "4.6 9" }, rows);
        Play("block 22");
        Assert.Equal(22, Game.Find<Block>().Length);
        Assert.Equal("Scores: 50", ScoreText);
    }

    [Fact]
    public void BrokenPiecesFadeOverTheirLastSecondThenGo()
    {
        // Checks fall 50, 125 and 151 frames after the break: 1 s, 2.5 s (half faded) and past 3
        // s.
        Play("start", "block 0", "frames 49");
        BrokenBlock broken = Game.Find<BrokenBlock>()[0];
        Assert.All(broken.sprites, p => Assert.Equal(1, p.color.a));
        Play("frames 75");
        Assert.All(broken.sprites, p => Assert.Equal(0.5f, p.color.a, 0.001f));
        Play("frames 26");
        Assert.Empty(Game.Find<BrokenBlock>());
    }

    [Fact]
    public void WallsTurnTheBallBackAndResetABallPastThemWithPointsTimesDifficulty()
    {
        Play("difficulty 3", "start", "wall up");
        // Speed 15; the top flips y, the left wall flips x.
        Near(15 / s, -30 / s, Ball.rig.velocity);
        Play("wall left");
        Near(-15 / s, -30 / s, Ball.rig.velocity);
        Play("wall right", "frames 10");
        foreach (Bounds wall in Game.Find<Bounds>())
        {
            wall.gameObject.SendMessage("OnTriggerStay2D", Ball.GetComponent<Collider2D>());
        }
        Assert.Equal("Scores: 0", ScoreText);
        // 1350 is 450 per exit; the relaunch from (0, -3.5) then moves one frame, 0.02 × 15/√5 =
        // 0.3/√5 across.
        Play("out up", "out left", "out right");
        Assert.Equal("Scores: 1350", ScoreText);
        Near(15 / s, 30 / s, Ball.rig.velocity);
        Near(0.3f / s, -3.5f + 0.6f / s, Ball.transform.position);
    }

    [Fact]
    public void FailingKeepsTheHighestBestAndRestartsTheScene()
    {
        // 40 becomes the best; a later 20 leaves it.
        Play("difficulty 2", "start", "block 0", "block 0", "fail");
        Assert.Equal("Best: 40", Scores.text_best.text);
        Assert.Equal("Scores: 0", ScoreText);
        Assert.Equal(0, Time.timeScale);
        Play("start", "block 0", "fail");
        Assert.Equal("Best: 40", Scores.text_best.text);
    }

    [Fact]
    public void OnlyTheFinishJumperLeapsAndThePlatformKicksOnlyAPlayer()
    {
        // Only the Finish jumper starts with vertical speed 10, and with no gravity it keeps it.
        Jumper player = Game.Find<Jumper>()[0], finish = Game.Find<Jumper>()[1];
        Assert.Equal(0, player.rig.velocity.y);
        Assert.Equal(10, finish.rig.velocity.y);
        Game.Find<Platform>()[0].gameObject.SendMessage("OnCollisionStay2D", new Collision2D { gameObject = finish.gameObject });
        // The platform kicks the Player jumper to 10 and leaves the Finish one at 10.
        Play("frames 1", "jump");
        Assert.Equal(10, finish.rig.velocity.y);
        Assert.Equal(10, player.rig.velocity.y);
    }
}
