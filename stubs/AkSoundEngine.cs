// Stand-in for the Wwise sound engine's AkSoundEngine: nothing is played; what the scripts post is
// recorded in order for a host to print and a test to read.
using System.Collections.Generic;
using UnityEngine;

public static class AkSoundEngine
{
    /// <summary>Event names as posted, and RTPC values as "name=value".</summary>
    public static readonly List<string> posted = new();

    public static void PostEvent(string eventName, GameObject gameObject) => posted.Add(eventName);

    public static void SetRTPCValue(string name, float value) => posted.Add(name + "=" + value);
}
