/*
 * Plays each script of src/ through a fresh LevelScene and checks what it leaves behind: the state
 * in PlayerPrefs, panels, lights, audio sources and the active scene. The constructor resets the
 * static engine before each test. Started builds the scene and runs one frame, so every Awake and
 * Start has run before a test acts. AssertShown is the shared check that a result panel is fully
 * visible and has taken over from the game: controls hidden and the canvas script disabled. Tests
 * that need a second scene from scratch call PlayerLoop.Reset themselves partway through.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What each script of src/ does, played through a level scene, each test from a clean engine.
/// </summary>
public class LevelTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every one of them.
    /// </summary>
    public LevelTests() => PlayerLoop.Reset();

    static LevelScene Started(float timeLeft = 45f)
    {
        LevelScene scene = new LevelScene(timeLeft);
        // One 0.2 s frame runs every Awake and Start; the game itself still waits for the Start
        // button, as the clock test shows.
        PlayerLoop.Frame(0.2f);
        return scene;
    }

    static void AssertShown(CanvasGroup panel, LevelScene scene)
    {
        // The three values are compared as one tuple, so a failure reports all of them together.
        Assert.Equal((1f, true, true), (panel.alpha, panel.interactable, panel.blocksRaycasts));
        Assert.False(scene.m_goControls.activeSelf);
        Assert.False(scene.m_Canvas.enabled);
    }

    [Theory]
    [InlineData(1, "Drive the car towers crime scene")]
    [InlineData(10, "Terrorist have plot 4 bombs")]
    [InlineData(-1, "Catch the robbers.")]
    public void MissionBriefingFollowsTheCurrentLevel(int level, string text)
    {
        // Read when the scene starts; with -1 the text preset by LevelScene is left as it is.
        PlayerPrefs.SetInt("currentLevel", level);
        Assert.StartsWith(text, Started().m_txtMission.text);
    }

    [Fact]
    public void LevelClockRunsAfterStartAndFailsTheLevelAtZero()
    {
        // Worked clock: 75.6 s reads "1 : 15" once started, so the fraction is dropped; a 70.4 s
        // frame leaves 5.2 s, shown as "05"; a 6 s frame runs it out, and after one more frame it
        // reads "0" with the failed panel up.
        LevelScene scene = Started(75.6f);
        PlayerLoop.Frame(1f);
        // Started left the prefs as a first run finds them: level 1, currentLevel -1, and money,
        // levelMoney and star created.
        Assert.Equal((1, -1), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("currentLevel")));
        Assert.True(new[] { "money", "levelMoney", "star" }.All(PlayerPrefs.HasKey));
        // Before Start is pressed the clock text has not been written, and the siren and lights
        // are off.
        Assert.Null(scene.m_txtTime.text);
        Assert.False(scene.m_asSiren.isPlaying || scene.m_ChangeLight.enabled);

        scene.m_btnStart.onClick.Invoke();
        Assert.True(scene.m_asSiren.isPlaying && scene.m_ChangeLight.enabled);
        // Zero-length frames move no time, so the clock still shows the full 75 s.
        PlayerLoop.Frame(0f);
        PlayerLoop.Frame(0f);
        Assert.Equal("1 : 15", scene.m_txtTime.text);
        PlayerLoop.Frame(70.4f);
        Assert.Equal("05", scene.m_txtTime.text);
        PlayerLoop.Frame(6f);
        PlayerLoop.Frame(0.2f);
        Assert.Equal("0", scene.m_txtTime.text);
        AssertShown(scene.m_cgFailed, scene);
        // Showing the failed panel also plays the click sound.
        Assert.True(scene.m_asClick.isPlaying);
    }

    [Fact]
    public void CompletingTheFurthestLevelUnlocksTheNextAndEveryWinPays()
    {
        // Level 3 is both the furthest unlocked and the one played, so winning it unlocks level 4.
        PlayerPrefs.SetInt("level", 3);
        PlayerPrefs.SetInt("currentLevel", 3);
        PlayerPrefs.SetInt("money", 50);
        PlayerPrefs.SetInt("levelMoney", 100);
        LevelScene scene = Started();
        scene.m_Canvas.ShowPanelCompleted();
        // A win adds levelMoney to money, 50 + 100 = 150, and gives one star.
        Assert.Equal((4, 150, 1), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("star")));
        AssertShown(scene.m_cgCompleted, scene);

        // Replaying an earlier level leaves level at 4 but still pays: money 150 + 100 = 250, star
        // 2.
        PlayerPrefs.SetInt("currentLevel", 2);
        scene.m_Canvas.ShowPanelCompleted();
        Assert.Equal((4, 250, 2), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("star")));
    }

    [Fact]
    public void PoliceCarClearsTheBombsAndCatchesTheRobber()
    {
        LevelScene scene = Started();
        foreach (Collider bomb in scene.m_cldBombs)
        {
            // The robber's AI stays off until the last bomb is cleared.
            Assert.False(scene.m_Robber.enabled);
            scene.Touch(bomb);
            // Destroy takes effect only at the end of a frame, so one frame runs before the bomb
            // is checked.
            PlayerLoop.Frame(0.2f);
            Assert.True(bomb.gameObject == null);
        }
        Assert.True(scene.m_Robber.enabled);
        Assert.Equal(0f, scene.m_cgCompleted.alpha);

        scene.Touch(scene.m_cldRobber);
        // The catch freezes every position and rotation axis of the robber's body and stops both
        // AIs at once, with no frame in between.
        Assert.Equal(RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePosition,
            scene.m_cldRobber.gameObject.GetComponent<Rigidbody>().constraints);
        Assert.False(scene.m_Robber.enabled || scene.m_PoliceChase.enabled);
        Assert.True(scene.m_asRadio.isPlaying);
        AssertShown(scene.m_cgCompleted, scene);
        // Touching the caught robber again pays no second win.
        scene.Touch(scene.m_cldRobber);
        Assert.Equal(1, PlayerPrefs.GetInt("star"));

        // The last bomb of a level with no robber to release completes it.
        PlayerLoop.Reset();
        scene = Started();
        // AITarget is private, so it is cleared through Inspector.Set; m_goBooms is cut to one
        // bomb, so the first touch clears the last.
        Inspector.Set(scene.m_PoliceChase, "AITarget", null);
        scene.m_PoliceChase.m_goBooms = new[] { scene.m_cldBombs[0].gameObject };
        scene.Touch(scene.m_cldBombs[0]);
        PlayerLoop.Frame(0.2f);
        Assert.True(scene.m_cldBombs[0].gameObject == null);
        Assert.True(scene.m_asRadio.isPlaying);
        AssertShown(scene.m_cgCompleted, scene);
    }

    [Fact]
    public void RobberReachingItsDestinationFailsTheLevelOnce()
    {
        LevelScene scene = Started();
        scene.m_Robber.enabled = true;
        GameObject robber = scene.m_Robber.gameObject;
        // A bomb's trigger does nothing to the robber; only m_cldDestination fails the level.
        robber.SendMessage("OnTriggerEnter", scene.m_cldBombs[0]);
        Assert.True(scene.m_Robber.enabled);
        Assert.Equal(0f, scene.m_cgFailed.alpha);

        robber.SendMessage("OnTriggerEnter", scene.m_cldDestination);
        // One frame lets the script's own removal take effect, which is checked below as
        // m_ReachDestination == null.
        PlayerLoop.Frame(0.2f);
        Assert.False(scene.m_Robber.enabled);
        AssertShown(scene.m_cgFailed, scene);
        Assert.True(scene.m_ReachDestination == null);
        // Catching the robber after the level has failed completes nothing.
        scene.Touch(scene.m_cldRobber);
        Assert.Equal((0f, 0), (scene.m_cgCompleted.alpha, PlayerPrefs.GetInt("star")));

        // With its script gone, reaching the destination again leaves the robber's AI on, so the
        // failure happens only once.
        scene.m_Robber.enabled = true;
        robber.SendMessage("OnTriggerEnter", scene.m_cldDestination);
        Assert.True(scene.m_Robber.enabled);
    }

    [Fact]
    public void PoliceLightsSwapHalvesEveryFifthOfASecond()
    {
        LevelScene scene = Started();
        scene.m_btnStart.onClick.Invoke();
        // Worked timing after start: the first 0.2 s frame shows blue and white; 0.1 s later
        // nothing has changed; at 0.2 s the halves swap; and each further 0.2 s swaps them back.
        PlayerLoop.Frame(0.2f);
        Assert.Equal(new[] { false, true, true }, scene.m_goLights.Select(l => l.activeSelf));
        PlayerLoop.Frame(0.1f);
        Assert.Equal(new[] { false, true, true }, scene.m_goLights.Select(l => l.activeSelf));
        PlayerLoop.Frame(0.1f);
        Assert.Equal(new[] { true, false, false }, scene.m_goLights.Select(l => l.activeSelf));
        PlayerLoop.Frame(0.2f);
        Assert.Equal(new[] { false, true, true }, scene.m_goLights.Select(l => l.activeSelf));

        // Lights whose Start comes before PoliceChase's keep still until the game starts.
        PlayerLoop.Reset();
        scene = new LevelScene(45f);
        // Keeping PoliceChase disabled for the first frame lets V_ChangeLight's Start run before
        // PoliceChase's, the reverse of LevelScene's order.
        scene.m_PoliceChase.enabled = false;
        PlayerLoop.Frame(0f);
        scene.m_PoliceChase.enabled = true;
        PlayerLoop.Frame(0.2f);
        PlayerLoop.Frame(0.2f);
        Assert.All(scene.m_goLights, l => Assert.True(l.activeSelf));
        scene.m_btnStart.onClick.Invoke();
        PlayerLoop.Frame(0.2f);
        Assert.Equal(new[] { false, true, true }, scene.m_goLights.Select(l => l.activeSelf));

        // A V_ChangeLight with no lights is gone after its first frame.
        V_ChangeLight noLights = new GameObject("NoLights").AddComponent<V_ChangeLight>();
        PlayerLoop.Frame(0.2f);
        Assert.True(noLights == null);
    }

    [Fact]
    public void ChaserHeadsForThePlayerOnWheelsThatRestOnTheGround()
    {
        // No frame has run yet, so the positions set here are in place before the chaser's first
        // Update.
        LevelScene scene = new LevelScene(45f);
        V_ComputerChaser chaser = scene.m_Chaser;
        scene.m_PoliceChase.transform.position = new Vector3(5f, 2f, 10f);
        // Raising the rear right wheel collider to y = 3 puts it above the raised planes at y = 2,
        // and its wheel model then ends at 2.8 instead of on the ground.
        chaser.RearRightWheelCollider.transform.position = new Vector3(1f, 3f, -21.5f);
        PlayerLoop.Frame(0.25f);
        Assert.Equal("(5.0, 2.0, 10.0)", chaser.agent.destination.ToString());
        // 0.4 is the wheel radius above the ground plane at y = 0.
        Assert.Equal(0.4f, chaser.FrontLeftWheelTransform.position.y, 4);
        Assert.Equal(2.8f, chaser.RearRightWheelTransform.position.y, 4);
        // 60 rpm for a quarter second rolls the wheel a quarter turn: its up now points forward.
        Assert.Equal(1f, chaser.FrontLeftWheelTransform.up.z, 4);
    }

    [Fact]
    public void SceneButtonsSetTheTimeScaleAndLoadTheirScenes()
    {
        LevelScene scene = Started();
        M_SceneBase canvas = scene.m_Canvas;
        canvas.ButtonClick_Pause();
        Assert.Equal(0f, Time.timeScale);
        // Any scale other than 1, here 0.5, counts as paused, so the button sets it back to 1.
        Time.timeScale = 0.5f;
        canvas.ButtonClick_Pause();
        Assert.Equal(1f, Time.timeScale);

        // Each click starts from scene 7, a stopped clock and a silent click sound, and captures
        // the console to spot the interstitial ad request; every button must restore timeScale 1
        // and play the click.
        void Click(Action button, int loaded, bool ad)
        {
            SceneManager.LoadScene(7);
            Time.timeScale = 0f;
            scene.m_asClick.Stop();
            StringWriter console = new StringWriter();
            Console.SetOut(console);
            button();
            Assert.Equal((loaded, 1f, true, ad), (SceneManager.GetActiveScene().buildIndex, Time.timeScale,
                scene.m_asClick.isPlaying, console.ToString().Contains("interstitial ad")));
        }
        // Main menu loads 0 with no ad, level select loads 1 with an ad, the menu's level select
        // loads 1 without one, and Retry reloads the active scene 7 with an ad.
        Click(canvas.ButtonClick_MainMenu, 0, false);
        Click(canvas.ButtonClick_LevelSelect, 1, true);
        Click(canvas.ButtonClick_MenuLevelSelect, 1, false);
        Click(canvas.ButtonClick_Retry, 7, true);
    }

    [Fact]
    public void BackgroundMusicIsSharedAndSwitchedByItsButton()
    {
        PlayerPrefs.SetInt("money", 120);
        PlayerPrefs.SetInt("star", 3);
        LevelScene first = Started();
        // The canvas shows the saved money and star counts at Start.
        Assert.Equal(("120", "3"), (first.m_txtMoney.text, first.m_txtStar.text));
        Assert.Same(first.m_sprMusic[1], first.m_btnMusic.image.sprite);

        LevelScene second = Started();
        // The second scene's music source is gone after its first frame while the first one's
        // keeps playing, so the second canvas's button switches the first scene's music.
        Assert.True(second.m_asMusic == null);
        Assert.True(first.m_asMusic.isPlaying);
        second.m_Canvas.ButtonMusic_OnClick();
        Assert.False(first.m_asMusic.isPlaying);
        Assert.Same(second.m_sprMusic[0], second.m_btnMusic.image.sprite);
        second.m_Canvas.ButtonMusic_OnClick();
        Assert.True(first.m_asMusic.isPlaying);
        Assert.Same(second.m_sprMusic[1], second.m_btnMusic.image.sprite);
    }

    [Fact]
    public void InHouseBannersShowTheAdInLevelScenesOnly()
    {
        LevelScene scene = Started();
        RawImage banner = scene.m_goBanner.GetComponent<RawImage>();
        // Scene 3 is a menu index, so the banner gets no texture; loading 4 fills it from the
        // in-house ad, and its button opens the ad's link.
        SceneManager.LoadScene(3);
        Assert.Null(banner.texture);

        SceneManager.LoadScene(4);
        Assert.NotNull(banner.texture);
        StringWriter console = new StringWriter();
        Console.SetOut(console);
        scene.m_goBanner.GetComponent<Button>().onClick.Invoke();
        Assert.Contains("OpenURL(http://localhost/)", console.ToString());
    }

    [Fact]
    public void EffectIsGoneAfterOneSecond()
    {
        LevelScene scene = new LevelScene(45f);
        // The effect lasts one second: it is still there after 0.5 s and gone after 1 s.
        PlayerLoop.Frame(0.5f);
        Assert.True(scene.m_goEffect != null);
        PlayerLoop.Frame(0.5f);
        Assert.True(scene.m_goEffect == null);
    }
}
