// The start: builds one level holding every script, as a scene file would, and plays it from the
// key lines typed on standard input (see README.md).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Every object Make creates, in creation order; the loop compares positions by index against a
// snapshot of this list, and objects are only ever appended to it.
List<GameObject> objects = new();
Material on = new Material { name = "on" }, off = new Material { name = "off" };

// Naming layer 8 lets LayerMask.GetMask("Floor") find it: Array.IndexOf gives 8, so the mask is 1
// << 8 = 256, holding only the floors and the bridge, which are put on layer 8.
LayerMask.names[8] = "Floor";
Make("FloorA", 6, -0.5f, 0, new Vector3(16, 1, 8), false, null).layer = 8;
Make("FloorB", 22, -0.5f, 0, new Vector3(8, 1, 8), false, null).layer = 8;
// FloorA spans x -2 to 14 and FloorB 18 to 26; this trigger, 4 wide at x 16, fills the gap between
// them at y -3.
Make("KillPlane", 16, -3, 0, new Vector3(4, 0.5f, 8), true, null, typeof(ZKill)).GetComponent<ZKill>().otherTag = "Player";

GameObject player = Make("Player", -1, 0.5f, 0, Vector3.one, false, null, typeof(PlayerController));
player.tag = "Player";
// The unit box at y 0.5 rests on FloorA's top at y 0; Rigidbody.Step holds a body still only for
// FreezeAll, so FreezeRotation leaves the player free to move.
player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
PlayerController pc = player.GetComponent<PlayerController>();
pc.spawnPoint = Make("Spawn", -1, 0.5f, 0, null, false, null).transform;
pc.walkSpeed = 3;
pc.jumpForce = 250;
Make("PlayerSprite", -1, 0.5f, 0, null, false, player, typeof(Animator), typeof(SpriteRenderer));
// Tagged MainCamera next, which is what Camera.main looks for.
GameObject cam = Make("Camera", -1, 5, -10, null, false, null, typeof(Camera), typeof(CharacterCameraController));
cam.tag = "MainCamera";
cam.GetComponent<CharacterCameraController>().target = player.transform;
Make("SpeedPad", 1.5f, 0.1f, 0, new Vector3(1, 0.2f, 2), true, null, typeof(SpeedObject));

GameObject circuit = Make("Circuit", 2, 0.5f, 2.5f, null, false, null);
CircuitBody("Wire", 2, 2.5f, circuit);
Make("Door", 1.45f, 1, 2.5f, new Vector3(0.2f, 2, 1), false, null, typeof(Rigidbody), typeof(DoorController));
Make("LiftDoor", 2.55f, 1, 2.5f, new Vector3(0.2f, 2, 1), false, null, typeof(Rigidbody), typeof(TriggerDoor));
GameObject auto = Make("AutoCircuit", 4, 0.5f, -1.6f, null, false, null, typeof(AutomaticCircuit));
auto.GetComponent<AutomaticCircuit>().time = 1;
GameObject autoCube = Make("AutoCube", 4, 0.5f, -1.6f, Vector3.one, true, auto, typeof(Rigidbody));
// A trigger box is never pushed out of walls, so with gravity off and no force this body stays
// where it was made.
autoCube.GetComponent<Rigidbody>().useGravity = false;
Circuit(autoCube, Make("AutoCubeLight", 4, 0.5f, -1.6f, null, false, autoCube, typeof(Renderer)));

GameObject magnet = Make("Magnet", 8, 0.5f, 2.5f, Vector3.one, false, null, typeof(Renderer), typeof(MagnetCube));
BoxCollider zone = magnet.AddComponent<BoxCollider>();
zone.size = new Vector3(4, 2, 4);
zone.center = new Vector3(0, 0, -1.5f);
zone.isTrigger = true;
MagnetCube mc = magnet.GetComponent<MagnetCube>();
mc.strength = -10;
mc.tags = new[] { "Player" };
mc.magnet_on = on;
mc.magnet_off = off;
// Make added only Renderer and MagnetCube, so this component is present only if AddComponent put
// it on through a [RequireComponent].
AttractRepelObject attractor = magnet.GetComponent<AttractRepelObject>();
attractor.tags = new[] { "CubeCircuit" };
attractor.strength = 0;
TriggerCircuit slot = Make("Slot", 9, 0.5f, 2.5f, Vector3.one, true, null, typeof(TriggerCircuit)).GetComponent<TriggerCircuit>();
slot.circuit = circuit;
slot.missingCircuitCube = CircuitBody("KeyCube", 11.5f, 2.5f, null);

TransportObject padA = Pad("PadA", 13, 1), padB = Pad("PadB", 19.5f, 0);
padA.outPoint = padB.transform;
padB.outPoint = padA.transform;

