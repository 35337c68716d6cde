// One small builder for each part, as its prefab or scene object would hold it: a root at floor
// level, turned by its y angle, with the tags, children, colliders and values its scripts look up.
using UnityEngine;
using static Build;

public static class Parts
{
    // the six parts PartCreator places, made once outside any scene, as Unity's prefabs
    public static GameObject[] Prefabs;

    /// <summary>
    /// The prefabs come from the same builders the field uses, then move to z -20, 13 units south
    /// of the south walls' outer face at z -7.
    /// </summary>
    public static void MakePrefabs()
    {
        Prefabs = new[] { Switch(), PowerUp(), Spring(), Plume(), Teleporter(), Catapult() };
        foreach (var prefab in Prefabs) prefab.At(0, 0, -20);
    }

    public static GameObject Switch()
    {
        var root = Make("Field_Switch", layer: 11);
        // Tag, collider and script sit on the child while the root carries only name and layer, so
        // At on the root moves the whole part.
        var part = Make("Switch", root, "Field_Switch", 11);
        part.Box<MeshCollider>(0.3f, 1, 0.3f).center = new Vector3(0, 0.5f, 0);
        part.Audio();
        // C# evaluates the left side first, so SwitchController is added before the Animator, and
        // both live on the child.
        part.Add<SwitchController>().anim = part.Add<Animator>();
        return root;
    }

    public static GameObject PowerUp()
    {
        var root = Make("Field_PowerUp", layer: 11);
        var part = Make("PowerUp", root, "PowerUp", 11);
        part.Box<BoxCollider>(0.6f, 0.2f, 0.6f, true);
        part.Audio();
        part.Add<PowerUpController>();
        return root;
    }

    public static GameObject Spring()
    {
        var root = Make("Field_Spring", layer: 11);
        var part = Make("Spring", root, "SpringFinal", 11);
        part.Box<BoxCollider>(0.6f, 0.3f, 0.6f, true);
        part.Audio();
        part.Add<SpringController>().anim = part.Add<Animator>();
        return root;
    }

    public static GameObject Plume()
    {
        // Unlike Switch, PowerUp and Spring, the plume keeps its tag, script and Animator on the
        // root and puts its trigger on a PartCollid child beside two empty plume objects.
        var root = Make("Plume_jnts", tag: "Plume", layer: 11);
        root.Audio();
        var plume = root.Add<PlumeController>();
        plume.anim = root.Add<Animator>();
        plume.backPlume = Make("BackPlume", root, layer: 11);
        plume.forwardPlume = Make("ForwardPlume", root, layer: 11);
        Make("PlumeCollider", root, "PartCollid", 11).Box<BoxCollider>(0.6f, 0.4f, 0.6f, true);
        return root;
    }

    public static GameObject Teleporter()
    {
        // The teleporter entry has its script on the root and its trigger on a PartCollid child.
        var root = Make("Field_Teleport1", layer: 11);
        root.Audio();
        root.Add<TeleporterController>();
        Make("TeleportCollider", root, "PartCollid", 11).Box<BoxCollider>(0.6f, 0.2f, 0.6f, true);
        Make("Disappear", root, layer: 11).Add<ParticleSystem>();
        return root;
    }

    public static GameObject Teleporter2()
    {
        // The exit end is tagged, on layer 0, with only an Appear particle child and no collider
        // or script; the field puts it at (11, -5), far from the entry at (-2, -5).
        var root = Make("Field_Teleporter2", tag: "Field_Teleporter2");
        Make("Appear", root).Add<ParticleSystem>();
        return root;
    }

    public static GameObject Catapult()
    {
        var root = Make("Field_Catapult_2", tag: "CatHitFinale", layer: 11);
        root.Audio();
        root.Add<CatapultController>().anim = root.Add<Animator>();
        var stand = Make("CatapultBase", root, layer: 11);
        Make("Throw", stand, "Throw", 11).Box<BoxCollider>(0.6f, 0.3f, 0.6f, true);
        return root;
    }

    public static GameObject Barrier()
    {
        var root = Make("Field_Barrier", tag: "Field_Barrier");
        // The centre at y 0.5 makes the solid box stand on the floor from y 0 to 1, 1 wide along x
        // and only 0.2 thick along z.
        root.Box<BoxCollider>(1, 1, 0.2f).center = new Vector3(0, 0.5f, 0);
        root.Audio();
        root.Add<BarrierController>().anim = root.Add<Animator>();
        return root;
    }

    public static GameObject Fan()
    {
        var root = Make("Field_Fan");
        var fan = Make("Fan", root).At(0, 0.5f, 0);
        fan.Audio();
        fan.Add<FanController>();
        return root;
    }

