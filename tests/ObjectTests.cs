/*
 * Builds small scenes of level objects on the shared Level helpers, runs the engine for a fixed
 * number of steps and checks velocities, positions, materials, posted sounds and loaded scenes.
 * Each test sets every field it depends on before its first step, since objects may read their
 * settings then.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ObjectTests : Level
{
    [Fact]
    public void AttractRepelPushesListedBodiesWeakerWithDistanceAndPullsWhenNegative()
    {
        // Left at its default strength, this origin source sets the reference push for Metal
        // bodies.
        Make<AttractRepelObject>(0, 0, 0, null).tags = new[] { "Metal" };
        AttractRepelObject puller = Make<AttractRepelObject>(100, 0, 0, null);
        puller.tags = new[] { "Metal" };
        puller.strength = -5;
        // Each Metal body sits two units from its source, so pushed and pulled differ only in the
        // sign of strength; the Wood body is unlisted.
        Rigidbody pushed = Body(2, 0, 0, "Metal"), ignored = Body(0, 0, 2, "Wood"), pulled = Body(102, 0, 0, "Metal");
        Steps(1);
        Assert.Equal(3 * 0.02, pushed.velocity.x, 4);
        Assert.Equal(0, ignored.velocity.magnitude);
        // Pulled gets the same size of change as pushed but negative.
        Assert.Equal(-3 * 0.02, pulled.velocity.x, 4);
    }

    [Fact]
    public void MagnetAttractsOnlyWhileATaggedObjectIsInItsTrigger()
    {
        MagnetCube magnet = Make<MagnetCube>(0, 0, 0, true, typeof(Renderer));
        magnet.strength = -10;
        magnet.tags = new[] { "Player" };
        magnet.magnet_on = on;
        magnet.magnet_off = off;
        magnet.GetComponent<AttractRepelObject>().tags = new[] { "CubeCircuit" };
        // Zero strength on the magnet's own AttractRepelObject means any motion of the cube comes
        // from the magnet.
        magnet.GetComponent<AttractRepelObject>().strength = 0;
        Rigidbody cube = Body(3, 0, 0, "CubeCircuit"), player = Body(0, 0, 0, "Player");
        Steps(2);
        Assert.Same(on, magnet.GetComponent<Renderer>().material);
        Assert.True(cube.velocity.x < 0);
        // Moving the player out of the trigger should switch the magnet off.
        player.transform.position = new Vector3(10, 0, 0);
        Steps(2);
        float speed = cube.velocity.x;
        Steps(1);
        Assert.Same(off, magnet.GetComponent<Renderer>().material);
        // With the magnet off, one more step leaves the cube's speed unchanged.
        Assert.Equal(speed, cube.velocity.x);
    }

    [Fact]
    public void MoveObjectPushesItsBodyAlongMinusXOnceAtStart()
    {
        Rigidbody body = Make<MoveObject>(0, 0, 0, true, typeof(Rigidbody)).GetComponent<Rigidbody>();
        body.useGravity = false;
        Steps(20);
        // With gravity off, the velocity is still -0.4 after 20 steps.
        Assert.Equal(-0.4, body.velocity.x, 4);
    }

    /// <summary>A pad whose first child is its hidden tube, with its trigger.</summary>
    static TransportObject Pad(float x, int state)
    {
        Renderer pad = Make<Renderer>(x, 0, 0, null);
        Transform tube = Make<Transform>(x, 0.5f, 0, null);
        tube.gameObject.SetActive(false);
        TransportObject t = Make<TransportObject>(x, 0.5f, 0, true);
        // Both the tube and the trigger become children of the pad.
        tube.parent = t.transform.parent = pad.transform;
        t.tags = new[] { "Player" };
        t.state = state;
        return t;
    }

    [Fact]
    public void PoweredPadHoldsThePlayerThenSendsItToAPadThatDoesNotSendItBack()
    {
        PlayerController p = Player(0, 0.5f);
        TransportObject a = Pad(0, 1), b = Pad(10, 1);
        a.outPoint = b.transform;
        b.outPoint = a.transform;
        // Walking right carries the player into pad a's trigger.
        Input.axes["Horizontal"] = 1;
        Steps(50);
        Assert.Equal(a.transform.position, p.transform.position);
        Assert.True(a.transform.parent.GetChild(0).gameObject.activeSelf);
        Steps(60);
        Input.axes["Horizontal"] = 0;
        Vector3 landed = p.transform.position;
        // After sending, the player stands 0.48 to the right of pad b.
        Assert.Equal(b.transform.position.x + 0.48, landed.x, 3);
        Steps(150);
        // Although b.outPoint points back to a, the player stays put for 150 steps.
        Assert.Equal(landed, p.transform.position);
        Input.axes["Horizontal"] = 1;
        Steps(30);
        Assert.False(b.isRecive || a.isRecive);
    }

    [Fact]
    public void UnpoweredPadSendsOnlyOnceAPoweredCircuitCubePowersIt()
    {
        PlayerController p = Player(0, 0.5f);
        TransportObject a = Pad(0, 0), b = Pad(10, 0);
        a.outPoint = b.transform;
        // With both pads at state 0, the player is not sent anywhere.
        Steps(150);
        Assert.Equal(0, p.transform.position.x);
        // A powered cube at z 0.9 sits beside pad a.
        Cube(0, 0.5f, 0.9f, 1);
        Steps(110);
        Assert.Equal(b.transform.position, p.transform.position);
    }

    [Fact]
    public void WinZonePostsWinfxAndLoadsTheLevelAfterTimeNext()
    {
        winfx win = Make<winfx>(0, 0, 0, true);
        win.level = "Level2";
        win.timeNext = 1;
        Body(0, 0, 0, "Player");
        Steps(50);
        // Within 50 steps inside the trigger, two events are posted and no scene has loaded yet.
        Assert.Equal(new[] { "WINFX", "WINFX=0" }, AkSoundEngine.posted);
        Assert.Empty(SceneManager.loaded);
        Steps(5);
        Assert.Equal(new[] { "Level2" }, SceneManager.loaded);
    }
}
