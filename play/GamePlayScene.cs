/*
 * Build runs once, top to bottom, creating every object through Make and then pointing the
 * components' fields at the objects just made, so an object must exist before any field refers to
 * it. Several fields share one object: planeBtn and trans_btn, FireButton and ExcavatorFireButton,
 * and the arrows held by both PlayerController and Transformation. The static player, set by
 * Program before Build, decides which of three per-player slots holds the Player object and the
 * main camera, and which fire mode button stays in use. The enemies stand in a row along +z in
 * front of the camera, so a ray from it meets them nearest first.
 */
using System;
using HWRWeaponSystem;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The GamePlay scene, built in code and wired as the Inspector would. Each object is named after
/// the field that holds it. Art and sound are blank placeholders.
/// </summary>
public static class GamePlayScene
{
    /// <summary>
    /// Which player is played, 1 to 3 as Program checks; Build uses player - 1 as the slot index in
    /// the per-player arrays and 2 + player - 1 as the index of the kept fire mode button.
    /// </summary>
    public static int player = 1;

    /// <summary>
    /// Creates the object with the given components, hangs it under parent when one is given, then
    /// sets its active state; a null parent leaves it at the scene's root.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, params Type[] components)
    {
        GameObject obj = new GameObject(name, components);
        if (parent != null)
            obj.transform.parent = parent.transform;
        obj.SetActive(active);
        return obj;
    }

    /// <summary>
    /// Shorthand for one-component objects: it returns the component of type T rather than the
    /// object, so callers that need the object go through .gameObject.
    /// </summary>
    static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component =>
        Make(name, parent, active, typeof(T)).GetComponent<T>();

    /// <summary>
    /// Sets the world position, not the local one, even for children, and hands the object back so
    /// the call can wrap a Make.
    /// </summary>
    static GameObject At(GameObject obj, float x, float y, float z)
    {
        obj.transform.position = new Vector3(x, y, z);
        return obj;
    }

    /// <summary>
    /// One Button child of the canvas per name, in the given order, so an index into the result
    /// matches the position of its name; for instance index 1 is planeBtn.
    /// </summary>
    static Button[] Buttons(GameObject canvas, params string[] names) =>
        Array.ConvertAll(names, n => Make<Button>(n, canvas));

    /// <summary>
    /// Three inactive children named name1 to name3, for example gunLevel1, gunLevel2 and
    /// gunLevel3.
    /// </summary>
    static GameObject[] Markers(string name, GameObject parent) =>
        new[] { Make(name + "1", parent, false), Make(name + "2", parent, false), Make(name + "3", parent, false) };

