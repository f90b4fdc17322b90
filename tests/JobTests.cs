using System;
using System.IO;
using UnityEngine;
using Xunit;

// Each job runs on the example's scene through the stand-in's frame step, with the frame's keys and axes as input.
public class JobTests
{
    readonly Scene scene = new Scene();
    readonly StringWriter shown = new StringWriter();

    public JobTests() => Console.SetOut(shown);

    [Fact]
    public void WalkMovesAlongTheFacingAtWalkSpeed()
    {
        scene.Run("10 Vertical=1");
        Assert.Equal(5, scene.body.velocity.z, 3);
        Assert.Equal(0, scene.body.velocity.x, 3);
        var before = scene.player.transform.position.z;
        scene.Run("10 Vertical=1");
        Assert.Equal(1, scene.player.transform.position.z - before, 2);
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
    public void SignTurnsLevelToFaceThePlayer()
    {
        foreach (var place in new[] { new Vector3(0, 1, 0), new Vector3(6, 1, 12) })
        {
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
        scene.Run("20 Vertical=-1");
        scene.Run("15 Vertical=1");
        Assert.Contains("AlreadyPickedUpPrompt: EnterExit = True", shown.ToString());
        scene.Run("30");
        Assert.True(scene.pickup);
        scene.Run("5");
        Assert.False(scene.pickup);
        Assert.Contains("PickupPrompt: Pickup = False", shown.ToString());
    }
}
