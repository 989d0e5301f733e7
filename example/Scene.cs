// The engine's part: builds the scene as its scene file would, runs frames, turns commands into input, prints what shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Facebook.Unity;
using Facebook.Unity.Example;
using KWGameplay;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ScreenID = GameScreenManager.ScreenID;

public class Scene
{
    public const float FRAME = 1f / 32;
    const string USAGE = "commands: tap | wait S | drag X Y | pill | hit | back | background | levels | wipe down|up S | fade down|up S | fb LABEL | quit\n";

    public readonly ProjectPalette[] Palettes = { ScriptableObject.CreateInstance<ProjectPalette>(), ScriptableObject.CreateInstance<ProjectPalette>() };
    public readonly Camera Camera;
    public readonly Material Material = new Material();
    public readonly GameObject Ball;
    readonly MenuBase[] m_menus;
    int m_logLines = LogView.Lines.Count;

    public Scene(bool mobile = false)
    {
        PlayerLoop.NewScene();
        Constants.IsMobile = mobile;
        FB.AppId = "1234567890";
        (Palettes[0].levelColour, Palettes[1].levelColour) = (new Color(0.2f, 0.4f, 0.8f), new Color(0.9f, 0.6f, 0.1f));
        Palettes[0].playerParticleGradient = new Gradient();
        Make<ProjectPaletteManager>("Palettes").Set("m_palettes", Palettes.ToList<SimplePaletteScriptable>()).gameObject.SetActive(true);
        Make<GameManager>("Game").Set("m_columns", 3).Set("m_rows", 3).gameObject.SetActive(true);

        var start = Prefab<StartScreen>(ScreenID.START_SCREEN);
        start.Set("m_levelText", Child(start, "Level").AddComponent<Text>());
        var play = Prefab<GameScreen>(ScreenID.GAMEPLAY_SCREEN);
        play.Set("m_percent", Child(play, "Percent").AddComponent<Text>()).Set("m_levelText", Child(play, "Level").AddComponent<Text>());
        play.Set("m_moveTutorial", Child(play, "MoveTutorial", false)).Set("m_powerPillTutorial", Child(play, "PowerPillTutorial", false));
        var screens = new List<UI.Screen> { start, play, Prefab<LevelCompleteScreen>(ScreenID.LEVEL_COMPLETE_SCREEN), Prefab<GameOverScreen>(ScreenID.GAME_OVER_SCREEN), Prefab<LevelSelectScreen>(ScreenID.LEVEL_SELECT_SCREEN) };
        Make<GameScreenManager>("Screens").Set("m_screenPrefabs", screens).gameObject.SetActive(true);

        Camera = Make<Camera>("Camera");
        Camera.gameObject.AddComponent<CameraTransitionManager>().Set("m_material", Material);
        Camera.gameObject.AddComponent<Recolour>().Set("m_location", ProjectPaletteManager.Location.LEVEL_COLOUR).Set("m_bg", true).Set("m_camera", new List<Camera> { Camera });
        Camera.gameObject.SetActive(true);
        Ball = Make<PlayerController>("Ball").gameObject;
        Ball.AddComponent<Rigidbody>();
        Ball.AddComponent<BoxCollider2D>();
        Ball.AddComponent<TouchInput>();
        Ball.SetActive(true);

        var menus = Make<AccessTokenMenu>("Facebook").gameObject;
        m_menus = new MenuBase[] { menus.GetComponent<AccessTokenMenu>(), menus.AddComponent<AppEvents>(), menus.AddComponent<AppLinks>() };
        menus.SetActive(true);

        GameScreenManager.ReplaceScreen(ScreenID.START_SCREEN, true);
        PlayerLoop.Frame(FRAME);
    }

    public static void Main(string[] args)
    {
        var scene = new Scene(args.Contains("--mobile"));
        Console.Write(scene.Show());
        for (var line = Console.ReadLine(); line != null && line.Trim() != "quit"; line = Console.ReadLine())
        {
            Console.Write(scene.Run(line));
        }
    }

