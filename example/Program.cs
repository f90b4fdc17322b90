// The host's part: builds the scene as the game's scene would, then runs frames from input lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// Keeps handles on the objects and components that Run's frames and the readout methods use.
/// </summary>
public class Scene
{
    public GameObject player, camPos, rig, pivot, cam, pickup, sign;
    public Rigidbody body;
    public RBMovement movement;
    public RB_Jumping jumping;
    public Dash dash;

    public Scene()
    {
        // Reset must come first: every new GameObject adds itself to Engine.objects, so without it
        // a second Scene would keep stepping the objects of the previous one.
        Engine.Reset();
        Make("Ground", null, 0, -0.5f, 0, 100, 1, 100).AddComponent<Collider>();

        // These prompt objects only carry Animators; their SetBool and SetTrigger calls reach the
        // output under these names, which the tests search for.
        var cantDash = Make("CantDashPrompt", null, 0, 0, 0).AddComponent<Animator>();
        var pickupText = Make("PickupPrompt", null, 0, 0, 0).AddComponent<Animator>();
        var cantPickup = Make("AlreadyPickedUpPrompt", null, 0, 0, 0).AddComponent<Animator>();
        var instructions = Make("DoorInstructions", null, 0, 0, 0);
        // Hidden from the start, so a later SetActive(true) prints a "shown" line, since SetActive
        // prints only on a change.
        instructions.SetActive(false);

        // Scaled 1 × 2 × 1 at y = 1, the player's box runs from 0 to 2 and so starts resting on
        // the ground's top at zero.
        player = Make("Player", null, 0, 1, 0, 1, 2, 1);
        body = player.AddComponent<Rigidbody>();
        var capsule = player.AddComponent<CapsuleCollider>();
        capsule.height = 2;
        movement = player.AddComponent<RBMovement>();
        jumping = player.AddComponent<RB_Jumping>();
        var sprinting = player.AddComponent<RB_Sprinting>();
        var look = player.AddComponent<PlayerLook>();
        player.AddComponent<DoorController>().Instructions = instructions;
        camPos = Make("CamPos", player, 0, 0.7f, 0);
        rig = Make("CameraRig", player, 0, 0, 0);
        rig.AddComponent<CameraGrabber>().camLocation = camPos;
        pivot = Make("LeanPivot", rig, 0, 0, 0);
        var leaning = pivot.AddComponent<Leaning>();
        // Camera.main looks for an enabled camera with this tag; State and the tests reach the
        // field of view through it.
        cam = Make("Main Camera", pivot, 0, 0, 0);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>().fieldOfView = 90;
        dash = cam.AddComponent<Dash>();
        // While disabled, Dash gets neither Start nor Update from Engine.Step; the tests expect
        // the pickup to turn it on.
        dash.enabled = false;

        movement.rb = body;
        movement.dash = dash;
        movement.walkSpeed = 5;
        movement.sprintSpeed = 9;
        movement.cc = capsule;
        movement.defheight = 2;
        movement.crouchHeight = 1;
        movement.crouchSpeed = 2.5f;
        movement.crouchLerp = 0.1f;
        movement.lerpTime = 5;
        movement.sprintFOV = 100;
        movement.dashText = cantDash;

        jumping.jumpForce = 6;
        jumping.doubleJumpForce = 5;
        jumping.jumpAudio = Make("JumpSound", player, 0, 0, 0).AddComponent<AudioSource>();
        jumping.doubleJumpAudio = Make("DoubleJumpSound", player, 0, 0, 0).AddComponent<AudioSource>();
        jumping.rayLength = 1.1f;
        jumping.rbM = movement;

        sprinting.dash = dash;
        sprinting.rbM = movement;

        look.playerCam = cam.transform;
        look.lookDir = Make("LookDir", cam, 0, 0, 1).transform;
        look.sens = new Vector2 { x = 2, y = 2 };

        leaning.leanPivot = pivot.transform;
        leaning.leanAngle = 15;
        leaning.leanSmoothing = 0.1f;
        leaning.dash = dash;
        leaning.rbJ = jumping;

        dash.rb = body;
        dash.dashWoosh = Make("DashWoosh", cam, 0, 0, 0).AddComponent<AudioSource>();
        dash.dashForce = 20;
        dash.lerpTime = 5;
        dash.cooldownTimer = 2;
        dash.stopDashing = 0.3f;

        pickup = Make("DashPickup", null, 0, 1, 6);
        pickup.AddComponent<SphereCollider>().isTrigger = true;
        var pickupSystem = pickup.AddComponent<AbilityPickupSystem>();
        pickupSystem.dashAbility = dash;
        pickupSystem.pickupText = pickupText;
        pickupSystem.cantPickup = cantPickup;
        pickupSystem.fadeOut = pickup.AddComponent<Animator>();

        sign = Make("Sign", null, 3, 1.5f, 8);
        var lookAtPlayer = sign.AddComponent<LookAtPlayer>();
        lookAtPlayer.player = player.transform;
        lookAtPlayer.abilityText = sign.AddComponent<TextMeshPro>();

        // The door's 2 × 3 × 2 box spans z 13 to 15, and as a trigger its overlap with the player
        // raises trigger messages on both objects.
        var door = Make("Door", null, 0, 1.5f, 14, 2, 3, 2);
        door.tag = "Door";
        door.AddComponent<Collider>().isTrigger = true;
        Make("DoorPanel", door, 0, 0, 0).AddComponent<Animator>();
    }

