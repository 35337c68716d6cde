// The placeholder level: every level from Level1 to Level115 is this one, under its own name.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// Every level name runs this same method, so all levels get identical objects. The ball is
    /// built before the menu bar because Play and Restart bind the ball's own controller methods,
    /// and the field comes last.
    /// </summary>
    public static void Level()
    {
        // At resets the angles to a y turn, so the 90 degree tilt that points the camera straight
        // down from height 20 has to follow it.
        var camera = Make("Main Camera", tag: "MainCamera").At(0, 20, 0);
        camera.transform.localEulerAngles = new Vector3(90, 0, 0);
        camera.Add<Camera>().orthographicSize = 8;
        var follow = camera.Add<CameraFollow>();
        follow.target1 = Make("CameraTarget").transform;

        // All the level's UI scripts sit on this one object, which is also the parent of every
        // panel built below.
        var ui = Make("UIManager");
        var start = ui.Add<StartGameScript>();
        var level = ui.Add<Level1Script>();
        var manager = ui.Add<UIManagerScript>();
        ui.Add<GameEscapeScript>();
        var texts = ui.Add<LanguageLoadInCanvasScript>();
        var settings = ui.Add<SettingController>();
        ui.Add<ResolutionScript>();
        ui.Audio();
        var description = ui.Add<DescriptionManager>();

        var ball = Ball();
        var controller = ball.GetComponent<BallController>();
        follow.target = ball.transform;

        var bar = Panel("MenuBar", ui);
        start.levelText = Label("LevelName", bar);
        // Method groups bind to this controller instance, so these buttons act on the ball built
        // just above.
        level.play = Button("Play", bar, controller.StartLevel);
        level.Stop = Button("Restart", bar, controller.RestartLevel);
        controller.playBtn = level.play.gameObject;
        controller.RestartBtn = level.Stop.gameObject;
        texts.play = Label("PlayText", level.play.gameObject);
        texts.secondPlay = Label("RestartText", level.Stop.gameObject);
        level.inventory = Button("OpenInventory", bar, start.OpenMenu);
        level.menu = Button("Menu", bar, manager.ToggleMenu);
        texts.menu = Label("MenuText", bar);
        manager.ballCam = Button("BallCam", bar, manager.CameraOnBall);
        manager.userCam = Button("UserCam", bar, manager.CameraOnUser);

        // Only the size is set, 300 by 400; the panel keeps its parent's origin, since Place would
        // also move it.
        var content = Panel("ContentPanel", ui);
        ((RectTransform)content.transform).sizeDelta = new Vector2(300, 400);
        manager.contentPanel = content.Add<Animator>();
        level.Levelmap = Button("LevelMap", content, () => start.OpenMenuToExit("LevelMap"));
        Button("Home", content, () => start.OpenMenuToExit("StartScreen"));
        Button("Refresh", content, start.OpenMenuToRefresh);
        level.Setting = Button("Setting", content, start.openSettingMenu);
        texts.levelMap = Label("LevelMapText", content);
        texts.setting = Label("SettingText", content);

        var inventory = Panel("Inventory", ui);
        start.Inventory = inventory;
        start.dialog = inventory.Add<Animator>();
        start.dialog.enabled = false;
        texts.inventory = Label("InventoryText", inventory);
        texts.close = Label("CloseText", inventory);
        Button("CloseInventory", inventory, start.CloseMenu);
        Inventory(inventory);

        // Dialog returns its labels as title, content, yes and no, and the tuple assigns them in
        // that order; the out argument hands the hidden panel straight to start.
        var exit = Dialog("SureToWantExit", ui, "Exit", "Yes", start.PressYes, "No", start.CloseSureToWantToExitMenu, out start.SureToWantExit);
        (texts.aysTitle, texts.aysContent, texts.Yes, texts.No) = (exit[0], exit[1], exit[2], exit[3]);
        // YesR and NoR keep this dialog's buttons and labels, such as YesRText, from sharing names
        // with the exit dialog's.
        var refresh = Dialog("SureToWantRefresh", ui, "Refresh", "YesR", start.PressYesR, "NoR", start.CloseMenuToRefresh, out start.SureToWantRefresh);
        (texts.aysTitleR, texts.aysContentR, texts.YesR, texts.NoR) = (refresh[0], refresh[1], refresh[2], refresh[3]);

        // The panel is filled while active and hidden only after Settings, so every label and
        // slider exists but starts inactive.
        var panel = Panel("SettingPanel", ui);
        start.SettingMenu = panel;
        Settings(settings, panel, start.closeSettingMenu);
        panel.Hidden();

        var desc = Panel("DescriptionPanel", ui);
        description.DescComponent = desc;
        description.DescrptionIndexInCSv = 36;
        description.Description = Label("DescriptionText", desc);
        Button("CloseDescription", desc, description.CloseDescriptionMenu);
        desc.Hidden();

        Field();
    }

    public static GameObject Ball()
    {
        var ball = Make("Ball_Default", tag: "Ball").At(0, 0.5f, 0);
        ball.Add<Rigidbody>();
        ball.Add<SphereCollider>();
        ball.Audio();
        ball.Audio();
        ball.Add<collisionScript>();
        var controller = ball.Add<BallController>();
        controller.turn = 2;
        controller.initialThrust = 2;
        // The inner trigger, radius 0.55 against the outer sphere's default 0.5, reaches 0.05 past
        // the ball's surface, so it overlaps other triggers a little before the solid sphere
        // touches them.
        var inner = Make("Ball_1", ball, "Ball_1");
        var sphere = inner.Add<SphereCollider>();
        sphere.radius = 0.55f;
        sphere.isTrigger = true;
        inner.Add<MeshRenderer>();
        return ball;
    }

    static void Inventory(GameObject inventory)
    {
        // Part is a scene root object, not a child of the inventory panel; its creator reads
        // Parts.Prefabs, which Register fills before any scene is built.
        var part = Make("Part", tag: "PartSetting");
        var creator = part.Add<PartCreator>();
        creator.partSwitch = Parts.Prefabs[0];
        creator.partPowerUp = Parts.Prefabs[1];
        // Slot 2 of Parts.Prefabs holds the Spring prefab, so the jump part is a spring.
        creator.partJump = Parts.Prefabs[2];
        creator.partPlume = Parts.Prefabs[3];
        creator.partTeleporter = Parts.Prefabs[4];
        creator.partCatapult = Parts.Prefabs[5];
        // Chained assignments give all six parts the same values: here all enabled, and below a
        // count of one each.
        creator.isSwitchPart = creator.isPowerUpPart = creator.isJumpPart = creator.isPlumePart = true;
        creator.isTeleporterPart = creator.isCatapult = true;
        creator.Switchpart = creator.PowerUpPart = creator.Jumppart = creator.Plumepart = 1;
        creator.TeleporterPart = creator.CatapultPart = 1;
        Button("Switch", inventory, creator.PlaceSwitch);
        Button("PowerUp", inventory, creator.PlacePowerUp);
        Button("Jump", inventory, creator.PlaceJump);
        Button("Plume", inventory, creator.PlacePlume);
        Button("Teleporter", inventory, creator.PlaceTeleporter);
        Button("Catapult", inventory, creator.PlaceCatapult);
        creator.SwitchtextValue = Label("SwitchCount", inventory);
        creator.PowertextValue = Label("PowerUpCount", inventory);
        creator.JumptextValue = Label("JumpCount", inventory);
        creator.PlumetextValue = Label("PlumeCount", inventory);
        creator.TeleportertextValue = Label("TeleporterCount", inventory);
        creator.CattextValue = Label("CatapultCount", inventory);

        // The two trigger buttons sit 0.8 to either side and 1.5 above the holder on layer 12; the
        // holder is hidden only after they exist, so both start inactive with it.
        var deleteMove = Make("DeleteMove");
        Make("ButtonMove", deleteMove, "ButtonMove", 12).At(-0.8f, 1.5f, 0).Box<BoxCollider>(0.6f, 0.2f, 0.6f, true);
        Make("ButtonDelete", deleteMove, "ButtonDelete", 12).At(0.8f, 1.5f, 0).Box<BoxCollider>(0.6f, 0.2f, 0.6f, true);
        creator.DeleteMove = deleteMove.Hidden();
    }

    // the ball's straight track runs along x at z = 0, with free platforms at x = 1, 3, 7 and 9; a catapult
    // there sends the ball along its column to the part on it, or back west to the crane
    static void Field()
    {
        // Walking east, each pass lays a slab from west to the column and two strips beside the
        // column's gap. For x = 3, cut is 1.5: slab 1.5 to 2.5, strips at z -6 to -1.5 and 1.5 to
        // 6, a 1 by 3 gap; columns 1 and 9 leave 1 by 1.
        float west = -5;
        foreach (float x in new[] { 1f, 3f, 7f, 9f })
        {
            float cut = x == 3 || x == 7 ? 1.5f : 0.5f;
            Floor(west, x - 0.5f, -6, 6);
            Floor(x - 0.5f, x + 0.5f, -6, -cut);
            Floor(x - 0.5f, x + 0.5f, cut, 6);
            west = x + 0.5f;
        }
        Floor(west, 13, -6, 6);
        int n = 1;
        // These eight platforms fill each gap exactly, three cells in columns 3 and 7 and one in 1
        // and 9; n names the root, then rises after naming the child, so FreePlatform 1 holds
        // Platform 1.
        foreach (var (x, z) in new[] { (3f, 0f), (7f, 0f), (3f, 1f), (7f, 1f), (3f, -1f), (7f, -1f), (1f, 0f), (9f, 0f) })
        {
            var platform = Make("FreePlatform " + n, layer: 9).At(x, 0, z);
            Make("Platform " + n++, platform, layer: 9).Box<BoxCollider>(1, 0.1f, 1).center = new Vector3(0, -0.05f, 0);
        }
        // Walls are 1 high and 1 thick: west at x -6 to -5, east at 13 to 14, both over z -7 to 7,
        // north at z 6 to 7.
        Wall(-5.5f, 0, 1, 14);
        Wall(13.5f, 0, 1, 14);
        Wall(4, 6.5f, 19, 1);
        // the opening at the end of column 3, where a ball sent south falls off
        Wall(-1.75f, -6.5f, 7.5f, 1);
        // The two south spans cover x -5.5 to 2 and 4 to 13.5, so the gap runs from x 2 to 4.
        Wall(8.75f, -6.5f, 9.5f, 1);

        var ring = Make("Ring", tag: "Ring").At(5, 0.5f, 0);
        // The ring's trigger is only 0.2 thick along x, the track's direction, and 1.2 across.
        ring.Box<BoxCollider>(0.2f, 1.2f, 1.2f, true);
        ring.Add<MeshRenderer>();
        var goal = Make("Goal").At(11, 0.5f, 0);
        goal.Box<BoxCollider>(1, 1, 1);
        goal.Audio();
        goal.Add<GoalController>();
        Make("Stars", goal).Add<ParticleSystem>();

        // Turned 180 degrees, the crane's local x -1 becomes world +1, so its ball attacher lands
        // at (-2, 0.5, 0) on the track.
        Parts.Crane().At(-3, 0, 0, 180);
        Parts.Fan().At(1, 0, 4);
        Parts.GlassTube().At(1, 0, -3);
        Parts.Mud().At(3, 0, 4);
        Parts.Water().At(3, 0, -4);
        Parts.Rubber().At(7, 0, 4);
        Parts.Magnet().At(7, 0, -4);
        Parts.Hole().At(9, 0, 3);
        Parts.Trap().At(9, 0, 4);
        Parts.LightGlass().At(9, 0, 5.5f);
        Parts.Glow().At(9, 0, -5);

        Parts.Spring().At(-4, 0, 5);
        Parts.PowerUp().At(-2, 0, 5);
        Parts.Plume().At(-4, 0, -5);
        Parts.Teleporter().At(-2, 0, -5);
        Parts.Catapult().At(5, 0, 5);
        Parts.Switch().At(5, 0, -4);
        Parts.Barrier().At(5, 0, -5.5f);
        Parts.Teleporter2().At(11, 0, -5);
        Parts.Billboard().At(11, 0, 5);
        Parts.Conveyor().At(12, 0, 5);
    }

    static void Floor(float x0, float x1, float z0, float z1) =>
        Make("Floor").At((x0 + x1) / 2, 0, (z0 + z1) / 2).Box<BoxCollider>(x1 - x0, 0.1f, z1 - z0).center = new Vector3(0, -0.05f, 0);

    public static void Wall(float x, float z, float width, float depth) =>
        Make("Wall", tag: "Wall").At(x, 0.5f, z).Box<BoxCollider>(width, 1, depth);
}