    public static GameObject Magnet()
    {
        var root = Make("Field_Magnet");
        var magnet = Make("Magnet", root).At(0, 0.5f, 0);
        magnet.Box<BoxCollider>(1, 1, 1);
        magnet.Audio();
        magnet.Add<MagnetController>();
        return root;
    }

    public static GameObject Crane()
    {
        // Right and left halves sit at local x 1 and -1, each with a main arm at z 0 and side arms
        // at z ±0.7, mirrored: the right half's LeftSide is at z 0.7, the left half's at -0.7. All
        // arms share the root's one Animator.
        var root = Make("Field_Crane");
        var anim = root.Add<Animator>();
        var right = Make("CraneRight", root);
        var left = Make("CraneLeft", root);
        var rightMain = Arm("CraneRightMainSide", right, 1, 0);
        var rightLeft = Arm("CraneRightLeftSide", right, 1, 0.7f);
        var rightRight = Arm("CraneRightRightSide", right, 1, -0.7f);
        var leftMain = Arm("CraneLeftMainSide", left, -1, 0);
        var leftLeft = Arm("CraneLeftLeftSide", left, -1, -0.7f);
        var leftRight = Arm("CraneLeftRightSide", left, -1, 0.7f);
        var attacher = Make("CraneBallAttacher", root, "CraneBallAttach").At(-1, 0.5f, 0);
        attacher.Box<BoxCollider>(0.4f, 0.4f, 0.4f, true);
        attacher.Audio();
        attacher.Add<CraneBallAttachController>();
        // Bases are built after the arms because each takes a main arm: CraneBaseLeft, at z -1.5,
        // gets the right main arm, CraneBaseRight, at z 1.5, the left. Both come back hidden.
        var baseLeft = Base("CraneBaseLeft", root, "CraneLeftBase", -1.5f, attacher, rightMain);
        var baseRight = Base("CraneBaseRight", root, "CraneRightBase", 1.5f, attacher, leftMain);
        // Only the two main arms get CraneControllerForFirstTime; the next loop gives each of the
        // six arms a CraneController wired to all arms, both halves and both bases.
        foreach (var main in new[] { rightMain, leftMain })
        {
            var first = main.Add<CraneControllerForFirstTime>();
            first.anim = anim;
            first.CraneBaseRight = baseRight;
            first.CraneBaseLeft = baseLeft;
            first.CraneRight = right;
            first.CraneLeft = left;
            first.CraneBallAttacher = attacher;
        }
        foreach (var side in new[] { rightMain, rightLeft, rightRight, leftMain, leftLeft, leftRight })
        {
            var crane = side.Add<CraneController>();
            crane.anim = anim;
            crane.CraneRight = right;
            crane.CraneRightMainSide = rightMain;
            crane.CraneRightLeftSide = rightLeft;
            crane.CraneRightRightSide = rightRight;
            crane.CraneLeft = left;
            crane.CraneLeftMainSide = leftMain;
            crane.CraneLeftLeftSide = leftLeft;
            crane.CraneLeftRightSide = leftRight;
            crane.CraneBaseLeft = baseLeft;
            crane.CraneBaseRight = baseRight;
        }
        return root;
    }

    static GameObject Arm(string name, GameObject crane, float x, float z)
    {
        // Each arm is tagged with its own name; its solid 0.2 by 0.2 post, centred at 0.5, stands
        // from y 0 to 1.
        var arm = Make(name, crane, name).At(x, 0.5f, z);
        arm.Box<BoxCollider>(0.2f, 1, 0.2f);
        return arm;
    }

    static GameObject Base(string name, GameObject crane, string tag, float z, GameObject attacher, GameObject main)
    {
        var stand = Make(name, crane, tag).At(0, 0.5f, z);
        stand.Box<BoxCollider>(0.6f, 1, 0.6f, true);
        stand.Audio();
        var controller = stand.Add<CraneBaseController>();
        controller.CraneBallAttacher = attacher;
        controller.CraneBallFirstTime = main;
        // Hidden runs after the controller is wired, and its return value is what Crane stores, so
        // the crane's controllers reference inactive bases.
        return stand.Hidden();
    }