    public static void Build()
    {
        GameManager game = Make<GameManager>("GameManager");
        game.CurrentPlayer = player;
        game.Objectives = 3;
        // The canvas is made with no components added; it only serves as the parent of the UI
        // objects below.
        GameObject canvas = Make("Canvas");
        Make<GSF_GameController>("GSF_GameController").pickupbutton = Make("pickupbutton", canvas);
        // mission is made inactive and outside the canvas, so it stays off until
        // Power_mechanics.StartMission switches it on.
        Make<Power_mechanics>("Power_mechanics").mission = Make("mission", null, false);

        // The player: its robot body and plane body first, on the layer that rays pass through.
        GameObject robot = Make("Player", null, true, typeof(ThirdPersonUserControl), typeof(ThirdPersonCharacter), typeof(PlaneController),
            typeof(Rigidbody), typeof(CapsuleCollider), typeof(Animator), typeof(AudioSource), typeof(Rescue), typeof(DamageManager));
        robot.tag = "Player";
        // Layer 2 is the one bit, 1 << 2 = 4, that Physics.DefaultRaycastLayers leaves out, so a
        // default raycast from the camera or gun never hits the player itself.
        robot.layer = 2;
        robot.GetComponent<PlaneController>().enabled = false;
        Make("robotBody", robot);
        Make("planeBody", robot, false);
        PlayerController pc = robot.AddComponent<PlayerController>();
        pc.playerUperBody = Make("playerUperBody", robot).transform;
        pc.playerUperArm = Make("playerUperArm", robot).transform;
        pc.dumyUperRotation = Make("dumyUperRotation", robot).transform;
        // The robot sits at the origin, so these world positions are also its offsets: the gun at
        // (0.5, 1.5, 0.5) and the spawn point half a unit further along z at (0.5, 1.5, 1).
        pc.gunMesh = At(Make("gunMesh", robot), 0.5f, 1.5f, 0.5f);
        Make("gunSight", pc.gunMesh, false);
        pc.bulletSpawnPoint = At(Make("bulletSpawnPoint", robot), 0.5f, 1.5f, 1).transform;
        Make("bulletTrail", pc.bulletSpawnPoint.gameObject);
        pc.bullets = Make("bullets", pc.bulletSpawnPoint.gameObject, true, typeof(ParticleSystem), typeof(BulletScript), typeof(AudioSource)).GetComponent<ParticleSystem>();
        pc.muzzle = Make<ParticleSystem>("muzzle", pc.bulletSpawnPoint.gameObject);
        // The first camera target lies at (0, 2, -5), the same point as mainCam and as
        // FollowCamera's default offset behind the robot; the second is closer, at (0.5, 2, -2).
        pc.camTargetObject = new[] { At(Make("camTargetObject0", robot), 0, 2, -5).transform, At(Make("camTargetObject1", robot), 0.5f, 2, -2).transform };
        pc.transformer = Make("transformer", robot, false);
        pc.stompObj = Make("stompObj", robot, false);
        // It has no parent and no collider, so the robot's movement does not carry it and raycasts
        // never meet it; it waits at y = -100, below the fall-out trigger at y = -20.
        pc.missile = At(Make("missile"), 0, -100, 0);
        // These blank assets carry only a name, which is what Program's show command prints for
        // them.
        pc.overRideSprite = new Sprite { name = "aimSprite" };
        pc.stompSound = new AudioClip { name = "stompSound" };
        pc.leftFootStep = new AudioClip { name = "leftFootStep" };
        pc.rightFootStep = new AudioClip { name = "rightFootStep" };

        GameObject mainCam = Make("mainCam", null, true, typeof(FollowCamera), typeof(CameraSmoothFollow), typeof(SmoothMouseLook), typeof(ShakeObject));
        mainCam.GetComponent<FollowCamera>().target = robot.transform;
        mainCam.GetComponent<CameraSmoothFollow>().target = robot.transform;
        // FollowCamera alone drives the camera at first; CameraSmoothFollow and SmoothMouseLook
        // also write this transform every frame, so enabling either beside FollowCamera would have
        // two scripts setting the same transform in one frame.
        mainCam.GetComponent<CameraSmoothFollow>().enabled = false;
        mainCam.GetComponent<SmoothMouseLook>().enabled = false;
        // The Camera sits two levels down, under cameraPivot, so it moves with mainCam and
        // projects from its world transform.
        Make<Camera>("camera", Make("cameraPivot", mainCam));
        // At (0, 2, -5), with the robot at the origin facing +z, FollowCamera's first LateUpdate
        // computes this same point, so the camera does not jump on the first frame.
        pc.mainCam = At(mainCam, 0, 2, -5).transform;
        pc.camShakeBackSpeed = 5;

        // The player's controls.
        pc.touchPannal = Make("touchPannal", canvas, false);
        pc.crossHair = Make("crossHair", canvas, false, typeof(RectTransform));
        pc.fireButton = Make("fireButton", canvas, false, typeof(CanvasGroup));
        pc.stompButton = Make("stompButton", canvas, false);
        pc.jumpBtn = Make("jumpBtn", canvas, false);
        pc.TouchPadForOrbitMode = Make("TouchPadForOrbitMode", canvas);
        pc.missileButton = Make("missileButton", canvas, false);
        pc.robotBtn = Make("robotBtn", canvas, false);
        pc.robotControlles = Make("robotControlles", canvas);
        pc.planeControlles = Make("planeControlles", canvas, false);
        pc.TotalRescue = Make<Text>("TotalRescue", canvas);
        pc.RescueCount = Make<Text>("RescueCount", canvas);
        pc.JoyStickAnimation = Make("JoyStickAnimation", canvas, false);
        // Holds the same stomp and jump button objects as the two fields above, not copies.
        pc.disableControlles = new[] { pc.stompButton, pc.jumpBtn };

        // DisableControlOfButtons: 1 is the plane button, 2 to 4 each player's fire mode button, 10
        // the robot-to-vehicle button.
        Transformation tf = Make<Transformation>("Transformation");
        // Eleven buttons, indexes 0 to 10; the names at 0 and 5 to 9 are generic, and only 1 to 4
        // and 10 get other fields below.
        tf.DisableControlOfButtons = Buttons(canvas, "controlButton0", "planeBtn", "fireModeBtn1", "fireModeBtn2", "fireModeBtn3",
            "controlButton5", "controlButton6", "controlButton7", "controlButton8", "controlButton9", "excavatorbutton");
        // All three fire mode buttons start inactive; only the current player's one, index 2 +
        // player - 1 (player 2 gives index 3, fireModeBtn2), also gets an Image and becomes
        // pc.fireModeBtn.
        for (int i = 2; i <= 4; i++)
            tf.DisableControlOfButtons[i].gameObject.SetActive(false);
        tf.DisableControlOfButtons[2 + player - 1].gameObject.AddComponent<Image>();
        pc.fireModeBtn = tf.DisableControlOfButtons[2 + player - 1];
        // One object serves as both planeBtn and trans_btn, so a change through either field shows
        // in the other.
        pc.planeBtn = pc.trans_btn = tf.DisableControlOfButtons[1].gameObject;
        tf.excavatorbutton = tf.DisableControlOfButtons[10].gameObject;
        tf.RebotButton = Make("RebotButton", canvas, false);
        // arrow3 and arrow4 are shared by PlayerController and Transformation; arrow1, arrow2 and
        // excavatorArrow belong to Transformation alone.
        pc.arrow3 = tf.arrow3 = Make("arrow3", canvas, false);
        pc.arrow4 = tf.arrow4 = Make("arrow4", canvas, false);
        tf.arrow1 = Make("arrow1", canvas, false);
        tf.arrow2 = Make("arrow2", canvas, false);
        tf.excavatorArrow = Make("excavatorArrow", canvas, false);
        tf.OrbitCameraButton = Make("OrbitCameraButton", canvas, false);
        tf.PlayerJoyStick = Make("PlayerJoyStick", canvas, true, typeof(CanvasGroup));
        // PlayerFireButton is the same object as the player's fireButton made above, so that one
        // must exist first.
        tf.PlayerFireButton = pc.fireButton;
        tf.FireButton = tf.ExcavatorFireButton = Make("ExcavatorFireButton", canvas, false, typeof(CanvasGroup));
        tf.RccLeftJoyStick = Make("RccLeftJoyStick", canvas, true, typeof(CanvasGroup));
        tf.RccRightJoyStick = Make("RccRightJoyStick", canvas, true, typeof(CanvasGroup));
        tf.RCCgasBtn = Make("RCCgasBtn", canvas, true, typeof(CanvasGroup));
        tf.RCCbreakBtn = Make("RCCbreakBtn", canvas, true, typeof(CanvasGroup));
        tf.RCCleft = Make("RCCleft", canvas, true, typeof(CanvasGroup));
        tf.RCCright = Make("RCCright", canvas, true, typeof(CanvasGroup));
        tf.TransformerControls = Make<CanvasGroup>("TransformerControls", canvas);
        tf.JetControls = Make<CanvasGroup>("JetControls", canvas);
        // TransformerControls keeps CanvasGroup's defaults, visible and interactable, while
        // JetControls is faded to alpha 0 and made to ignore input, so the robot's controls are
        // the ones showing at the start.
        tf.JetControls.alpha = 0;
        tf.JetControls.interactable = tf.JetControls.blocksRaycasts = false;
        tf.ExcavatorChild = Make("ExcavatorChild", null, false);
        tf.Map = Make<bl_MiniMap>("Map");
        // The minimap follows the Player object, whichever player slot it fills.
        tf.Map.m_Target = robot;
        tf.JetOffset = 1;

        // Each player's robot (the current one is the Player above), transform model, vehicle and
        // cameras.
        tf.Transformer = new GameObject[3];
        tf.Animation = new GameObject[3];
        tf.Jet = new GameObject[3];
        tf.Ani = new Animator[3];
        tf.TransformerCamera = new GameObject[3];
        tf.JetCamera = new GameObject[3];
        // Collected per slot in the loop and copied into the six numbered fields after it.
        DamageManager[] robots = new DamageManager[3], vehicles = new DamageManager[3];
        for (int i = 0; i < 3; i++)
        {
            // For example, player 2 makes slot 1 current: Transformer[1] is the Player and
            // TransformerCamera[1] is mainCam, while slots 0 and 2 get new inactive Transformer1,
            // Transformer3, TransformerCamera1 and TransformerCamera3.
            bool current = i == player - 1;
            // Every Transformer has a DamageManager, the Player's from its own component list, so
            // the GetComponent below finds one in each slot.
            tf.Transformer[i] = current ? robot : Make("Transformer" + (i + 1), null, false, typeof(DamageManager));
            // Animation and Jet objects are made for every slot, the current one included, and all
            // start inactive.
            tf.Animation[i] = Make("Animation" + (i + 1), null, false, typeof(Animator));
            tf.Ani[i] = tf.Animation[i].GetComponent<Animator>();
            tf.Jet[i] = Make("Jet" + (i + 1), null, false, typeof(DamageManager));
            tf.TransformerCamera[i] = current ? mainCam : Make("TransformerCamera" + (i + 1), null, false);
            tf.JetCamera[i] = Make("JetCamera" + (i + 1), null, false);
            robots[i] = tf.Transformer[i].GetComponent<DamageManager>();
            vehicles[i] = tf.Jet[i].GetComponent<DamageManager>();
        }
        (tf.Robo_dm1, tf.Robo_dm2, tf.Robo_dm3) = (robots[0], robots[1], robots[2]);
        (tf.Excavator_dm1, tf.Excavator_dm2, tf.Excavator_dm3) = (vehicles[0], vehicles[1], vehicles[2]);

        // The UI manager and its dialogs.
        GameObject ui = Make("UIManager", null, true, typeof(UIManager1), typeof(LevelStats), typeof(AudioSource));
        ui.GetComponent<LevelStats>().levelInstructions = "Transform, find the people and take them to safety.";
        UIManager1 um = ui.GetComponent<UIManager1>();
        // Every dialog starts inactive under the canvas; nextBtn and instructionBox are made
        // active inside their inactive dialogs, while okBtn and storyOkBtn start inactive
        // themselves.
        um.LoadingDailog = Make("LoadingDailog", canvas, false).transform;
        um.loadingSlider = Make<Image>("loadingSlider", um.LoadingDailog.gameObject);
        um.pauseDailog = Make("pauseDailog", canvas, false).transform;
        um.gameLoseDailog = Make("gameLoseDailog", canvas, false).transform;
        um.gameWinDailog = Make("gameWinDailog", canvas, false).transform;
        um.nextBtn = Make("nextBtn", um.gameWinDailog.gameObject);
        um.rateUsDailog = Make("rateUsDailog", canvas, false).transform;
        um.bazokaDailog = Make("bazokaDailog", canvas, false).transform;
        um.helpDailog = Make("helpDailog", canvas, false).transform;
        um.instructionBox = Make("instructionBox", um.helpDailog.gameObject, true, typeof(Text));
        um.okBtn = Make("okBtn", um.helpDailog.gameObject, false);
        um.storyDailog = Make("storyDailog", canvas, false).transform;
        um.storyOkBtn = Make("storyOkBtn", um.storyDailog.gameObject, false);
        um.instructionSound = Make<AudioSource>("instructionSound", ui);
        // The robot's own AudioSource and a root-level music source make up stopAudios; the music
        // object has no field of its own.
        um.stopAudios = new[] { robot.GetComponent<AudioSource>(), Make<AudioSource>("music") };
        um.gameWin = new AudioClip { name = "gameWin" };
        um.gameLose = new AudioClip { name = "gameLose" };
        um.buyUpgrade = new AudioClip { name = "buyUpgrade" };
        um.notEnoughMoney = new AudioClip { name = "notEnoughMoney" };
        um.coinsText = Make<Text>("coinsText", canvas);
        um.gunLevels = Markers("gunLevel", canvas);
        um.healthLevels = Markers("healthLevel", canvas);
        um.lockedImage = Make("lockedImage", canvas);
        um.popUp = Make("popUp", canvas, false);
        um.bazokaImage = Make("bazokaImage", canvas);
        // This object is named car but is not the enemy car below, which only has the tag car; a
        // lookup by name, as Program's commands do, finds this one.
        um.car = Make("car", null, true, typeof(RCC_CarControllerV3));

        // In the camera's line of fire, nearest first; the wall on layer 9 off to the right, and the
        // fall-out trigger below.
        GameObject soldier = At(Make("enemySoldier", null, true, typeof(Collider), typeof(EnemyFireGrounded)), 0, 2, 10);
        soldier.tag = "Enemy";
        soldier.GetComponent<EnemyFireGrounded>().health = 30;
        // The plane keeps PlaneScript's default of 100 health.
        GameObject plane = At(Make("enemyPlane", null, true, typeof(Collider), typeof(PlaneScript)), 0, 2, 20);
        plane.tag = "Enemy";
        // Tagged Blocks, and its DestroyBlocks removes the whole object.
        At(Make("block", null, true, typeof(Collider), typeof(DestroyBlocks)), 0, 2, 30).tag = "Blocks";
        GameObject car = At(Make("enemyCar", null, true, typeof(Collider)), 0, 2, 40);
        car.tag = "car";
        GameObject carBody = Make("carBody", car);
        Make("wheels", carBody);
        Make("doors", carBody);
        // carGunner has no collider of its own, so a raycast can reach only enemyCar's sphere.
        Make<EnemyFireGrounded>("carGunner", carBody);
        // At x = 10 beside the soldier, the wall lies 10 units off the camera's forward ray, far
        // beyond the unit radius, so a straight shot misses it; layer 9 stays within the default
        // ray mask, which omits only layer 2.
        At(Make("wall", null, true, typeof(Collider)), 10, 2, 10).layer = 9;
        // A trigger 20 units below the origin; Program's touch command hands its Collider to the
        // Player's OnTriggerEnter.
        GameObject over = At(Make("over", null, true, typeof(Collider)), 0, -20, 0);
        over.tag = "over";
        over.GetComponent<Collider>().isTrigger = true;
    }
}
