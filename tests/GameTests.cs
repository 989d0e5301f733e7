/*
 * Drives the game through text commands on a scene object and checks the text it reports back:
 * screens, percent painted, level, ball position, tutorials, palette colours, camera transition
 * shader values and menu statuses. Fresh clears saved prefs and static state before building a
 * scene. Play feeds commands in order to the same scene, so each test's later assertions continue
 * from the state left by earlier ones. Tests run one at a time because they share PlayerPrefs,
 * static fields and singletons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using KWGameplay;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a fresh run of the game: empty PlayerPrefs, the ball held, a new scene.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this initializer gives every test its own
    /// fresh scene.
    /// </summary>
    Scene m_scene = Fresh();

    static Scene Fresh(bool mobile = false)
    {
        PlayerPrefs.DeleteAll();
        // A static field outlives the scene, so it is reset here; otherwise a ball freed in one
        // test would start free in the next.
        PlayerController.s_canMove = false;
        return new Scene(mobile);
    }

    /// <summary>
    /// Only the last command's output is returned and earlier outputs are dropped; with no commands
    /// the result is the empty string.
    /// </summary>
    string Play(params string[] commands)
    {
        var shown = "";
        foreach (var command in commands)
        {
            shown = m_scene.Run(command);
        }
        return shown;
    }

    [Fact]
    public void FirstTapReplacesTheStartScreenWithPlay()
    {
        // The drag before the first tap leaves the ball at the origin, and the second tap changes
        // nothing.
        var shown = Play("drag 1 0", "tap", "tap");
        Assert.StartsWith("screen GAMEPLAY_SCREEN | 11% | LEVEL: 1\nlevel", shown);
        Assert.Contains("ball (0.00, 0.00, 0.00)", shown);
    }

    [Fact]
    public void PlayScreenShowsPercentAndLevelAndNoCellOutsideIsPainted()
    {
        // The level-complete path covers all nine cells with x and y from 0 to 2, and 11, 22 and
        // 33 percent fit one, two and three of those nine.
        Assert.StartsWith("screen GAMEPLAY_SCREEN | 22% | LEVEL: 1", Play("tap", "wait 0.1", "drag 1 0"));
        // Dragging to x 3 passes x 2, so one more cell is counted, while x 3 lies outside and adds
        // nothing.
        Assert.StartsWith("screen GAMEPLAY_SCREEN | 33% | LEVEL: 1", Play("drag 3 0", "wait 0.1"));
    }

    [Fact]
    public void MoveTutorialShowsUntilTheFirstMoveAndNeverAgainButNotAfterAMoveInItsDelay()
    {
        Assert.DoesNotContain("MoveTutorial", Play("tap", "drag 1 0", "wait 1"));
        m_scene = Fresh();
        // The tutorial appears between 0.45 and 0.5 seconds after the tap.
        Assert.DoesNotContain("MoveTutorial", Play("tap", "wait 0.45"));
        Assert.Contains("shown MoveTutorial", Play("wait 0.05"));
        Assert.DoesNotContain("MoveTutorial", Play("drag 1 0"));
        // A new scene without Fresh keeps PlayerPrefs, so this checks that the tutorial stays off
        // after being seen.
        m_scene = new Scene();
        Assert.DoesNotContain("MoveTutorial", Play("tap", "wait 1"));
    }

    [Fact]
    public void PowerPillTutorialShowsForTheFirstPillOnly()
    {
        Assert.DoesNotContain("PowerPillTutorial", Play("tap", "pill", "wait 0.25"));
        // The tutorial appears between 0.25 and 2.65 seconds after the first pill.
        Assert.Contains("shown PowerPillTutorial", Play("wait 2.4"));
        Assert.DoesNotContain("PowerPillTutorial", Play("wait 0.1"));
        Assert.DoesNotContain("PowerPillTutorial", Play("pill", "wait 1"));
    }

    [Fact]
    public void LastCellCompletesTheLevelThenTheNextPlaysInItsColour()
    {
        Assert.StartsWith("screen LEVEL_COMPLETE_SCREEN\n", Play("tap", "wait 0.1", "drag 2 0", "drag 2 1", "drag 0 1", "drag 0 2", "drag 2 2", "wait 2.9"));
        var shown = Play("wait 0.2");
        // The next level starts between 2.9 and 3.1 seconds after the last cell is painted.
        Assert.StartsWith("screen GAMEPLAY_SCREEN | 11% | LEVEL: 2\nlevel 2", shown);
        Assert.Contains("ball (0.00, 0.00, 0.00)", shown);
        Assert.Equal(m_scene.Palettes[1].levelColour, m_scene.Camera.backgroundColor);
    }

    [Fact]
    public void WallHitStopsTheBallAndEndsTheGameThenStartsAgain()
    {
        var shown = Play("tap", "drag 1 0", "hit", "drag 2 0");
        Assert.StartsWith("screen GAME_OVER_SCREEN\n", shown);
        Assert.Contains("ball (1.00, 0.00, 0.00)", shown);
        // Three seconds after game over the start screen returns with the ball back at the origin.
        shown = Play("wait 3");
        Assert.StartsWith("screen START_SCREEN | LEVEL: 1\n", shown);
        Assert.Contains("ball (0.00, 0.00, 0.00)", shown);
    }

    [Fact]
    public void LevelSelectOpensOverTheTopScreenAndClosesOnBackOrBackground()
    {
        Assert.StartsWith("screen START_SCREEN | LEVEL: 1\nscreen LEVEL_SELECT_SCREEN\nlevel", Play("levels"));
        Assert.StartsWith("screen START_SCREEN | LEVEL: 1\nlevel", Play("back"));
        Assert.StartsWith("screen START_SCREEN | LEVEL: 1\nlevel", Play("levels", "background"));
    }

    [Fact]
    public void RecolourTakesTheLevelsPaletteColourAndNoneIsRed()
    {
        var target = new GameObject("Targets");
        // The object stays inactive until the fields and level are set, so Recolour first acts on
        // activation.
        target.SetActive(false);
        var material = new Material();
        target.AddComponent<MeshRenderer>().materials = new[] { material };
        // The config type is private and nested, so it and a list of it are built through
        // reflection.
        var config = typeof(Recolour).GetNestedType("MaterialRecolour", BindingFlags.NonPublic);
        var configs = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(config));
        // Two configs share one renderer, one with the flag off and one with it on, so both the
        // _Tint property and the main colour are checked.
        foreach (var main in new[] { false, true })
        {
            configs.Add(Activator.CreateInstance(config, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { target.GetComponent<MeshRenderer>(), "_Tint", main }, null));
        }
        var (sprite, image, text, particles) = (target.AddComponent<SpriteRenderer>(), target.AddComponent<Image>(), target.AddComponent<Text>(), target.AddComponent<ParticleSystem>());
        target.AddComponent<Recolour>().Set("m_matConfig", configs).Set("m_sprites", new List<SpriteRenderer> { sprite }).Set("m_images", new List<Image> { image })
            .Set("m_text", new List<Text> { text }).Set("m_particles", new List<ParticleSystem> { particles }).Set("m_location", ProjectPaletteManager.Location.LEVEL_COLOUR);
        GameProgressManager.Level = 2;
        target.SetActive(true);

        var colour = m_scene.Palettes[0].levelColour;
        Assert.Equal(new[] { colour, colour, colour, colour, colour }, new[] { sprite.color, image.color, text.color, material.GetColor("_Tint"), material.color });
        Assert.Same(m_scene.Palettes[0].playerParticleGradient, particles.main.startColor);
        Assert.Equal(Color.red, ProjectPaletteManager.Instance.GetColourForLocation(ProjectPaletteManager.Location.NONE));
    }

    [Fact]
    public void CameraTransitionsMoveTheCutoffAndCallBackAtTheEnd()
    {
        Assert.Contains("_Cutoff 0.00 | _FadeSolidColour 1", Play("fade down 0.5", "fade up 0.5"));
        Assert.Contains("_Cutoff 1.00 | _FadeSolidColour 0", Play("wipe down 0.5"));
        var done = false;
        CameraTransitionManager.Instance.TransitionUp(1, () => done = true, new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.25f, 1)));
        // Seven frames into a one-second transition the cutoff is still 0.
        m_scene.Wait(7 * Scene.FRAME);
        Assert.Equal(0, m_scene.Material.GetFloat("_Cutoff"));
        // The camera moves before the end, and the matrix checked afterwards carries the new
        // position.
        m_scene.Camera.transform.position = new Vector3(4, 5, -10);
        m_scene.Wait(1);
        Assert.True(done);
        Assert.Equal(new Matrix4x4(new Vector3(4, 5, -10)), m_scene.Material.GetMatrix("_CamToWorld"));
    }

    [Fact]
    public void DragMovesTheBallAlongItsAxisKeepingTheGapToThePointer()
    {
        Play("tap");
        m_scene.Ball.transform.position = new Vector3(0, 0, 1);
        // The diagonal drag to (3, 1) leaves the ball at (2, 0), opening a gap of (1, 1); the
        // straight drag up to (3, 2) then moves y by 1 to give (2, 1), and z stays 1.
        Assert.Contains("ball (2.00, 0.00, 1.00)", Play("drag 2 0", "drag 3 1"));
        Assert.Contains("ball (2.00, 1.00, 1.00)", Play("drag 3 2"));
    }

    [Fact]
    public void FacebookMenusShowTheirResults()
    {
        var console = Console.Out;
        var log = new StringWriter();
        // The app event is written to the console, so output is captured here and restored before
        // the assertions.
        Console.SetOut(log);
        // Each Play returns only its last output, so three calls are joined to keep all three
        // results.
        var shown = Play("fb Refresh Access Token") + Play("fb Log FB App Event") + Play("fb Get App Link");
        Console.SetOut(console);
        Assert.Contains("AccessTokenMenu status: Error: no access token", shown);
        Assert.Contains("AppEvents status: Logged FB.AppEvent", shown);
        Assert.Contains("fb_mobile_achievement_unlocked  fb_description=Clicked 'Log AppEvent' button", log.ToString());
        Assert.Contains("facebook.com/analytics/1234567890", shown);
        Assert.Contains("AppLinks status: Result: no app link", shown);
        Assert.DoesNotContain("Fetch Deferred App Link", shown);
        // Only the mobile scene offers the deferred app link entry.
        m_scene = Fresh(true);
        Assert.Contains("AppLinks status: Result: no deferred app link", Play("fb Fetch Deferred App Link"));
    }
}
