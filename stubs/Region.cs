// Stand-in for the region server: creates the script, raises its events, carries out its LSL calls.
using System;
using System.Collections.Generic;
using System.Threading;
using OpenSim.Region.ScriptEngine.Shared.LSL_Types;

// Starts the script for the owner in the first argument, then raises listen for each stdin line
// (channel, speaker, owner, message) on the listened channel.
var script = new SecondLife.XEngineScript(new ManualResetEvent(false));
script.Owner = args[0];
script.default_event_state_entry();
for (string line; (line = Console.ReadLine()) != null;)
{
    var chat = line.Split(' ', 4);
    int channel = int.Parse(chat[0]);
    script.Owners[chat[1]] = chat[2];
    if (channel == script.Listening)
    {
        script.default_event_listen(new LSLInteger(channel), new LSLString(""), new LSLString(chat[1]), new LSLString(chat[3]));
    }
}

namespace OpenSim.Region.ScriptEngine.Shared.LSL_Types
{
    public record struct LSLInteger(int Value)
    {
        public static implicit operator int(LSLInteger i) => i.Value;
    }

    public record struct LSLString(string Value)
    {
        public static implicit operator string(LSLString s) => s.Value;
    }
}

namespace OpenSim.Region.ScriptEngine.Shared.Api.Runtime
{
    public class LSLApi
    {
        public string Owner;
        public int? Listening;
        public Dictionary<string, string> Owners = new();

        public void llListen(int channel, string name, string key, string msg) => Listening = channel;

        public string llGetOwner() => Owner;

        public string llGetOwnerKey(string id) => Owners[id];

        /// <summary>
        /// A start after end throws here, whereas LSL returns the string with that span removed.
        /// </summary>
        public string llGetSubString(string src, int start, int end)
        {
            int At(int i) => i < 0 ? src.Length + i : i;
            return src[At(start)..(At(end) + 1)];
        }

        public void llSetTexture(string texture, int face) => Console.WriteLine($"face {face}: {texture}");
    }
}

namespace OpenSim.Region.ScriptEngine.XEngine.ScriptBase
{
    public class XEngineScriptBase(WaitHandle coopSleepHandle) : Shared.Api.Runtime.LSLApi
    {
        public void opensim_reserved_CheckForCoopTermination()
        {
            if (coopSleepHandle.WaitOne(0))
            {
                throw new OperationCanceledException();
            }
        }
    }
}
