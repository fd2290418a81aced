// What the editor's prefab and scene files would hold, built as code: the resources GameSetting,
// Player and Smi, and the game's scenes with every script of src/ where its job needs it. All the art
// is blank.
using UnityEngine;
using UnityEngine.UI;
using SensorToolkit;
using AppodealAds.Unity.Api;

/// <summary>
/// Register builds nothing yet besides the three resources: each scene delegate runs on every
/// Engine.Load of its name, so a scene's objects are made fresh each time.
/// </summary>
public static class Scenes
{
    // The towns' layer, the one that the leaders' sensors look on.
    const int TownLayer = 8;

    public static void Register()
    {
        // One material is shared by the player's model and the Smi sprite; Renderer.material
        // copies it on first read.
        Material sprites = new Material(Shader.Find("Sprites/Default"));
        Scr_GameData data = new Scr_GameData();
        data.Spr_Smi = new[] { new Sprite(), new Sprite(), new Sprite() };
        data.Sound_Game = new GameObject[0];
        data.List_Names = new[] { "Ant", "Bee", "Cricket", "Dragonfly", "Earwig", "Firefly", "Gnat", "Hornet" };
        Resources.Add("GameSetting", data);

        // These objects are built in the scene, then taken out of it by Resources.Add, so the
        // prefab objects get no Awake or Update; only their clones do.
        GameObject player = Obj("Player", null);
        player.tag = "Player";
        Player_Control control = player.AddComponent<Player_Control>();
        control.model = Obj("model", player).AddComponent<SpriteRenderer>();
        control.model.sharedMaterial = sprites;
        control.king = Obj("king", player).AddComponent<SpriteRenderer>();
        control.txt_name = Label("txt_name", "", player);
        control.txt_score = Label("txt_score", "", player);
        control.mspeed = 4;
        control.mat_color = new Material(Shader.Find("Custom/HSLAShader"));
        // The mask 1 << 8 = 256 lets the sensor find only colliders on the towns' layer.
        player.AddComponent<RangeSensor2D>().layers = 1 << TownLayer;
        Resources.Add("Player", player);

        GameObject smi = Obj("Smi", null);
        smi.tag = "Smi";
        smi.AddComponent<Smi_Control>();
        smi.AddComponent<Rigidbody2D>();
        smi.AddComponent<CircleCollider2D>();
        Obj("sprite", smi).AddComponent<SpriteRenderer>().sharedMaterial = sprites;
        Resources.Add("Smi", smi);

        // The order of registration gives loadedLevel and LoadLevel's index: loading 0, GDPR 1,
        // AppodealDemo 2, rm_name 3, rm_game1 4, rm_gameMoblie 5.
        Engine.Scene("loading", delegate { Obj("loading", null).AddComponent<loading>(); });
        Engine.Scene("GDPR", delegate
        {
            GameObject consent = Obj("GDPR", null);
            consent.AddComponent<GdprConsent>();
            Label("txt_consent", "May the ads be chosen for you?", consent);
            // The buttons are only labels; a press is the typed click command calling
            // GdprConsent.Agree or Decline.
            Label("btnAgree", "Agree", consent);
            Label("btnDecline", "Decline", consent);
        });
        Engine.Scene("AppodealDemo", delegate { Label("txt_loading", "Loading...", null).gameObject.AddComponent<ads_loading>(); });
        Engine.Scene("rm_name", delegate
        {
            GameObject ui = Obj("UI", null);
            UI_Name ui_name = ui.AddComponent<UI_Name>();
            ui_name.inputName = Obj("inputName", ui).AddComponent<InputField>();
            ui_name.panel_load = Obj("panel_load", ui);
            // The panel is inactive, so its components stay unwoken and FindObjectsOfType skips
            // its Text until something calls SetActive(true).
            ui_name.panel_load.SetActive(false);
            Label("txt_load", "Loading...", ui_name.panel_load);
            Label("btnPlay", "Play", ui);
            ui.AddComponent<scr_audioMute>().btnMute = new[] { Label("btnMuteOn", "Sound: on", ui).gameObject, Label("btnMuteOff", "Sound: off", ui).gameObject };
            ui.AddComponent<Scr_Rate>();
            Label("btnRate", "Rate", ui);
            ui.AddComponent<ads_banner>();
            ui.AddComponent<html_adson>();
        });
        Engine.Scene("rm_game1", delegate { Game(false); });
        Engine.Scene("rm_gameMoblie", delegate { Game(true); });
    }
    static void Game(bool mobile)
    {
        // The tag lets Camera.main find it; ScreenPointToRay maps the screen's centre, (400, 300),
        // to the camera's x and y.
        GameObject cam = Obj("Main Camera", null);
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<FollowTarget>();

        GameObject ui = Obj("UI", null);
        UI_Game game = ui.AddComponent<UI_Game>();
        game.panel_menu = Obj("panel_menu", ui);
        GameObject map = Obj("Map", null);
        // Layer 2 is skipped by Physics2D.Raycast, so a ray finds a town rather than the 30 by 20
        // map box that spans x -15..15 and y -10..10.
        map.layer = 2;
        map.AddComponent<BoxCollider2D>().size = new Vector2(30, 20);
        Map_Control control = map.AddComponent<Map_Control>();
        control.player_max = 3;
        control.time_game = 60;
        control.time_start = 3;
        control.txt_time_game = Label("txt_time_game", "", game.panel_menu);
        control.txt_start = Label("txt_start", "", game.panel_menu);

        // Two rows of four towns.
        Material town_mat = new Material(Shader.Find("Custom/HSVRangeShader"));
        for (int i = 0; i < 8; i++)
        {
            GameObject town = Obj("Town", null);
            town.tag = "Town";
            town.layer = TownLayer;
            // x = -10.5 + 7 * (i % 4) gives -10.5, -3.5, 3.5 and 10.5; towns 0 to 3 sit at y 5,
            // towns 4 to 7 at y -5, all inside the map box.
            town.transform.position = new Vector3(-10.5f + 7 * (i % 4), i < 4 ? 5 : -5);
            town.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
            // All eight towns start with the same sharedMaterial.
            town.AddComponent<SpriteRenderer>().sharedMaterial = town_mat;
            Town town_ = town.AddComponent<Town>();
            town_.Town_HP = 3;
            town_.Town_Value_Smi = 5;
            town_.mat_eat = town_mat;
            town.AddComponent<scr_ranMatTow>().mat = town_mat;
        }

        Table table = ui.AddComponent<Table>();
        table.top = 5;
        // The array is sized by top, giving labels txt_rank1 to txt_rank5.
        table.info_player_text = new Text[table.top];
        for (int i = 0; i < table.top; i++)
        {
            table.info_player_text[i] = Label("txt_rank" + (i + 1), "", game.panel_menu);
        }

        game.panel_end = Obj("panel_end", ui);
        // The end panel starts inactive, so LB_Board_Ex wakes only when the panel is shown.
        game.panel_end.SetActive(false);
        LB_Board_Ex board = game.panel_end.AddComponent<LB_Board_Ex>();
        board.board_list = Obj("board_list", game.panel_end).transform;
        board.txt_list = Label("txt_list", "", board.board_list.gameObject).gameObject;
        board.test_InputScore = Obj("test_InputScore", game.panel_end).AddComponent<InputField>();
        Label("btnRetry", "Retry", game.panel_end);
        Label("btnExit", "Exit", game.panel_end);

        ui.AddComponent<ads_remove>();
        ui.AddComponent<ads_loadpop>();
        ui.AddComponent<html_adsoff>();
        if (mobile)
        {
            // It is named "move", the name the joy command looks for; the desktop scene has no
            // joystick.
            Obj("move", ui).AddComponent<UltimateJoystick>().joystickName = "move";
        }
    }
    /// <summary>
    /// SetParent with worldPositionStays false keeps the local position at zero, so a child sits on
    /// its parent.
    /// </summary>
    static GameObject Obj(string name, GameObject parent)
    {
        GameObject obj = new GameObject(name);
        if (parent != null)
        {
            obj.transform.SetParent(parent.transform, false);
        }
        return obj;
    }
    static Text Label(string name, string text, GameObject parent)
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }
}
