// The touch screen of the player: touches in world units become the engine's pointer input and
// frames, typed commands are carried out, and the active layout is told as text.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every touch call steps the engine one frame itself and the helpers run synchronously. All of a
/// command's frames therefore pass before it returns, and calls must come in the order the gesture
/// needs.
/// </summary>
public static class TouchScreen
{
    // Frames run after a touch so the game can answer it.
    public const int AnswerFrames = 3;
    // Longest move of the finger in one frame during a drag, in world units.
    public const float DragStep = 0.2f;

    /// <summary>
    /// Execute returns this for an unknown command, a wrong count of numbers, a number that does
    /// not parse, or a negative wait.
    /// </summary>
    public const string Usage =
        "commands: tap x y | drag x1 y1 x2 y2 | down x y | move x y | up x y | wait seconds | look | quit";

    /// <summary>
    /// Down and Move send the same held pointer and differ only in name, so a Move with no Down
    /// before it reaches Input.SetMouse exactly as a Down would.
    /// </summary>
    public static void Down(float x, float y)
    {
        Touch(true, x, y);
    }

    public static void Move(float x, float y)
    {
        Touch(true, x, y);
    }

    public static void Up(float x, float y)
    {
        Touch(false, x, y);
    }

    /// <summary>
    /// The sequence is Down, three frames, Up, three frames: eight engine frames in all, with the
    /// press held through the first four.
    /// </summary>
    public static void Tap(float x, float y)
    {
        Down(x, y);
        Frames(AnswerFrames);
        Up(x, y);
        Frames(AnswerFrames);
    }

    /// <summary>
    /// The drag moves in equal steps no longer than DragStep, and the last step lands exactly on
    /// the end because k reaches 1. From (0, 0) to (1, 0): distance 1 gives 5 steps with moves at x
    /// = 0.2, 0.4 … 1.0, then Up and three frames, ten frames in all.
    /// </summary>
    public static void Drag(float x1, float y1, float x2, float y2)
    {
        Down(x1, y1);
        float distance = Mathf.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
        // Max keeps at least one step, so a drag of zero length still sends one Move, at the start
        // point.
        int steps = Mathf.Max(1, Mathf.CeilToInt(distance / DragStep));
        for (int i = 1; i <= steps; i++)
        {
            float k = (float)i / steps;
            Move(x1 + (x2 - x1) * k, y1 + (y2 - y1) * k);
        }
        Up(x2, y2);
        Frames(AnswerFrames);
    }