    public static GameObject GlassTube()
    {
        var root = Make("Field_GlassTube");
        // MainSide at z 1 and SecondSide at x -1 point back to this middle trigger. Each end lies
        // past the opposite side: MainEnd at x -1.4 beyond SecondSide, SecondEnd at z 1.4 beyond
        // MainSide, both hidden.
        var middle = Make("GlassEdgeMiddle", root, "GlassEdgeMiddle").At(0, 0.5f, 0);
        middle.Box<BoxCollider>(0.3f, 1, 0.3f, true);
        var tube = middle.Add<GlassTubeEdgeController>();
        tube.MainSide = Edge("MainSide", root, "GlassEdgeMain", 0, 1, middle);
        tube.SecondSide = Edge("SecondSide", root, "GlassEdgeSecond", -1, 0, middle);
        tube.MainEnd = End("MainEnd", root, -1.4f, 0, middle);
        tube.SecondEnd = End("SecondEnd", root, 0, 1.4f, middle);
        // the tube's curve from the main side (north) to the second side (west), held as its mesh would hold it
        Pane(root, 0.6f, 0.5f, 0.2f, 2);
        // The first pane walls the east side, x 0.5 to 0.7 over z -0.5 to 1.5; this one the south,
        // x -1.5 to 0.5 over z -0.7 to -0.5; the last fills the inner corner, x -1.5 to -0.5 over
        // z 0.5 to 1.5, leaving a channel 1 wide along both arms.
        Pane(root, -0.5f, -0.6f, 2, 0.2f);
        Pane(root, -1, 1, 1, 1);
        return root;
    }

    /// <summary>
    /// Panes are solid and 1 high from y 0, with width along x and depth along z.
    /// </summary>
    static void Pane(GameObject tube, float x, float z, float width, float depth) =>
        Make("GlassPane", tube).At(x, 0.5f, z).Box<BoxCollider>(width, 1, depth);

    static GameObject Edge(string name, GameObject tube, string tag, float x, float z, GameObject middle)
    {
        var edge = Make(name, tube, tag).At(x, 0.5f, z);
        edge.Box<BoxCollider>(0.3f, 1, 0.3f, true);
        edge.Add<TurnPartCollision>().MainPart = middle;
        return edge;
    }

    static GameObject End(string name, GameObject tube, float x, float z, GameObject middle)
    {
        var end = Make(name, tube).At(x, 0.5f, z);
        end.Box<BoxCollider>(0.3f, 1, 0.3f, true);
        end.Add<GlassEdgeMainSecondController>().Glass = middle;
        return end.Hidden();
    }

    public static GameObject Mud() => Plate<MudController>("Field_Mud", "Mud_Main", "MudSplash");
    public static GameObject Water() => Plate<WaterPlateController>("Field_Water", "Water_Main", "WaterSplash");
    public static GameObject Rubber() => Plate<RubberPlateController>("Field_Rubber", "Plate_Rubber", null);

    /// <summary>
    /// The tag goes on the plate root with its trigger, sound and script; a null splash, as for
    /// rubber, adds no particle child.
    /// </summary>
    static GameObject Plate<T>(string name, string tag, string splash) where T : MonoBehaviour
    {
        var plate = Make(name, tag: tag);
        plate.Box<BoxCollider>(1, 0.2f, 1, true);
        plate.Audio();
        plate.Add<T>();
        if (splash != null) Make(splash, plate).Add<ParticleSystem>();
        return plate;
    }

    public static GameObject Glow()
    {
        var glow = Make("Field_Glow", tag: "GlowPart");
        glow.Box<BoxCollider>(1, 1, 1, true).center = new Vector3(0, 0.5f, 0);
        glow.Audio();
        glow.Add<GlowPartController>();
        return glow;
    }

    public static GameObject Hole()
    {
        var hole = Make("Field_Hole");
        hole.Box<BoxCollider>(1, 0.2f, 1, true);
        hole.Audio();
        hole.Add<HoleController>();
        return hole;
    }

    public static GameObject Trap()
    {
        var trap = Make("Field_Trap", tag: "Trap");
        // The trap's box matches a floor slab, 0.1 thick with its top at y 0, so it is solid like
        // floor; TrapDoor is an empty child tagged Trap2.
        trap.Box<BoxCollider>(1, 0.1f, 1).center = new Vector3(0, -0.05f, 0);
        trap.Add<Animation>();
        trap.Add<TrapController>();
        Make("TrapDoor", trap, "Trap2");
        return trap;
    }

    public static GameObject LightGlass()
    {
        var glass = Make("Field_LightGlass");
        glass.Box<BoxCollider>(1, 1, 1).center = new Vector3(0, 0.5f, 0);
        glass.Add<LightGlassController>();
        return glass;
    }

    public static GameObject Billboard()
    {
        var board = Make("Field_Billboard");
        Make("Board", board).At(0, 1, 0).Add<Billboard>();
        return board;
    }

    public static GameObject Conveyor()
    {
        var belt = Make("Field_Conveyor");
        // The conveyor has no collider; its renderer is what the show command reads a texture
        // offset from.
        belt.Add<MeshRenderer>();
        belt.Add<TextureOffset>();
        return belt;
    }
}
