// Stand-in for the Wwise sound engine (AkSoundEngine): nothing plays; the banks it is handed and
// each event posted are kept where the host can read them.
using System.Collections.Generic;
using UnityEngine;

public static class AkSoundEngine
{
    public static readonly List<byte[]> banks = new List<byte[]>();
    public static readonly List<(uint eventId, GameObject gameObject)> postedEvents = new List<(uint, GameObject)>();

    public static uint PostEvent(uint in_eventID, GameObject in_gameObjectID)
    {
        postedEvents.Add((in_eventID, in_gameObjectID));
        return (uint)postedEvents.Count;
    }
}
