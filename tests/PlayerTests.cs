/*
 * Drives the player, speed pads, kill zone and camera through stepped input and checks the
 * resulting motion and animator state.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : Level
{
    [Fact]
    public void WalkMovesByTheAxisAndSetsTheAnimatorAndSprite()
    {
        PlayerController p = Player(0, 0.5f);
        Animator anim = p.GetComponentInChildren<Animator>();
        Input.axes["Horizontal"] = 1;
        Steps(10);
        // Ten steps at axis 1 move 0.6, that is 0.06 per step; the printed vectors are compared
        // instead of raw floats.
        Assert.Equal(new Vector3(0.6f, 0.5f, 0).ToString(), p.transform.position.ToString());
        Assert.True(anim.GetBool("Walk") && anim.GetBool("Side") && p.GetComponentInChildren<SpriteRenderer>().flipX);
    }

    [Fact]
    public void JumpLaunchesOnlyAPlayerWithFloorLessThan055Below()
    {
        // Both floor tops are at y = 0; the second player hovers at 0.56 and has gravity off so it
        // stays there.
        PlayerController p = Player(0, 0.5f), hovering = Player(100, 0.56f);
        hovering.GetComponent<Rigidbody>().useGravity = false;
        Steps(2);
        Input.pressed.Add("Jump");
        Engine.Step(false);
        Steps(1);
        Assert.Equal(5 - 0.1962, p.GetComponent<Rigidbody>().velocity.y, 3);
        // The hovering player gets no upward velocity from the jump.
        Assert.Equal(0, hovering.GetComponent<Rigidbody>().velocity.y);
    }

    [Fact]
    public void SpeedPadsMultiplyTheRunFactorRestartTheBoostAndTheBaseSpeedReturns()
    {
        PlayerController p = Player(0, 0.5f);
        Animator anim = p.GetComponentInChildren<Animator>();
        Make<SpeedObject>(0, 0.5f, 0, true);
        Make<SpeedObject>(3.5f, 0.5f, 0, true);
        // Walks one step and returns the x distance covered.
        float Stride()
        {
            float x = p.transform.position.x;
            Input.axes["Horizontal"] = 1;
            Steps(1);
            Input.axes["Horizontal"] = 0;
            return p.transform.position.x - x;
        }

        Steps(1);
        // On the first pad the stride doubles from 0.06 to 0.12, and the animator runs at 2.
        Assert.Equal(0.12, Stride(), 3);
        Assert.Equal(2, anim.speed);
        while (p.transform.position.x < 3) Stride();
        while (Time.time < 2.3f) Steps(1);
        // Crossing the second pad doubles the stride again to 0.24.
        Assert.Equal(0.24, Stride(), 3);
        while (Time.time < 2.8f) Steps(1);
        // Later the stride falls back to the base 0.06 and the animator to 1.
        Assert.Equal(0.06, Stride(), 3);
        Assert.Equal(1, anim.speed);
    }

    [Fact]
    public void ZKillFreezesThePlayerAndRespawnsItASecondLater()
    {
        PlayerController p = Player(0, 0.5f);
        Make<ZKill>(0, 0.5f, 0, true).otherTag = "Player";
        Steps(1);
        Input.axes["Horizontal"] = 1;
        Steps(44);
        // Forty-four steps of walking leave the player frozen at x 0.
        Assert.Equal(0, p.transform.position.x);
        Input.axes["Horizontal"] = 0;
        Steps(10);
        Assert.Equal(p.spawnPoint.position, p.transform.position);
        Assert.Equal(RigidbodyConstraints.FreezeRotation, p.GetComponent<Rigidbody>().constraints);
    }

    [Fact]
    public void CameraFollowsItsTargetKeepingItsOffsetSmoothed()
    {
        Transform target = Make<Transform>(0, 0, 0, null);
        CharacterCameraController cam = Make<CharacterCameraController>(0, 5, -10, null);
        cam.target = target;
        Steps(1);
        target.position = new Vector3(10, 0, 0);
        Steps(1);
        // One step after the target jumps 10 units, the camera covers 1 unit of the gap.
        Assert.Equal(1, cam.transform.position.x, 3);
        Steps(200);
        // After 200 steps the camera keeps its starting offset of (0, 5, -10) from the target.
        Assert.Equal(new Vector3(10, 5, -10).ToString(), cam.transform.position.ToString());
    }
}
