// One test for each job of the game, played frame by frame through the scenes of start/, then the
// rules that those jobs rest on.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Api;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests
{
    /// <summary>
    /// Holds all console text written during one test; xUnit builds a new instance for each test,
    /// so this starts empty every time. Text from every scene loaded within a test accumulates
    /// here, which is why the ad test counts occurrences across reloads.
    /// </summary>
    StringWriter output = new StringWriter();

    /// <summary>
    /// A static constructor runs once, before the first test of the class touches it, so scene
    /// registration happens before any Launch.
    /// </summary>
    static GameTests()
    {
        Scenes.Register();
    }
    // Each test keeps its own PlayerPrefs file and reads what the game prints.
    void Launch(string scene, RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
    {
        // A fresh GUID file name gives each test an empty prefs store, so first-launch branches
        // such as consent and the generated name run every time, and no test sees another's saved
        // values.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".prefs");
        // The platform is set before the scene loads, so code that runs during the load already
        // sees it.
        Application.platform = platform;
        // The pointer starts at (400, 300); steering tests move it from here, to (800, 300) in the
        // mouse test and to (400, 0) in the camera test.
        Input.mousePosition = new Vector3(400, 300);
        // Output is redirected before the load, so lines printed while the scene wakes are
        // captured too.
        System.Console.SetOut(output);
        Engine.Load(scene);
    }
    // A match in rm_game1 played just past its countdown.
    void Match(int player_max = 3)
    {
        Launch("rm_game1");
        // This is set after the load but before any time runs, so spawning during the first Play
        // sees the chosen AI count.
        Find<Map_Control>().player_max = player_max;
        // 3.1 s is just past the countdown: the countdown test sees start_game still false at 2.04
        // s and true at 3.04 s.
        Engine.Play(3.1f);
    }
    static T Find<T>() where T : Object
    {
        // FirstOrDefault yields null when nothing of that type is found, and the first match when
        // several are.
        return Object.FindObjectsOfType<T>().FirstOrDefault();
    }
    static Player_Control[] Leaders()
    {
        return Object.FindObjectsOfType<Player_Control>();
    }
    static Player_Control Human()
    {
        // Single throws unless exactly one leader has ai false, so every call also checks that
        // there is one human.
        return Leaders().Single(p => !p.ai);
    }
    static string Shown(string name)
    {
        // Single throws unless exactly one Text found carries this object name, so a missing or
        // hidden label fails the test here.
        return Object.FindObjectsOfType<Text>().Single(t => t.gameObject.name == name).text;
    }

    [Fact]
    public void Boot_FirstLaunchAsksForConsent_LaterLaunchesGoStraightToTheAds()
    {
        // Prefs are empty on this first launch, so loading routes to the consent scene.
        Launch("loading");
        Engine.Frame();
        Assert.Equal("GDPR", Application.loadedLevelName);
        Find<GdprConsent>().Decline();
        Engine.Frame();
        Assert.Equal(2, PlayerPrefs.GetInt("result_gdpr"));
        Assert.Equal("AppodealDemo", Application.loadedLevelName);
        // At 3.9 s the demo scene is still loaded; 0.2 s later the name screen is. The switch
        // therefore happens between 3.9 and 4.1 s after consent.
        Engine.Play(3.9f);
        Assert.Contains("Ads initialize 7", output.ToString());
        Assert.Equal("AppodealDemo", Application.loadedLevelName);
        Engine.Play(0.2f);
        Assert.Equal("rm_name", Application.loadedLevelName);

        // Reloading inside the same test keeps the prefs file, so the stored consent result makes
        // loading skip the consent scene.
        Engine.Load("loading");
        Engine.Frame();
        Assert.Equal("AppodealDemo", Application.loadedLevelName);
    }

    [Fact]
    public void NameScreen_FirstLaunchSavesAPlayerName_LaterLaunchesFillTheField_ATypedNameIsSaved()
    {
        Launch("rm_name");
        Engine.Frame();
        // The generated name is "player" followed by three or four digits, the first not zero,
        // such as player123. The field stays empty even though this name is saved.
        Assert.Matches("^player[1-9][0-9]{2,3}$", PlayerPrefs.GetString("name"));
        Assert.Equal("", Find<UI_Name>().inputName.text);
        Find<UI_Name>().inputName.text = "Bob";
        Find<UI_Name>().setName();

        // A reload keeps the prefs, so the name saved by setName is what fills the field.
        Engine.Load("rm_name");
        Engine.Frame();
        Assert.Equal("Bob", Find<UI_Name>().inputName.text);
    }

    [Theory]
    [InlineData(RuntimePlatform.LinuxPlayer, "rm_game1")]
    [InlineData(RuntimePlatform.Android, "rm_gameMoblie")]
    [InlineData(RuntimePlatform.IPhonePlayer, "rm_gameMoblie")]
    public void NameScreen_PlayShowsTheLoadPanelAndOpensTheMatchOfThePlatform(RuntimePlatform platform, string scene)
    {
        Launch("rm_name", platform);
        Find<UI_Name>().btnPlay();
        // The load panel text is set at the moment of the press; the scene change shows only after
        // the next frame.
        Assert.Equal("Loading...", Shown("txt_load"));
        Engine.Frame();
        Assert.Equal(scene, Application.loadedLevelName);
    }

    [Fact]
    public void Match_CountsDown321_RunsAnUnpaddedClock_SpawnsTheHumanFirstThenTheAI()
    {
        Launch("rm_game1");
        Map_Control map = Find<Map_Control>();
        // Set before any time runs. After 1.04 s the label reads "2:5", which is 125 s as minutes
        // and unpadded seconds, so the clock already runs during the countdown.
        map.time_game = 126;
        Engine.Play(1.04f);
        Assert.Equal("3", Shown("txt_start"));
        Assert.Equal("2:5", Shown("txt_time_game"));
        Player_Control[] leaders = Leaders();
        // The count asserts one human plus player_max AI leaders. The team list then also pins the
        // scene's default player_max at 3, with teams 10 to 13.
        Assert.Equal(map.player_max + 1, leaders.Length);
        Assert.Equal(new[] { 10, 11, 12, 13 }, leaders.Select(p => p.team).OrderBy(t => t));
        Assert.Equal(10, Human().team);
        foreach (Town town in Object.FindObjectsOfType<Town>())
        {
            // No leader may spawn within 1 unit of any town.
            Assert.DoesNotContain(leaders, p => Vector2.Distance(p.transform.position, town.transform.position) < 1);
        }

        Engine.Play(1);
        Assert.Equal("2", Shown("txt_start"));
        Assert.False(map.start_game);
        Engine.Play(1);
        // The label is read through the field because it has been deactivated, so Shown could no
        // longer find it. It keeps its last text, "1".
        Assert.Equal("1", map.txt_start.text);
        Assert.False(map.txt_start.gameObject.activeSelf);
        Assert.True(map.start_game);
        // 2.04 s after the previous check the clock reads 2:3, i.e. 123 s.
        Assert.Equal("2:3", Shown("txt_time_game"));
    }

    [Fact]
    public void Swarm_TintedNamedAndRingedByTheGameData_TheHumanFollowsTheMouseInsideTheMap()
    {
        Launch("rm_game1");
        // The name is set after the load but before the first frame, so the human's label picks it
        // up.
        PlayerPrefs.SetString("name", "Bob");
        Engine.Play(1.1f);
        Player_Control human = Human();
        Assert.Equal("Bob", human.txt_name.text);
        string[] names = Leaders().Where(p => p.ai).Select(p => p.player_name).ToArray();
        // Comparing with Distinct fails on any repeated AI name.
        Assert.Equal(names.Distinct(), names);
        Assert.All(names, n => Assert.Contains(n, Scr_GameData.In.List_Names));
        foreach (Player_Control p in Leaders())
        {
            Assert.Equal(10, p.smi_chi.Count);
            // The hue adjust is team / 10 in x; team 12, for example, gives (1.2, 0, 0, 0).
            Assert.Equal(new Vector4(p.team / 10.0f, 0, 0, 0), p.model.sharedMaterial.values["_HSLAAdjust"]);
            // Each follower shares its leader's material instance, so the tint set on the leader
            // applies to the whole swarm.
            Assert.All(p.smi_chi, s => Assert.Same(p.model.sharedMaterial, s.spr_smi.sharedMaterial));
            Assert.All(p.smi_chi, s => Assert.Contains(s.spr_smi.sprite, Scr_GameData.In.Spr_Smi));
        }
        Engine.Play(2);
        // The score label is the follower count as plain text, e.g. "10".
        Assert.All(Leaders(), p => Assert.Equal(p.smi_chi.Count + "", p.txt_score.text));
        // Each follower's move target lies 0.6 to 0.8 units from its leader.
        Assert.All(human.smi_chi.Take(10), s => Assert.InRange(Vector2.Distance(s.pos_move, human.transform.position), 0.6f, 0.8f));

        Place(human, new Vector3(13, 0));
        // The camera is centred on the human, so the pointer at x 800 sits to its right.
        Camera.main.transform.position = new Vector3(13, 0, -10);
        Input.mousePosition = new Vector3(800, 300);
        Engine.Play(0.25f);
        // From x 13 the human reaches about 14 in 0.25 s, roughly 4 units per second.
        Assert.InRange(human.transform.position.x, 13.9f, 14.1f);
        Engine.Play(1);
        // After another second the position is exactly 15 rather than past it, so the movement is
        // held at x 15.
        Assert.Equal(15, human.transform.position.x);
    }

    [Fact]
    public void Swarm_OnMobileTheHumanFollowsTheMoveJoystick_OnDesktopItIsHidden()
    {
        Launch("rm_gameMoblie", RuntimePlatform.Android);
        Engine.Play(3.1f);
        Place(Human(), Vector3.zero);
        // Full left on the joystick for 0.5 s moves the human from 0 to about -2, the same rate of
        // roughly 4 units per second seen with the mouse.
        UltimateJoystick.Find("move").horizontal = -1;
        Engine.Play(0.5f);
        Assert.InRange(Human().transform.position.x, -2.1f, -1.9f);

        // Same scene, but with the default desktop platform the move joystick is not found.
        Launch("rm_gameMoblie");
        Engine.Play(1.1f);
        Assert.Null(UltimateJoystick.Find("move"));
    }

    [Fact]
    public void Swarm_AnAILeaderChasesATownThatItsSensorFinds()
    {
        Match();
        Vector3[] towns = Object.FindObjectsOfType<Town>().Select(t => t.transform.position).ToArray();
        bool chased = false;
        // The test polls for up to 1000 frames. A chase counts once any AI move target lies within
        // 0.01 of a town position taken at the start.
        for (int i = 0; i < 1000 && !chased; i++)
        {
            Engine.Frame();
            chased = Leaders().Any(p => p.ai && towns.Any(t => Vector2.Distance(t, p.pos_ai_move) < 0.01f));
        }
        Assert.True(chased);
    }

    [Fact]
    public void Town_IsDrainedTo20PercentOfItsHP_ThenTurnsIntoFollowersOfTheSwarmThatTookIt()
    {
        Match(1);
        Player_Control human = Human(), ai = Leaders().Single(p => p.ai);
        Place(human, new Vector3(0, 0));
        // The AI is parked at x 14 with zero speed, so only the human's swarm is near the town at
        // the origin.
        Place(ai, new Vector3(14, 0));
        ai.mspeed = 0;
        Camera.main.transform.position = new Vector3(0, 0, -10);
        // An undamaged town is chosen so the drain starts from full HP.
        Town town = Object.FindObjectsOfType<Town>().First(t => t.Town_HP == t.Town_HP_Max);
        town.transform.position = Vector3.zero;
        int before = human.smi_chi.Count;
        Engine.Play(0.1f);
        Assert.InRange(town.Town_HP, 0.21f * town.Town_HP_Max, 0.99f * town.Town_HP_Max);
        // The colour mask is the fraction lost: at 60% HP it is 0.4.
        Assert.Equal(1 - town.Town_HP / town.Town_HP_Max, town.GetComponent<SpriteRenderer>().sharedMaterial.values["_ColorMask"]);
        Assert.Equal(1f, town.GetComponent<SpriteRenderer>().sharedMaterial.values["_HSVAAdjust"]);
        Engine.Play(1);
        // A destroyed Unity object compares equal to null, while the managed object can still be
        // read, which is what allows the next line.
        Assert.True(town == null);
        // The town goes at or up to 0.21 below 20% of its max HP, and the human gains 5 followers.
        Assert.InRange(town.Town_HP, 0.2f * town.Town_HP_Max - 0.21f, 0.2f * town.Town_HP_Max);
        Assert.Equal(before + 5, human.smi_chi.Count);
    }

    // Moves a leader and its followers to a spot clear of the towns.
    static void Place(Player_Control leader, Vector3 at)
    {
        leader.transform.position = at;
        // Followers are moved with the leader, so they start from the new spot.
        leader.smi_chi.ForEach(s => s.transform.position = at);
    }

    // Brings a follower of each swarm together at `at`, after a frame apart, with the leaders held at x
    // -5 (human) and 5 and the powers given.
    static (Smi_Control, Smi_Control) Meet(Vector3 at, int human_power, int ai_power)
    {
        Player_Control human = Human(), ai = Leaders().Single(p => p.ai);
        // Zero speed keeps both leaders at x -5 and 5, so each follower's distance to its leader
        // is fixed by this method.
        human.mspeed = ai.mspeed = 0;
        human.transform.position = new Vector3(-5, 0);
        ai.transform.position = new Vector3(5, 0);
        Smi_Control mine = human.smi_chi[0], theirs = ai.smi_chi[0];
        mine.transform.position = at;
        theirs.transform.position = at + new Vector3(3, 0);
        // With both powers 0, the first frame, with the followers 3 units apart, lets nothing be
        // taken before the real meeting.
        human.power = ai.power = 0;
        Engine.Frame();
        theirs.transform.position = mine.transform.position;
        human.power = human_power;
        ai.power = ai_power;
        // One frame with the followers overlapping and the given powers decides the steal.
        Engine.Frame();
        return (mine, theirs);
    }

    [Fact]
    public void Stealing_TheStrongerSwarmTakes_ATieTakesNothing_AStragglerCounts500Weaker()
    {
        Match(1);
        Player_Control human = Human(), ai = Leaders().Single(p => p.ai);
        (Smi_Control mine, Smi_Control theirs) = Meet(new Vector3(0, 2), 20, 10);
        Assert.Same(human, theirs.player_con);
        Assert.Contains(theirs, human.smi_chi);
        Assert.DoesNotContain(theirs, ai.smi_chi);

        (mine, theirs) = Meet(new Vector3(0, -2), 10, 10);
        Assert.Same(human, mine.player_con);
        Assert.Same(ai, theirs.player_con);

        (mine, theirs) = Meet(new Vector3(-4, 0), 10, 20);
        Assert.Same(human, theirs.player_con);
    }

    [Fact]
    public void MatchEnds_WhenTimeRunsOut_TheHumanSavesItsScoreAndTheEndPanelOpens()
    {
        Match();
        Player_Control human = Human();
        // 3.1 + 58 = 61.1 s after launch, every leader is gone and the human's power has been
        // saved.
        Engine.Play(58);
        Assert.Empty(Leaders());
        Assert.Equal(human.power, PlayerPrefs.GetInt("score_online"));
        Assert.True(Find<UI_Game>().panel_end.activeSelf);
    }

    [Fact]
    public void MatchEnds_ForALeaderWithNoFollowers_AndForTheLastLeaderLeft()
    {
        Match(1);
        Player_Control human = Human(), ai = Leaders().Single(p => p.ai);
        ai.smi_chi.Clear();
        // One frame removes the AI with no followers, but one leader still remains, so the panel
        // stays closed.
        Engine.Frame();
        Assert.False(ai.gameObject.activeSelf);
        Assert.False(Find<UI_Game>().panel_end.activeSelf);
        // On the next frame the human, as the last leader left, is removed and the end panel
        // opens.
        Engine.Frame();
        Assert.False(human.gameObject.activeSelf);
        Assert.True(Find<UI_Game>().panel_end.activeSelf);
    }

    [Fact]
    public void Camera_FollowsTheHumanLeader()
    {
        Match();
        Player_Control human = Human();
        // The pointer at the bottom-centre pulls the human; after 1 s the camera is within 1 unit
        // of it in x and y, and keeps z at -10.
        Input.mousePosition = new Vector3(400, 0);
        Engine.Play(1);
        Vector3 cam = Camera.main.transform.position;
        Assert.InRange(Vector2.Distance(cam, human.transform.position), 0, 1);
        Assert.Equal(-10, cam.z);
    }

    [Fact]
    public void Ranking_ListsTheTopRowsEverySecond_AndClearsRowsItNoLongerFills()
    {
        Match();
        // 3.1 + 0.94 = 4.04 s. Each row reads "score:name", the filled rows are sorted by score,
        // highest first, and rows past the leader count are empty.
        Engine.Play(0.94f);
        Player_Control[] leaders = Leaders();
        string[] rows = Enumerable.Range(1, 5).Select(i => Shown("txt_rank" + i)).ToArray();
        Assert.Equal(leaders.Select(p => p.player_name).OrderBy(n => n), rows.Take(leaders.Length).Select(r => r.Split(':')[1]).OrderBy(n => n));
        int[] scores = rows.Take(leaders.Length).Select(r => int.Parse(r.Split(':')[0])).ToArray();
        Assert.Equal(scores.OrderByDescending(s => s), scores);
        Assert.All(rows.Skip(leaders.Length), r => Assert.Equal("", r));

        // All AIs but the first are deactivated, leaving two leaders, so after the next refresh
        // row 3 must be cleared.
        foreach (Player_Control p in Leaders().Where(p => p.ai).Skip(1))
        {
            p.gameObject.SetActive(false);
        }
        Engine.Play(1);
        Assert.Equal("", Shown("txt_rank3"));
    }

    static string[] Rows(LB_Board_Ex board)
    {
        // The board's rows are read as child Text labels in child order.
        return Enumerable.Range(0, board.board_list.childCount).Select(i => board.board_list.GetChild(i).GetComponent<Text>().text).ToArray();
    }

    [Fact]
    public void Leaderboard_SubmitsTheScore_ListsTheTopAndThisDevice_TakesTestAndLowerScores()
    {
        Match();
        PlayerPrefs.SetString("name", "Zed");
        // With no followers the human's match ends, so the end panel opens and the score is
        // submitted.
        Human().smi_chi.Clear();
        Engine.Play(0.6f);
        Assert.Contains("Call : Add", output.ToString());
        LB_Board_Ex board = Find<LB_Board_Ex>();
        // Row 0 is this device's own entry and row 1 the top rank; the player's saved score
        // appears in some row.
        Assert.StartsWith("Me. :", Rows(board)[0]);
        Assert.StartsWith("#1. :", Rows(board)[1]);
        Assert.Contains(Rows(board), r => r.EndsWith(". :Zed - " + PlayerPrefs.GetInt("score_online")));

        board.test_InputScore.text = "1000000";
        // The test score goes in under "test" plus digits and takes rank 1. Score 3, sent by the
        // lower-score button, is listed too after one frame.
        board.TestAddScoreMax();
        PlayerPrefs.SetInt("score_online", 3);
        board.btnADDScoreMin();
        board.btnGetTOP();
        Engine.Frame();
        Assert.Matches("^#1. :test[0-9]+ - 1000000$", Rows(board)[1]);
        Assert.Contains(Rows(board), r => r.EndsWith(". :Zed - 3"));
    }

    [Theory]
    [InlineData("rm_game1", 0)]
    [InlineData("rm_gameMoblie", 5)]
    public void Leaderboard_SubmitsNothingForAZeroScoreOrFromTheMobileScene(string scene, int score)
    {
        Launch(scene);
        PlayerPrefs.SetInt("score_online", score);
        // The panel is opened by hand with a zero desktop score, or a score of 5 in the mobile
        // scene. No Add call is made, but the top list is still requested.
        Find<UI_Game>().panel_end.SetActive(true);
        Engine.Play(0.6f);
        Assert.DoesNotContain("Call : Add", output.ToString());
        Assert.Contains("BoardMax", output.ToString());
    }

    [Fact]
    public void EndScreen_TheFirstRetryWaitsForTheShownAd_ALaterOneReloadsAtOnce_ExitOpensTheNameScreen()
    {
        Launch("rm_game1");
        Appodeal.initialize("test", Appodeal.INTERSTITIAL);
        UI_Game game = Find<UI_Game>();
        // After the first retry the ad line appears once: Split gives one more piece than there
        // are occurrences. The reload comes a frame later, with a new UI_Game.
        game.BtnRetry();
        Assert.Equal(2, output.ToString().Split("Ads show 3").Length);
        Engine.Frame();
        Assert.Equal("rm_game1", Application.loadedLevelName);
        Assert.NotSame(game, Find<UI_Game>());

        game = Find<UI_Game>();
        // Two retries on the reloaded screen still reload it after one frame.
        game.BtnRetry();
        game.BtnRetry();
        Engine.Frame();
        Assert.NotSame(game, Find<UI_Game>());
        Find<UI_Game>().BtnExit();
        Engine.Frame();
        Assert.Equal("rm_name", Application.loadedLevelName);
        // By the end, after the retries and the exit, the ad line has appeared twice in all.
        Assert.Equal(3, output.ToString().Split("Ads show 3").Length);
    }

    [Fact]
    public void Ads_TheNameScreenShowsTheBannerAndCallsThePage_TheMatchHidesItAndCallsThePageOff()
    {
        Launch("rm_name");
        Engine.Frame();
        Assert.Contains("Ads show 8", output.ToString());
        Assert.Contains("Page call onVideoAds(onVideo)", output.ToString());
        Engine.Load("rm_game1");
        Engine.Frame();
        Assert.Contains("Ads hide 4", output.ToString());
        Assert.Contains("Page call offVideoAds(offVideo)", output.ToString());
    }

    [Fact]
    public void Sound_TheToggleIsKept_AndMutesAtTheNextWake()
    {
        Launch("rm_name");
        // With fresh prefs, sound starts on at full volume.
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("Sound: on", Shown("btnMuteOn"));
        Find<scr_audioMute>().btnMuteOn();
        Assert.Equal(0, AudioListener.volume);
        // Muting swaps the visible label from btnMuteOn to btnMuteOff, which is why Shown looks up
        // a different name.
        Assert.Equal("Sound: off", Shown("btnMuteOff"));

        Engine.Load("rm_name");
        // After a reload the mute is applied as the scene wakes, before any frame runs.
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("Sound: off", Shown("btnMuteOff"));
        Find<scr_audioMute>().btnMuteOn();
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("off", PlayerPrefs.GetString("audiom"));
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, "android")]
    [InlineData(RuntimePlatform.OSXEditor, "ios")]
    [InlineData(RuntimePlatform.LinuxPlayer, "android")]
    public void Rate_OpensTheStorePageOfThePlatform(RuntimePlatform platform, string store)
    {
        Launch("rm_name", platform);
        // The platform picks the store page: the OSX editor gets the ios page, while Android and
        // Linux get the android page.
        Find<Scr_Rate>().btnRate();
        Assert.Contains("Open URL https://store.example/" + store + "/app", output.ToString());
    }
}