// The trigger spans y -2 to -1 in the gap, above the kill plane; the bridge starts at z -5, off
// the path, and BridgeEnd lies in line with the floors at z 0.
TriggerPlatform platform = Make("PlatformTrigger", 16, -1.5f, 0, new Vector3(4, 1, 2), true, null, typeof(TriggerPlatform)).GetComponent<TriggerPlatform>();
platform.platform = Make("Bridge", 16, -0.5f, -5, new Vector3(4, 1, 2), false, null);
platform.platform.layer = 8;
platform.missingCircuitCube = CircuitBody("PlatformCube", 19, 0, null);
platform.missingCircuitCube.AddComponent<MoveObject>();
platform.startMarker = Make("BridgeStart", 16, -0.5f, -5, null, false, null).transform;
platform.endMarker = Make("BridgeEnd", 16, -0.5f, 0, null, false, null).transform;

winfx win = Make("WinZone", 24.5f, 1, 0, new Vector3(2, 2, 4), true, null, typeof(winfx)).GetComponent<winfx>();
win.level = "Level2";
win.timeNext = 1;

var keys = new Dictionary<string, (float h, float v)> { ["right"] = (1, 0), ["left"] = (-1, 0), ["up"] = (0, 1), ["down"] = (0, -1), ["jump"] = (0, 0), ["wait"] = (0, 0) };
// Gathered once, after the level is built, so each command can report the cube states it changed.
CircuitCube[] cubes = objects.Select(o => o.GetComponent<CircuitCube>()).Where(c => c != null).ToArray();
string line;
while (SceneManager.loaded.Count == 0 && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    if (!keys.TryGetValue(words[0], out var key))
    {
        Console.WriteLine("unknown key: " + words[0]);
        continue;
    }
    string[] positions = objects.Select(o => o.transform.position.ToString()).ToArray();
    int[] states = cubes.Select(c => c.state).ToArray();
    int heard = AkSoundEngine.posted.Count;
    // Axes keep these values through later commands' steps too; Jump is down in the first step
    // only, since Engine.Step clears Input.pressed as it ends.
    Input.axes["Horizontal"] = key.h;
    Input.axes["Vertical"] = key.v;
    if (words[0] == "jump") Input.pressed.Add("Jump");
    // "right 50" runs 50 steps of 0.02 s, one second in all; a missing or non-number count runs
    // one step.
    for (int i = words.Length > 1 && int.TryParse(words[1], out int n) ? n : 1; i > 0; i--) Engine.Step();

    Console.WriteLine($"t = {Time.time:F2} s");
    for (int i = 0; i < objects.Count; i++)
    {
        // Compared as two-decimal strings, so a move under about 0.005 on every axis goes
        // unprinted.
        if (positions[i] != objects[i].transform.position.ToString()) Console.WriteLine($"  {objects[i].name} at {objects[i].transform.position}");
    }
    for (int i = 0; i < cubes.Length; i++)
    {
        if (states[i] != cubes[i].state) Console.WriteLine($"  {cubes[i].gameObject.name} state {states[i]} -> {cubes[i].state}");
    }
    // Groups the new records by the text before '=' plus whether there is one, so "rpm=1" then
    // "rpm=2" print once as "sound rpm=2 x2", apart from an event named rpm.
    foreach (var sound in AkSoundEngine.posted.Skip(heard).GroupBy(s => s.Split('=')[0] + s.Contains('=')))
    {
        Console.WriteLine($"  sound {sound.Last()} x{sound.Count()}");
    }
}
if (SceneManager.loaded.Count > 0) Console.WriteLine("scene load asked for: " + SceneManager.loaded[0] + "; the end");

// An object with a box of the size, if given, and the components in order.
GameObject Make(string name, float x, float y, float z, Vector3? box, bool trigger, GameObject parent, params Type[] components)
{
    GameObject go = new GameObject(name);
    objects.Add(go);
    go.transform.position = new Vector3(x, y, z);
    go.transform.parent = parent?.transform;
    if (box != null)
    {
        BoxCollider c = go.AddComponent<BoxCollider>();
        c.size = box.Value;
        c.isTrigger = trigger;
    }
    foreach (Type t in components) go.AddComponent(t);
    return go;
}

GameObject Circuit(GameObject go, GameObject light)
{
    CircuitCube c = go.AddComponent<CircuitCube>();
    c.cube = light;
    c.onMaterial = on;
    c.offMaterial = off;
    return go;
}

GameObject CircuitBody(string name, float x, float z, GameObject parent)
{
    // A solid unit box at y 0.5 sits on a floor top at y 0; CubeCircuit is the tag the magnet's
    // attractor lists, and the object is passed as its own cube.
    GameObject go = Make(name, x, 0.5f, z, Vector3.one, false, parent, typeof(Renderer), typeof(Rigidbody));
    go.tag = "CubeCircuit";
    return Circuit(go, go);
}

TransportObject Pad(string name, float x, int state)
{
    GameObject pad = Make(name, x, 0, 2.5f, null, false, null, typeof(Renderer));
    Make(name + "Tube", x, 0.5f, 2.5f, null, false, pad).SetActive(false);
    TransportObject t = Make(name + "Trigger", x, 0.5f, 2.5f, Vector3.one, true, pad, typeof(TransportObject)).GetComponent<TransportObject>();
    t.tags = new[] { "Player" };
    t.state = state;
    t.onMaterial = on;
    t.offMaterial = off;
    return t;
}