    /// <summary>
    /// Places the object at a local position under parent, null meaning the scene root; width,
    /// height and depth set localScale, which is also the size of any collider box on it.
    /// </summary>
    static GameObject Make(string name, GameObject parent, float x, float y, float z, float width = 1, float height = 1, float depth = 1)
    {
        var made = new GameObject(name);
        made.transform.parent = parent?.transform;
        made.transform.localPosition = new Vector3(x, y, z);
        made.transform.localScale = new Vector3(width, height, depth);
        return made;
    }

    // A line is a frame count, then the keys held (KeyCode names) and axis values such as Vertical=1 or Mouse_X=2.
    public void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Words without '=' are key names, and Enum.Parse throws on one that is not a KeyCode. The
        // rest are axes with '_' turned into a space, so "Mouse_X=2" sets axis "Mouse X" to 2; a
        // repeated axis name makes ToDictionary throw.
        var keys = words.Skip(1).Where(word => !word.Contains('=')).Select(Enum.Parse<KeyCode>).ToList();
        var axes = words.Skip(1).Where(word => word.Contains('=')).Select(word => word.Split('='))
            .ToDictionary(pair => pair[0].Replace('_', ' '), pair => float.Parse(pair[1], CultureInfo.InvariantCulture));
        // The first word is the frame count, so an empty line throws and zero or less runs
        // nothing. Every frame gets the same keys, so GetKeyDown fires only in a line's first
        // frame, and only if the key was not held in the frame before.
        for (int i = int.Parse(words[0]); i > 0; i--)
            Engine.Step(keys, axes);
    }

    public static float Angle(float y, float x) => Mathf.Degrees(y, x);

    /// <summary>
    /// Heading of the object's forward in the ground plane: 0 along +z, 90 along +x.
    /// </summary>
    public float Yaw(GameObject turned) => Angle(turned.transform.forward.x, turned.transform.forward.z);

    /// <summary>
    /// Uses the camera's local rotation only, so the angle is relative to its parent; looking
    /// straight down, (0, −1, 0) gives Angle(1, 0) = 90.
    /// </summary>
    public float Pitch()
    {
        var look = cam.transform.localRotation * new Vector3(0, 0, 1);
        return Angle(-look.y, look.z);
    }

    public float Lean()
    {
        var up = pivot.transform.localRotation * Vector3.up;
        return Angle(-up.x, up.y);
    }

    public string State() =>
        $"t={Engine.time:F2} pos={player.transform.position} vel={body.velocity} grounded={jumping.isGrounded} " +
        $"speed={movement.currentPlayerSpeed:F2} height={movement.cc.height:F2} fov={Camera.main.fieldOfView:F1} " +
        $"facing={Yaw(player):F1} pitch={Pitch():F1} lean={Lean():F1} rig={rig.transform.position} " +
        $"dash={dash.enabled}/{dash.isDashing}/{dash.canDash} sign={Yaw(sign):F1}";
}

public static class Program
{
    public static void Main()
    {
        // Sets the invariant culture so the F-formatted numbers in State use a dot.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var scene = new Scene();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            scene.Run(line);
            Console.WriteLine(scene.State());
        }
    }
}