    public string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float a = 0, b = 0;
        bool Number(int i, out float value) => float.TryParse(words.ElementAtOrDefault(i), out value);
        switch (words.FirstOrDefault())
        {
            case "tap": Input.s_mouseButtonDown = true; break;
            case "wait" when Number(1, out a): Wait(a); return Show();
            case "drag" when Number(1, out a) && Number(2, out b): Drag(a, b); return Show();
            case "pill": Ball.SendMessage("OnTriggerEnter", new GameObject("PowerPill").AddComponent<Collider>()); break;
            case "hit": Ball.SendMessage("OnCollisionEnter", new Collision()); break;
            case "back": Input.s_keyDown = KeyCode.Escape; break;
            case "background": GameScreenManager.Instance.OpenScreens.LastOrDefault()?.OnBlackClicked(); break;
            case "levels": GameScreenManager.ReplaceScreen(ScreenID.LEVEL_SELECT_SCREEN, true); break;
            case "fb" when words.Length > 1: GUILayout.s_click = string.Join(" ", words.Skip(1)); break;
            case "wipe" or "fade" when words.Length == 3 && words[1] is "down" or "up" && Number(2, out a):
                var done = false;
                var name = (words[0] == "wipe" ? "Transition" : "Fade") + (words[1] == "up" ? "Up" : "Down");
                typeof(CameraTransitionManager).GetMethod(name).Invoke(CameraTransitionManager.Instance, new object[] { a, (Action)(() => done = true), null, null });
                while (!done)
                {
                    PlayerLoop.Frame(FRAME);
                }
                return Show();
            default: return USAGE;
        }
        PlayerLoop.Frame(FRAME);
        return Show();
    }

    public void Wait(float seconds)
    {
        for (var i = 0; i < Math.Round(seconds / FRAME); i++)
        {
            PlayerLoop.Frame(FRAME);
        }
    }

    // A step of at most a unit a frame, handed to the ball as the event system would.
    void Drag(float x, float y)
    {
        var (from, dx, dy) = (Input.mousePosition, x - Input.mousePosition.x, y - Input.mousePosition.y);
        var steps = (int)MathF.Ceiling(MathF.Sqrt(dx * dx + dy * dy));
        for (var i = 1; i <= steps; i++)
        {
            if (i == 1)
            {
                Ball.GetComponent<IBeginDragHandler>()?.OnBeginDrag(new PointerEventData { position = new Vector2(from.x, from.y) });
            }
            Input.mousePosition = new Vector3(from.x + dx * i / steps, from.y + dy * i / steps);
            Ball.GetComponent<IDragHandler>()?.OnDrag(new PointerEventData { position = new Vector2(Input.mousePosition.x, Input.mousePosition.y) });
            PlayerLoop.Frame(FRAME);
        }
    }

    public string Show()
    {
        var shown = new StringBuilder();
        foreach (var screen in GameScreenManager.Instance.OpenScreens)
        {
            shown.Append("screen " + screen.GetScreenID());
            foreach (Transform child in screen.transform)
            {
                var text = child.GetComponent<Text>();
                shown.Append(text ? " | " + text.text : child.gameObject.activeSelf ? " | shown " + child.name : "");
            }
            shown.AppendLine();
        }
        shown.AppendLine($"level {GameProgressManager.Level + 1} | background {Camera.backgroundColor} | _Cutoff {Material.GetFloat("_Cutoff"):F2} | _FadeSolidColour {Material.GetInt("_FadeSolidColour")} | ball {Ball.transform.position}");
        shown.AppendLine("facebook buttons: " + string.Join(", ", GUILayout.s_drawn));
        foreach (var menu in m_menus.Where(menu => menu.Status != null))
        {
            shown.AppendLine(menu.GetType().Name + " status: " + menu.Status);
        }
        for (; m_logLines < LogView.Lines.Count; m_logLines++)
        {
            shown.AppendLine("log: " + LogView.Lines[m_logLines]);
        }
        return shown.ToString();
    }

    // Kept inactive while the scene sets its fields.
    static T Make<T>(string name) where T : Component, new()
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject.AddComponent<T>();
    }

    static T Prefab<T>(ScreenID id) where T : UI.Screen, new()
    {
        return Make<T>(typeof(T).Name).Set("m_screenID", id);
    }

    static GameObject Child(Component parent, string name, bool active = true)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.SetActive(active);
        return child;
    }
}

public static class SceneFile
{
    public static T Set<T>(this T target, string field, object value)
    {
        FieldInfo info = null;
        for (var type = target.GetType(); info == null; type = type.BaseType)
        {
            info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        }
        info.SetValue(target, value);
        return target;
    }
}
