/*
 * Runs the block-and-ball scene without graphics on the stub engine and drives it from text lines.
 * Load registers Build as the scene and runs one frame, in which the engine clears its object
 * list, calls Build to create and enter the objects, then runs Awake, Start and Update. Each later
 * line goes to Command, which turns it into a button click, a held key or a contact message sent
 * straight to a component. Command then advances frames and returns Status, a one-line summary of
 * the scene.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// Status is printed once before any input; the loop ends when standard input closes.
Game.Load();
Console.WriteLine(Game.Status());
for (string line; (line = Console.ReadLine()) != null;)
{
    Console.WriteLine(Game.Command(line));
}

public static class Game
{
    public static void Load()
    {
        // Registered before LoadScene, because the next frame looks the scene up by name.
        Engine.scenes["Game"] = Build;
        UnityEngine.SceneManagement.SceneManager.LoadScene("Game");
        Engine.Frame();
    }

    public static void Build()
    {
        // The template and its pieces are never entered, so Find misses them; piece i = 3 sits at
        // (0.2, 0.1), the others at the other ±0.2, ±0.1 corners.
        GameObject broken = new GameObject(typeof(BrokenBlock));
        for (int i = 0; i < 4; i++)
        {
            GameObject piece = new GameObject(typeof(SpriteRenderer), typeof(Rigidbody2D));
            piece.transform.position = new Vector2(i % 2 * 0.4f - 0.2f, i / 2 * 0.2f - 0.1f);
            piece.transform.SetParent(broken.transform);
        }
        Block block = null;
        // Blocks 0 to 17 make two entered rows of nine at y 4.6 and 4.0, x from -4.4 to 4.4; block
        // 18, at (-4.4, 3.4), is never entered and is kept as the block template.
        for (int i = 0; i < 19; i++)
        {
            block = new GameObject(typeof(Block), typeof(SpriteRenderer)).GetComponent<Block>();
            block.scores = 10;
            block.broken_block_prefab = broken.GetComponent<BrokenBlock>();
            block.transform.position = new Vector2(1.1f * (i % 9 - 4), 4.6f - 0.6f * (i / 9));
            if (i < 18)
            {
                Engine.Enter(block.gameObject);
            }
        }
        AppBrain brain = Make<AppBrain>(0, 0, typeof(AudioSource));
        AudioClip[] clips = Enumerable.Range(1, 4).Select(i => new AudioClip { name = "hit" + i }).ToArray();
        // audioClips is not public, so the clips are set by reflection.
        typeof(AppBrain).GetField("audioClips", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(brain, clips);
        brain.block_prefab = block;
        brain.ball_speed = 5;
        brain.score_text = Make<Scores>(0, 0, typeof(Text));
        brain.score_text.GetComponent<Text>().text = "Scores: 0";
        brain.score_text.text_best = Make<Text>(0, 0);
        // Status lists the numbers whose Image is enabled.
        for (int i = 1; i <= 3; i++)
        {
            SelectDifficultButton button = Make<SelectDifficultButton>(0, 0, typeof(Image));
            button.number = i;
            button.selected = button.GetComponent<Image>();
        }
        Make<StartGameButton>(0, 0);
        Make<Player>(0, -4, typeof(Rigidbody2D)).speed = 8;
        // Up is stored as an angle, so it reads back as the unit vector (1/√5, 2/√5).
        Make<Ball>(0, -3.5f, typeof(Rigidbody2D), typeof(Collider2D)).transform.up = new Vector2(1, 2);
        Make<Bounds>(0, 5.5f).boundType = BoundsType.Up;
        Make<Bounds>(-5.5f, 0).boundType = BoundsType.Left;
        Make<Bounds>(5.5f, 0).boundType = BoundsType.Right;
        Make<Fail>(0, -5.5f);
        Make<Platform>(-7, -4.5f);
        Make<Jumper>(-7, -4, typeof(Rigidbody2D)).gameObject.tag = "Player";
        Make<Jumper>(7, -4, typeof(Rigidbody2D)).gameObject.tag = "Finish";
    }

    /// <summary>
    /// T goes first so GetComponent&lt;T&gt; returns it.
    /// </summary>
    private static T Make<T>(float x, float y, params Type[] types) where T : Component
    {
        GameObject obj = new GameObject(types.Prepend(typeof(T)).ToArray());
        obj.transform.position = new Vector2(x, y);
        Engine.Enter(obj);
        return obj.GetComponent<T>();
    }

    /// <summary>
    /// Searches only entered objects, in entry order, so indexes shift when objects leave.
    /// </summary>
    public static T[] Find<T>() => UnityEngine.Object.FindObjectsOfType<T>();

    public static string Command(string line)
    {
        // These lookups throw before Load has built a scene.
        Ball ball = Find<Ball>()[0];
        Collider2D collider = ball.GetComponent<Collider2D>();
        Collision2D collision = new Collision2D { gameObject = ball.gameObject };
        Block[] blocks = Find<Block>();
        int frames = 1;
        // A failed when-guard falls through; an unmatched line returns at default before any frame
        // runs.
        switch (line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            // Compared as text, so difficulty 02 matches no button.
            case ["difficulty", string n] when Find<SelectDifficultButton>().FirstOrDefault(b => $"{b.number}" == n) is { } button:
                button.OnPointerClick(new PointerEventData());
                break;
            case ["start"]:
                Find<StartGameButton>()[0].OnPointerClick(new PointerEventData());
                break;
            case ["left"]:
                // Keys are held only for this command's frames and cleared afterwards.
                Input.held.Add(KeyCode.LeftArrow);
                break;
            case ["right"]:
                Input.held.Add(KeyCode.RightArrow);
                break;
            case ["enter"]:
                Input.held.Add(KeyCode.Return);
                break;
            // For example, frames 5 runs five frames with no key held.
            case ["frames", string n] when int.TryParse(n, out frames):
                break;
            // The ball is set 0.4 below block i, counted in entry order, before the contact is
            // sent.
            case ["block", string n] when int.TryParse(n, out int i) && i >= 0 && i < blocks.Length:
                ball.transform.position = blocks[i].transform.position + new Vector3(0, -0.4f, 0);
                blocks[i].gameObject.SendMessage("OnCollisionEnter2D", collision);
                break;
            case ["paddle"]:
                Player paddle = Find<Player>()[0];
                ball.transform.position = paddle.transform.position + new Vector3(0, 0.4f, 0);
                paddle.gameObject.SendMessage("OnCollisionEnter2D", collision);
                break;
            // w is the lower-cased BoundsType name, such as up; the ball's Collider2D is the
            // trigger argument.
            case ["wall", string w] when Wall(w) is { } wall:
                wall.gameObject.SendMessage("OnTriggerEnter2D", collider);
                break;
            case ["out", string w] when Wall(w) is { } wall:
                ball.transform.position = wall.transform.position;
                wall.gameObject.SendMessage("OnTriggerExit2D", collider);
                break;
            case ["fail"]:
                Find<Fail>()[0].gameObject.SendMessage("OnTriggerEnter2D", collider);
                break;
            case ["jump"]:
                // The contact's other body becomes the Player-tagged jumper instead of the ball.
                collision.gameObject = Find<Jumper>().First(j => j.gameObject.tag == "Player").gameObject;
                Find<Platform>()[0].gameObject.SendMessage("OnCollisionStay2D", collision);
                break;
            default:
                return "not a command: " + line;
        }
        // A count of zero or less runs no frame.
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
        Input.held.Clear();
        return Status();
    }

    private static Bounds Wall(string name) => Find<Bounds>().FirstOrDefault(b => b.boundType.ToString().ToLower() == name);

    public static string Status()
    {
        Scores scores = Find<Scores>()[0];
        Ball ball = Find<Ball>()[0];
        BrokenBlock[] broken = Find<BrokenBlock>();
        // Positions drop z and print two decimals; alpha is that of the first piece of the last
        // entered broken block.
        return $"{scores.GetComponent<Text>().text} | {scores.text_best.text} | difficulty "
            + string.Join(",", Find<SelectDifficultButton>().Where(b => b.selected.enabled).Select(b => b.number))
            + $" | time {Time.timeScale} | blocks {Find<Block>().Length} | ball {(Vector2)ball.transform.position} v {ball.rig.velocity}"
            + $" | paddle {(Vector2)Find<Player>()[0].transform.position} | clip {Find<AudioSource>()[0].played?.name ?? "none"}"
            + $" | broken {broken.Length}" + (broken.Length > 0 ? $" alpha {broken[^1].sprites[0].color.a:0.00}" : "")
            + " | jumpers " + string.Join(" ", Find<Jumper>().Select(j => j.rig.velocity.y.ToString("0.0")));
    }
}
