// Scene 0, what the engine would load: built in code, one object per thing that the scripts hold
// in their fields, with the inspector's values. Art is blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build creates scene 0 through Make, and SquarePosition and SquareAt map between track squares
/// and positions for Build and Program.Show.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Seat names in seat order. Each is also the tag of that seat's objects and the start of their
    /// names, so for seat s the MyPlayer, its pucks and its avatar all carry colours[s].
    /// </summary>
    static readonly string[] colours = { "Yellow", "Blue", "Red", "Green" };
    // startIndex, endIndex, startHome, endHome of each seat, in player_sc.Players order.
    static readonly int[,] seats = { { 1, 51, 52, 57 }, { 14, 12, 58, 63 }, { 27, 25, 64, 69 }, { 40, 38, 70, 75 } };

    /// <summary>The dice model: the face that shows at each of the turns it comes to rest at.</summary>
    public static readonly Dictionary<Vector3, int> diceFaces = new Dictionary<Vector3, int>
    {
        [new Vector3(180, 0, 0)] = 1, [new Vector3(0, 0, 0)] = 2, [new Vector3(90, 90, 0)] = 3,
        [new Vector3(90, 0, 0)] = 4, [new Vector3(0, 270, 0)] = 5, [new Vector3(270, 0, 0)] = 6,
    };

    /// <summary>
    /// Every object made here is live unless it is set inactive. The GM tree stays off the screen
    /// and out of the physics queries until GM is activated, because activeInHierarchy checks every
    /// parent.
    /// </summary>
    public static void Build()
    {
        // The tag is what lets Camera.main find this camera.
        Make("Main Camera", null, new Vector3(540, 960, -10)).AddComponent<Camera>().tag = "MainCamera";
        GameObject bg = Make("BG", null, new Vector3(540, 960, 10));
        bg.AddComponent<SpriteRenderer>().sprite = Art("background");
        bg.AddComponent<fitToScreen>();
        Make("Ads", null, Vector3.zero).AddComponent<Loadads>();

        GameObject gm = Make("GM", null, Vector3.zero);
        gm.SetActive(false);
        player_sc game = gm.AddComponent<player_sc>();
        // The menu is built first because each seat's MyPlayer needs the UI_Manager and the win
        // panel's text.
        UI_Manager ui = BuildMenu(gm, out GameObject winpanel);
        game.ui_sc = ui;
        game.grid = Make("Grid", gm, Vector3.zero);
        GameObject track = Make("Track", game.grid, Vector3.zero);
        // Children keep the order they were added in, so square i is child i of Track. Squares 0
        // to 51 form the loop, and 52 to 75 form four home columns of six.
        for (int i = 0; i < 76; i++) Make("Square " + i, track, SquarePosition(i));
        game.dice = Make("Dice", gm, Vector3.zero);
        // The Dice tag makes Program.Show report the face up, and the 3D Collider lets
        // Physics.RaycastAll hit the dice when it is tapped.
        game.dice.tag = "Dice";
        game.dice.AddComponent<Collider>();
        game.dice.AddComponent<SpriteRenderer>().sprite = Art("dice");
        game.Players = new MyPlayer[4];
        game.dicePos = new Vector3[4];
        game.playersAvatar = new GameObject[4];
        Sprite[] cubeValue = new Sprite[6];
        // cubeValue[i] is the picture of face i + 1, and all four players share this one array.
        for (int i = 0; i < 6; i++) cubeValue[i] = Art("dice " + (i + 1));
        Sprite[] winsprite = { Art("win"), Art("lose") };
        for (int s = 0; s < 4; s++)
        {
            // Seats stand 20 units apart along y = -10. For seat 2, x is 40, so the avatar is at
            // (40, -10), its dice spot at (43, -10) and its dice icon at (46, -10).
            float x = s * 20;
            game.dicePos[s] = new Vector3(x + 3, -10, 0);
            GameObject avatar = game.playersAvatar[s] = Make("Avatar " + colours[s], gm, new Vector3(x, -10, 0));
            avatar.SetActive(false);
            GameObject picture = Make(colours[s] + " picture", avatar, new Vector3(x, -10, 0));
            picture.AddComponent<SpriteRenderer>().sprite = Art("avatar");
            picture.GetComponent<SpriteRenderer>().color = Color.gray;
            picture.AddComponent<rotate_sc>().maxScale = 1;
            picture.GetComponent<rotate_sc>().enabled = false;
            Make(colours[s] + " highlight", avatar, new Vector3(x, -10, 0)).AddComponent<SpriteRenderer>().sprite = Art("highlight");
            GameObject nameText = Make(colours[s] + " name", avatar, new Vector3(x, -12, 0));
            Make(colours[s] + " ring", avatar, new Vector3(x, -10, 0)).AddComponent<SpriteRenderer>().sprite = Art("ring");
            // Children keep creation order (picture 0, highlight 1, name 2, ring 3), so these two
            // lines hide the highlight and the ring.
            avatar.transform.GetChild(1).gameObject.SetActive(false);
            avatar.transform.GetChild(3).gameObject.SetActive(false);

            GameObject seat = Make(colours[s], gm, Vector3.zero);
            // The seat object holds its four pucks, so none of them shows or can be hit until the
            // seat is set active.
            seat.SetActive(false);
            seat.tag = colours[s];
            MyPlayer player = game.Players[s] = seat.AddComponent<MyPlayer>();
            player.myPuck1 = seat;
            player.dice = game.dice;
            player.grid = game.grid;
            player.plyer = game;
            // The TextMesh goes into MyPlayer's own member called name, which is the text under
            // the avatar.
            player.name = nameText.AddComponent<TextMesh>();
            player.startIndex = seats[s, 0];
            player.endIndex = seats[s, 1];
            player.startHome = seats[s, 2];
            player.endHome = seats[s, 3];
            player.tag = colours[s];
            player.cubeValue = cubeValue;
            player.sprite = Art(colours[s] + " puck");
            player.UI = ui;
            // Child 1 of winpanel is wintext, because winimage was added before it in BuildMenu.
            player.win = winpanel.transform.GetChild(1).GetComponent<Text>();
            player.winpanel = winpanel;
            player.winsprite = winsprite;
            player.prefab = Make("Dice icon " + colours[s], gm, new Vector3(x + 6, -10, 0));
            player.prefab.SetActive(false);
            player.prefab.AddComponent<SpriteRenderer>();
            player.prefab.AddComponent<dice>();
            player.pottedPuck = new SpriteRenderer[4];
            for (int k = 0; k < 4; k++)
            {
                // Pucks wait off the track at y = 5, one unit apart; seat 1's fourth puck, for
                // example, sits at (8, 5). The track's y runs from -40 to 0, so SquareAt gives -1
                // for a puck at home.
                GameObject piece = Make(colours[s] + (k + 1), seat, new Vector3(s * 5 + k, 5, 0));
                piece.tag = colours[s];
                piece.AddComponent<SpriteRenderer>().sprite = player.sprite;
                piece.AddComponent<CircleCollider2D>().radius = 0.4f;
                // Both colliders cover the same 0.8 by 0.8 square. With pucks 1 unit apart,
                // neighbouring bounds such as -0.4 to 0.4 and 0.6 to 1.4 never overlap in
                // OverlapAreaAll.
                piece.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
                puck pieceScript = piece.AddComponent<puck>();
                pieceScript.startIndex = seats[s, 0];
                pieceScript.endIndex = seats[s, 1];
                pieceScript.endHome = seats[s, 3];
                // Only Yellow, seat 0, is marked as the starting player.
                pieceScript.player_start = s == 0;
                pieceScript.player = player;
                pieceScript.tag = colours[s];
                player.pottedPuck[k] = Make(colours[s] + " potted " + (k + 1), gm, new Vector3(s * 5 + k, -5, 0)).AddComponent<SpriteRenderer>();
            }
        }
    }

    /// <summary>
    /// Of the panels, only fbpage starts active, so the sign-in page shows first. The win panel
    /// comes back through out so that Build can give each player its text.
    /// </summary>
    static UI_Manager BuildMenu(GameObject gm, out GameObject winpanel)
    {
        GameObject root = Make("UI", null, new Vector3(540, 960, 0));
        UI_Manager ui = root.AddComponent<UI_Manager>();
        ui.GM = gm;
        ui.fbpage = Panel("fbpage", root, "sign-in page", true);
        ui.MainScreen = Panel("MainScreen", root, "main menu", false);
        ui.playScreen = Make("playScreen", root, new Vector3(540, 960, 0));
        ui.playerChoose = Panel("playerChoose", root, "player count", false);
        ui.colorChoose = Panel("colorChoose", root, "colour pick", false);
        ui.loading = Panel("loading", root, "loading", false);
        ui.exit_popup = Panel("exit_popup", root, "exit?", false);
        ui.quitpanel = Panel("quitpanel", root, "leave game?", false);
        winpanel = Panel("winpanel", root, null, false);
        Panel("winimage", winpanel, null, true);
        Make("wintext", winpanel, new Vector3(540, 800, 0)).AddComponent<Text>();

        ui.aibtn = Button("aibtn", ui.MainScreen, "play with computer", 1100);
        ui.offlinebtn = Button("offlinebtn", ui.MainScreen, "play offline", 900);
        ui.soundsprite = new[] { Art("sound on"), Art("sound off") };
        ui.musicsprite = new[] { Art("music on"), Art("music off") };
        ui.soundbtn = Panel("soundbtn", ui.MainScreen, null, false);
        ui.musicbtn = Panel("musicbtn", ui.MainScreen, null, false);
        ui.userprofile = Make("userprofile", ui.MainScreen, new Vector3(540, 1700, 0));
        ui.name = Make("username", ui.userprofile, new Vector3(540, 1650, 0)).AddComponent<Text>();
        ui.profilepicture = Make("profilepicture", ui.userprofile, new Vector3(540, 1750, 0)).AddComponent<Image>();
        ui.p2btn = Button("p2btn", ui.playerChoose, "2 players", 1200);
        ui.p3btn = Button("p3btn", ui.playerChoose, "3 players", 1000);
        ui.p4btn = Button("p4btn", ui.playerChoose, "4 players", 800);
        ui.colorText = Make("colorText", ui.colorChoose, new Vector3(540, 1500, 0)).AddComponent<Text>();
        ui.colors = new GameObject[4];
        for (int s = 0; s < 4; s++)
        {
            // The button for seat s is named like "Blue button" and drawn with the art "blue". Its
            // y is 1200 - s * 200: Yellow at 1200, Blue 1000, Red 800, Green 600.
            ui.colors[s] = Panel(colours[s] + " button", ui.colorChoose, colours[s].ToLower(), true);
            ui.colors[s].transform.position = new Vector3(540, 1200 - s * 200, 0);
        }

        // impact[0] is the click (0.2 s) and impact[1] the dice (1 s). impact[2] is the move,
        // which keeps the stub's default length of 0.5 s; a one-shot counts as playing for its
        // clip's length.
        ui.impact = new[] { new AudioClip { name = "click", length = 0.2f }, new AudioClip { name = "dice", length = 1 }, new AudioClip { name = "move" } };
        ui.audioSource = Make("Sounds", root, Vector3.zero).AddComponent<AudioSource>();
        ui.bgmusic = Make("Music", root, Vector3.zero).AddComponent<AudioSource>();
        // The music clip is only assigned here; nothing in Build starts it.
        ui.bgmusic.clip = new AudioClip { name = "music", length = 120 };
        return ui;
    }

    /// <summary>
    /// Where square i stands: the loop's 52 squares round a circle, and each home column on the way
    /// in from its colour's last loop square, so that no step passes over another square. Squares
    /// stand far enough apart that a puck set aside on a shared safe square touches no other.
    /// </summary>
    public static Vector3 SquarePosition(int i)
    {
        // A home square i belongs to seat (i - 52) / 6 and sits on the line toward that seat's
        // last loop square, so i = 58 gives seat 1 and loop square 12. Any i from 76 up indexes a
        // fifth seat, which seats lacks, and throws.
        int loopSquare = i < 52 ? i : seats[(i - 52) / 6, 1];
        // The loop is a circle of radius 20, and each home step moves 2.4 inward. Steps 1 to 6 of
        // a column therefore stand at radius 17.6, 15.2, 12.8, 10.4, 8 and 5.6.
        float radius = i < 52 ? 20 : 20 - 2.4f * ((i - 52) % 6 + 1);
        // The circle is centred at (30, -20): square 0 is at (50, -20), and square 13, a quarter
        // of the way round, is at about (30, 0).
        double angle = 2 * Math.PI * loopSquare / 52;
        return new Vector3(30 + radius * (float)Math.Cos(angle), -20 + radius * (float)Math.Sin(angle), 0);
    }

    /// <summary>The square that stands at this position, or -1.</summary>
    public static int SquareAt(Vector3 position) => Enumerable.Range(0, 76).FirstOrDefault(i => SquarePosition(i) == position, -1);

    static GameObject Panel(string name, GameObject parent, string art, bool active)
    {
        GameObject panel = Make(name, parent, new Vector3(540, 960, 0));
        // With no art the Image has no sprite, so Program.Show skips the panel unless something
        // else on it shows.
        panel.AddComponent<Image>().sprite = art == null ? null : Art(art);
        panel.SetActive(active);
        return panel;
    }

    /// <summary>A button that lerping_sc slides in from off screen.</summary>
    static GameObject Button(string name, GameObject parent, string art, float y)
    {
        GameObject button = Panel(name, parent, art, true);
        // Panel places the button at the centre; it is then moved to x = -540, off the screen's
        // left edge.
        button.transform.position = new Vector3(-540, y, 0);
        button.AddComponent<lerping_sc>().speed = 60;
        return button;
    }

    static GameObject Make(string name, GameObject parent, Vector3 position)
    {
        GameObject made = new GameObject(name);
        // A null parent leaves the object at the root. The GameObject constructor has already
        // registered it with the player loop.
        made.transform.parent = parent?.transform;
        made.transform.position = position;
        return made;
    }

    /// <summary>
    /// Every sprite is a blank 100 by 100 texture named after its art. At 100 pixels a unit, that
    /// makes each sprite 1 by 1 unit.
    /// </summary>
    static Sprite Art(string name) => Sprite.Create(new Texture2D(100, 100) { name = name }, new Rect(0, 0, 100, 100), Vector2.zero);
}