    /// <summary>
    /// The time is rounded to whole frames, so a wait under half a frame runs none. A negative time
    /// gives a negative count, for which the loop in Frames never runs.
    /// </summary>
    public static void Wait(float seconds)
    {
        Frames(Mathf.RoundToInt(seconds / EngineLoop.FrameTime));
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            EngineLoop.Step();
        }
    }

    /// <summary>
    /// The world point is taken at z = 0 and turned into screen pixels by the main camera. The step
    /// after it gives each pointer change a frame of its own.
    /// </summary>
    static void Touch(bool held, float x, float y)
    {
        Input.SetMouse(held, Camera.main.WorldToScreenPoint(new Vector3(x, y, 0f)));
        EngineLoop.Step();
    }

    public static string Execute(string commandLine)
    {
        // A null separator splits on any whitespace and empty entries are dropped, so "  tap   1 2
        // " gives three words. A blank line returns an empty string without running a frame.
        string[] words = commandLine.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return "";
        }
        // Only the command is lower-cased, so "TAP 1 2" works. The when clauses below also check
        // the count of numbers, and any mismatch falls to default.
        string command = words[0].ToLowerInvariant();
        float[] n = Numbers(words);
        if (n == null)
        {
            return Usage;
        }
        // The scene is read before and after so the reply can tell of a layout change. look and
        // quit return early and never report one.
        GameManager.Scenes before = GameManager.Instance.gSceneName;
        string output = "";
        switch (command)
        {
            case "tap" when n.Length == 2:
                Tap(n[0], n[1]);
                break;
            case "drag" when n.Length == 4:
                Drag(n[0], n[1], n[2], n[3]);
                break;
            case "down" when n.Length == 2:
                Down(n[0], n[1]);
                Frames(AnswerFrames);
                break;
            case "move" when n.Length == 2:
                Move(n[0], n[1]);
                Frames(AnswerFrames);
                break;
            case "up" when n.Length == 2:
                Up(n[0], n[1]);
                Frames(AnswerFrames);
                break;
            // A negative wait fails this clause and is answered with Usage.
            case "wait" when n.Length == 1 && n[0] >= 0f:
                Wait(n[0]);
                break;
            // The description is taken before the answer frames run, so it shows the state at the
            // moment look was typed.
            case "look" when n.Length == 0:
                output = Look();
                Frames(AnswerFrames);
                return output;
            case "quit" when n.Length == 0:
                return "bye";
            default:
                return Usage;
        }
        GameManager.Scenes after = GameManager.Instance.gSceneName;
        // The reply is empty when the layout stayed the same; a tap that switches to Mosaic
        // returns "layout Mosaic".
        return after != before ? "layout " + after : "";
    }

    /// <summary>
    /// Every word after the command is parsed with the invariant culture, so "1.5" reads the same
    /// on every locale. The first word that fails makes the whole result null, and a command alone
    /// gives an empty array.
    /// </summary>
    static float[] Numbers(string[] words)
    {
        float[] numbers = new float[words.Length - 1];
        for (int i = 1; i < words.Length; i++)
        {
            if (!float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i - 1]))
            {
                return null;
            }
        }
        return numbers;
    }

    // The active layout: a first line with its name and the coins, then one line for each visible
    // object under its root (name, position, colour, sprite, text), in hierarchy order. Objects off
    // the screen, scaled to nothing, fully transparent or turned away from the camera are left out.
    public static string Look()
    {
        GameManager game = GameManager.Instance;
        StringBuilder text = new StringBuilder();
        text.Append("layout ").Append(game.gSceneName).Append(", coins ").Append(MoneyController.Instance.Cash);
        // The root is the controller stored at the scene's enum value. The walk starts from zero
        // angles, so the root's own rotation is added in Describe.
        Describe(game.controllers[(int)game.gSceneName].self.transform, Vector3.zero, text);
        return text.ToString();
    }

    /// <summary>
    /// An inactive object is skipped together with all its children. Local Euler angles are summed
    /// down the tree, and that sum, not the world rotation, is what FacesCamera tests.
    /// </summary>
    static void Describe(Transform transform, Vector3 parentAngles, StringBuilder text)
    {
        if (!transform.gameObject.activeInHierarchy)
        {
            return;
        }
        Vector3 angles = parentAngles + transform.localEulerAngles;
        string line = Line(transform, angles);
        if (line != null)
        {
            text.AppendLine().Append(line);
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            Describe(transform.GetChild(i), angles, text);
        }
    }

    static string Line(Transform transform, Vector3 angles)
    {
        GameObject go = transform.gameObject;
        Vector3 scale = transform.lossyScale;
        // A world scale below 0.001 on either axis counts as invisible, so such an object gets no
        // line.
        if (Mathf.Abs(scale.x) < 0.001f || Mathf.Abs(scale.y) < 0.001f)
        {
            return null;
        }
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        Text label = go.GetComponent<Text>();
        TextMesh mesh = go.GetComponent<TextMesh>();
        Image image = go.GetComponent<Image>();
        LineRenderer line = go.GetComponent<LineRenderer>();
        Color colour = new Color(0f, 0f, 0f, 0f);
        // A sprite counts only if its renderer is on, it has a sprite and it faces the camera. Its
        // alpha is then multiplied by GameScene.Fade, and an alpha of zero drops it.
        bool showsSprite = sprite && sprite.enabled && sprite.sprite && FacesCamera(angles);
        if (showsSprite)
        {
            colour = sprite.color;
            colour.a *= GameScene.Fade(sprite);
            showsSprite = colour.a > 0f;
        }
        // Without a visible sprite, an object is listed only if it has a Text, TextMesh, Image or
        // LineRenderer; any hidden sprite on it is left out of its line.
        if (!showsSprite && !label && !mesh && !image && !line)
        {
            return null;
        }
        // An object with no shown sprite is tested by its position alone. A sprite stays listed
        // while any part of its bounds overlaps the rectangle of ±HalfWidth by ±HalfHeight about
        // the origin.
        Bounds bounds = showsSprite ? sprite.bounds : new Bounds(transform.position, Vector3.zero);
        if (bounds.max.x < -HalfWidth || bounds.min.x > HalfWidth || bounds.max.y < -HalfHeight || bounds.min.y > HalfHeight)
        {
            return null;
        }
        StringBuilder text = new StringBuilder(go.name);
        text.Append(" at ").Append(Pair(transform.position.x, transform.position.y));
        if (showsSprite)
        {
            text.Append(" sprite ").Append(sprite.sprite.name).Append(" colour ").Append(Hex(colour));
        }
        if (image)
        {
            text.Append(" fill ").Append(F(image.fillAmount)).Append(" colour ").Append(Hex(image.color));
        }
        if (label)
        {
            text.Append(" text \"").Append(label.text).Append('"');
        }
        if (mesh)
        {
            text.Append(" text \"").Append(mesh.text).Append('"');
        }
        // Only the first two points of a line are reported.
        if (line && line.positionCount >= 2)
        {
            Vector3 a = line.GetPosition(0);
            Vector3 b = line.GetPosition(1);
            text.Append(" line ").Append(Pair(a.x, a.y)).Append("-").Append(Pair(b.x, b.y));
        }
        // Scale is shown when either axis differs from 1 by more than 0.005, so a negative
        // (flipped) scale also shows.
        if (Mathf.Abs(scale.x - 1f) > 0.005f || Mathf.Abs(scale.y - 1f) > 0.005f)
        {
            text.Append(" scale ").Append(Pair(scale.x, scale.y));
        }
        // Only the object's own local rotation is written here, not the summed angles used by
        // FacesCamera.
        Vector3 own = transform.localEulerAngles;
        if (own != Vector3.zero)
        {
            text.Append(" rotation (").Append(F(own.x)).Append(", ").Append(F(own.y)).Append(", ").Append(F(own.z)).Append(')');
        }
        Animation animation = go.GetComponent<Animation>();
        if (animation)
        {
            foreach (string clip in GameScene.ClipNames(animation))
            {
                if (animation.IsPlaying(clip))
                {
                    text.Append(" playing ").Append(clip);
                }
            }
        }
        Collider2D collider = go.GetComponent<Collider2D>();
        // Only a Collider2D that is present but disabled adds "untouchable"; an object with no
        // collider gets no mark.
        if (collider && !collider.enabled)
        {
            text.Append(" untouchable");
        }
        return text.ToString();
    }

    const float HalfWidth = GameScene.ScreenWidth / 2f;
    const float HalfHeight = GameScene.ScreenHeight / 2f;

    // A sprite turned more than a quarter turn about x or y shows its back, which draws nothing
    // (a card's face is a sprite turned half a turn behind its back).
    static bool FacesCamera(Vector3 angles)
    {
        // This tests the product of the cosines. 0 or 360 gives 1 and shows; 180 about y gives -1
        // and hides; 180 about both x and y gives 1 and shows again. 90 gives about 0, below the
        // 0.01 margin, so a sprite seen edge-on hides.
        return Math.Cos(angles.x * Math.PI / 180.0) * Math.Cos(angles.y * Math.PI / 180.0) > 0.01;
    }

    static string Pair(float x, float y)
    {
        return "(" + F(x) + ", " + F(y) + ")";
    }

    static string F(float value)
    {
        // Always two decimals with a point, so 2.5 gives "2.50".
        return value.ToString("0.00", CultureInfo.InvariantCulture);
    }

    static string Hex(Color color)
    {
        // The colour is converted to 0..255 bytes and written as RGBA hex, so opaque red is
        // "FF0000FF".
        Color32 c = color;
        return c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2") + c.a.ToString("X2");
    }
}
