/*
 * Drives a fresh Scene for each test with Run lines, then checks component fields or the lines
 * Engine.Show writes. xUnit builds a new instance of the class for each Fact, and Scene's
 * constructor resets the engine, so no state carries between tests. Standard output is redirected
 * into shown by the constructor, which runs after the field initializers, so anything printed
 * while the scene is built is not captured. Count matches a regular expression against all
 * captured text.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Each job runs on the example's scene through the stand-in's frame step, with the frame's keys and axes as input.
public class JobTests
{
    readonly Scene scene = new Scene();
    readonly StringWriter shown = new StringWriter();

    public JobTests() => Console.SetOut(shown);

    int Count(string line) => Regex.Matches(shown.ToString(), line).Count;

    [Fact]
    public void WalkMovesAlongTheFacingAtWalkSpeed()
    {
        scene.Run("10 Vertical=1");
        Assert.Equal(5, scene.body.velocity.z, 3);
        Assert.Equal(0, scene.body.velocity.x, 3);
        var before = scene.player.transform.position.z;
        scene.Run("10 Vertical=1");
        // Ten frames of 0.02 s at walk speed 5 cover one unit.
        Assert.Equal(1, scene.player.transform.position.z - before, 2);
        // With sens.x 2 from Scene, 45 turns the body 90 degrees, so walking then runs along +x.
        scene.Run("1 Mouse_X=45");
        scene.Run("10 Vertical=1");
        Assert.Equal(5, scene.body.velocity.x, 3);
        Assert.Equal(0, scene.body.velocity.z, 3);
    }

    [Fact]
    public void CrouchEasesHeightAndSpeedDownAndBackAndStopsSprinting()
    {
        // 60 frames is 1.2 s, with crouch C and sprint LeftShift held together.
        scene.Run("60 C LeftShift");
        Assert.Equal(1, scene.movement.cc.height, 1);
        Assert.Equal(2.5, scene.movement.currentPlayerSpeed, 1);
        Assert.False(scene.movement.isSprinting);
        scene.Run("60");
        Assert.Equal(2, scene.movement.cc.height, 1);
        Assert.Equal(5, scene.movement.currentPlayerSpeed, 1);
    }

    [Fact]
    public void SprintGivesSprintSpeedAndWidensTheView()
    {
        scene.Run("60 LeftShift");
        Assert.Equal(9, scene.movement.currentPlayerSpeed);
        Assert.Equal(100, Camera.main.fieldOfView, 0);
        scene.Run("60");
        Assert.Equal(5, scene.movement.currentPlayerSpeed);
        Assert.Equal(90, Camera.main.fieldOfView, 0);
    }

    [Fact]
    public void JumpThenOneDoubleJumpInTheAirThenLandWithTheDoubleJumpBack()
    {
        // With jumpForce 6, one frame of gravity (9.81 × 0.02 ≈ 0.2) still leaves more than 5.
        scene.Run("1 Space");
        Assert.True(scene.body.velocity.y > 5);
        scene.Run("10");
        scene.Run("1 Space");
        // An empty frame between presses, since GetKeyDown needs the key absent from the previous
        // frame; the third press, after the double jump, must not play again.
        scene.Run("1");
        scene.Run("1 Space");
        // The leading space keeps DoubleJumpSound from matching too.
        Assert.Equal(1, Count(" JumpSound: played"));
        Assert.Equal(1, Count("DoubleJumpSound: played"));
        scene.Run("150");
        Assert.True(scene.jumping.isGrounded);
        Assert.True(scene.jumping.canDoubleJump);
    }

    [Fact]
    public void MouseTurnsTheBodyAndPitchesTheCameraWithinNinetyDegrees()
    {
        scene.Run("1 Mouse_X=15 Mouse_Y=10");
        Assert.Equal(30, scene.Yaw(scene.player), 1);
        // Mouse_Y 10 at sens 2 pitches up 20 degrees, read as −20; −500 then must stop at 90.
        Assert.Equal(-20, scene.Pitch(), 1);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        scene.Run("1 Mouse_Y=-500");
        Assert.Equal(90, scene.Pitch(), 1);
    }

    [Fact]
    public void LeanRollsTheViewWhileQOrEIsHeldAndComesBackUpright()
    {
        scene.Run("25 Q");
        Assert.Equal(15, scene.Lean(), 1);
        scene.Run("25");
        Assert.Equal(0, scene.Lean(), 1);
        Assert.True(scene.jumping.isGrounded);
        scene.Run("25 E");
        Assert.Equal(-15, scene.Lean(), 1);
        scene.Run("25");
        Assert.Equal(0, scene.Lean(), 1);
    }

    [Fact]
    public void CameraRigFollowsCamPos()
    {
        scene.Run("30 Vertical=1 Horizontal=1");
        Assert.Equal(scene.camPos.transform.position.ToString(), scene.rig.transform.position.ToString());
    }

    [Fact]
    public void DashOnlyAfterThePickupAlongTheCameraThenCoolsDown()
    {
        scene.Run("1 G");
        Assert.Contains("CantDashPrompt: CantDash = True", shown.ToString());
        Assert.Equal(0, scene.body.velocity.z, 3);
        // Walking 1.2 s at speed 5 reaches the pickup at z = 6, which enables the dash.
        scene.Run("60 Vertical=1");
        scene.Run("1 Mouse_X=45");
        scene.Run("1 G");
        // dashForce 20 along the camera, turned 90 degrees to +x.
        Assert.Equal(20, scene.body.velocity.x, 3);
        Assert.Equal(1, Count("DashWoosh: played"));
        Assert.False(scene.movement.enabled);
        scene.Run("1");
        Assert.True(Camera.main.fieldOfView > 90);
        scene.Run("1 G");
        Assert.Equal(1, Count("DashWoosh: played"));
        // 1 + 1 + 14 = 16 frames, 0.32 s, past stopDashing 0.3.
        scene.Run("14");
        Assert.True(scene.movement.enabled);
        // 116 frames since the dash, 2.32 s, past cooldownTimer 2.
        scene.Run("100");
        scene.Run("1 G");
        Assert.Equal(2, Count("DashWoosh: played"));
    }

    [Fact]
    public void DoorShowsInstructionsOpensOnEAndHidesThemOnLeaving()
    {
        // After 60 frames the player is near z = 6, short of the door box, which the player's box
        // first overlaps beyond z = 12.5.
        scene.Run("60 Vertical=1");
        scene.Run("1 E Vertical=1");
        Assert.DoesNotContain("DoorInstructions", shown.ToString());
        Assert.DoesNotContain("OpenClose", shown.ToString());
        scene.Run("70 Vertical=1");
        Assert.Contains("DoorInstructions: shown", shown.ToString());
        scene.Run("1 E");
        Assert.Contains("DoorPanel: OpenClose triggered", shown.ToString());
        // Forty more frames, four units, carry the player past the door's far side at z = 15.
        scene.Run("40 Vertical=1");
        Assert.Contains("DoorInstructions: hidden", shown.ToString());
    }

    [Fact]
    public void SignTurnsLevelToFaceThePlayer()
    {
        foreach (var place in new[] { new Vector3(0, 1, 0), new Vector3(6, 1, 12) })
        {
            // Set directly; one frame lets the sign turn before its yaw is compared with the
            // direction to the player.
            scene.player.transform.position = place;
            scene.Run("1");
            var toPlayer = place - scene.sign.transform.position;
            Assert.Equal(Scene.Angle(toPlayer.x, toPlayer.z), scene.Yaw(scene.sign), 1);
            Assert.Equal(0, scene.sign.transform.forward.y, 3);
        }
    }

    [Fact]
    public void PickupGrantsTheDashShowsItsPromptAndIsDestroyedLater()
    {
        scene.Run("60 Vertical=1");
        Assert.True(scene.dash.enabled);
        Assert.Contains("PickupPrompt: Pickup = True", shown.ToString());
        Assert.DoesNotContain("Pickup = False", shown.ToString());
        Assert.DoesNotContain("EnterExit = True", shown.ToString());
        // Back two units leaves the pickup's trigger, then forward 1.5 units enters it again.
        scene.Run("20 Vertical=-1");
        scene.Run("15 Vertical=1");
        Assert.Contains("AlreadyPickedUpPrompt: EnterExit = True", shown.ToString());
        scene.Run("30");
        // Still alive through the implicit bool after 30 more frames, gone 5 frames later.
        Assert.True(scene.pickup);
        scene.Run("5");
        Assert.False(scene.pickup);
        Assert.Contains("PickupPrompt: Pickup = False", shown.ToString());
    }
}
