/*
 * xUnit facts that each build a small scene through the Level base, run it a counted number of
 * Steps and check what the circuit scripts leave behind: cube states, materials, body constraints
 * and velocities, platform positions and posted sounds. Between runs the tests move cubes and set
 * states directly, so each change can be checked on its own.
 */
using UnityEngine;
using Xunit;

public class CircuitTests : Level
{
    [Fact]
    public void CircuitCubeShowsStates1And2AsOnButOnlyState1Kills()
    {
        PlayerController p = Player(0, 0.5f);
        CircuitCube cube = Cube(0, 0.5f, 0, 2);
        cube.GetComponent<BoxCollider>().isTrigger = true;
        Steps(3);
        Assert.Same(on, cube.GetComponent<Renderer>().material);
        Assert.Equal(RigidbodyConstraints.FreezeRotation, p.GetComponent<Rigidbody>().constraints);
        cube.state = 0;
        Steps(1);
        Assert.Same(off, cube.GetComponent<Renderer>().material);
        cube.state = 1;
        Input.axes["Horizontal"] = -1;
        Steps(1);
        Assert.Equal(RigidbodyConstraints.FreezeAll, p.GetComponent<Rigidbody>().constraints);
        Steps(60);
        Assert.True(p.transform.position.x < p.spawnPoint.position.x);
    }

    [Fact]
    public void ChargeSoundPlaysWhileTheCubeSlidesUnlessThePlayerTouchesIt()
    {
        // Both bodies move at +1 x; one step must post the charge event, and once the player is
        // put 1 unit behind the cube, nothing at all may be posted in the five steps after the
        // clear.
        Rigidbody cube = Cube(0, 0, 0, 0).GetComponent<Rigidbody>(), player = Body(-10, 0, 0, "Player");
        cube.velocity = player.velocity = new Vector3(1, 0, 0);
        Steps(1);
        Assert.Contains("Play_carga", AkSoundEngine.posted);
        player.transform.position = cube.transform.position - new Vector3(1, 0, 0);
        Steps(2);
        AkSoundEngine.posted.Clear();
        Steps(5);
        Assert.Empty(AkSoundEngine.posted);
    }

    [Fact]
    public void AutomaticCircuitTogglesItsChildrenEverySecondFrom2SWritingFirst0()
    {
        AutomaticCircuit circuit = Make<AutomaticCircuit>(0, 0, 0, null);
        circuit.time = 1;
        CircuitCube a = Cube(0, 0, 0, 1), b = Cube(3, 0, 0, 1);
        a.transform.parent = b.transform.parent = circuit.transform;
        // After 100 steps the child is still on; two steps later both children are off, and 50
        // steps after that b is on again.
        Steps(100);
        Assert.Same(on, a.GetComponent<Renderer>().material);
        Steps(2);
        Assert.Same(off, a.GetComponent<Renderer>().material);
        Assert.Same(off, b.GetComponent<Renderer>().material);
        Steps(50);
        Assert.Same(on, b.GetComponent<Renderer>().material);
    }

    [Fact]
    public void TriggerCircuitPowersTheCircuitWhileItsCubeStaysAndResetsItWhenTakenOut()
    {
        TriggerCircuit slot = Make<TriggerCircuit>(0, 0, 0, true);
        slot.circuit = new GameObject("Circuit");
        CircuitCube a = Cube(5, 0, 0, 0), b = Cube(7, 0, 0, 0), key = Cube(10, 0, 0, 0);
        a.transform.parent = b.transform.parent = slot.circuit.transform;
        slot.missingCircuitCube = key.gameObject;
        Steps(2);
        // Putting the key in the slot brings it and both circuit children to state 1 within two
        // steps; taking it out returns all three to 0 in one.
        key.transform.position = Vector3.zero;
        Steps(2);
        Assert.All(new[] { a, b, key }, c => Assert.Equal(1, c.state));
        key.transform.position = new Vector3(10, 0, 0);
        Steps(1);
        Assert.All(new[] { a, b, key }, c => Assert.Equal(0, c.state));
    }

    [Fact]
    public void TriggerPlatformMovesOnceItsCubeEntersAndStopsAtTheEnd()
    {
        TriggerPlatform trigger = Make<TriggerPlatform>(0, 0, 0, true);
        trigger.platform = new GameObject("Platform");
        trigger.startMarker = Make<Transform>(0, 5, 0, null);
        trigger.endMarker = Make<Transform>(4, 5, 0, null);
        CircuitCube key = Cube(10, 0, 0, 0);
        trigger.missingCircuitCube = key.gameObject;
        Steps(10);
        key.transform.position = Vector3.zero;
        Steps(101);
        Assert.Equal(1, key.state);
        // x 2 is halfway between the markers at x 0 and 4.
        Assert.Equal(2, trigger.platform.transform.position.x, 3);

        key.transform.position = new Vector3(10, 0, 0);
        Steps(49);
        key.transform.position = Vector3.zero;
        Steps(1);
        // The platform goes from x 2 to 3 over these 50 steps, the pace of its first 2 units, so
        // taking the key out did not pause it.
        Assert.Equal(3, trigger.platform.transform.position.x, 3);
        Steps(100);
        Assert.Equal(trigger.endMarker.position, trigger.platform.transform.position);
    }

    [Fact]
    public void DoorIsPushedAlongItsForwardOnlyByAPoweredCube()
    {
        Rigidbody door = Make<DoorController>(0, 0, 0, false, typeof(Rigidbody)).GetComponent<Rigidbody>();
        door.useGravity = false;
        // AngleAxis gives (0, sin 45°, 0, cos 45°), which turns forward (0, 0, 1) to world +x.
        door.transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
        CircuitCube cube = Cube(0, 0, 0, 0);
        Steps(3);
        Assert.Equal(0, door.velocity.magnitude);
        cube.state = 1;
        Steps(2);
        // Compared as two-decimal strings, so float rounding left by the rotation still passes.
        Assert.Equal(new Vector3(8, 0, 0).ToString(), door.velocity.ToString());
    }

    [Fact]
    public void TriggerDoorIsPushedUpByAPoweredCube()
    {
        Rigidbody door = Make<TriggerDoor>(0, 0, 0, false, typeof(Rigidbody)).GetComponent<Rigidbody>();
        door.useGravity = false;
        Cube(0, 0, 0, 1);
        Steps(3);
        // Only the y speed is checked, to 3 decimals.
        Assert.Equal(0.2, door.velocity.y, 3);
    }
}
