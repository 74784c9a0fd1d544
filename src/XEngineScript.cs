/*
 * Listens on a fixed chat channel and, when a message comes from the owner or something the owner
 * owns, applies the message text as the texture of one face of this prim.
 */
using System.Threading;
using OpenSim.Region.ScriptEngine.XEngine.ScriptBase;
using OpenSim.Region.ScriptEngine.Shared;
using OpenSim.Region.ScriptEngine.Shared.LSL_Types;
using OpenSim.Region.ScriptEngine.Shared.Api.Runtime;

namespace SecondLife
{
    public partial class XEngineScript : XEngineScriptBase
    {
        LSLInteger ch;
        LSLInteger side;

        public XEngineScript(WaitHandle coopSleepHandle) : base(coopSleepHandle)
        {
            this.ch = new LSLInteger(300307);
            this.side = new LSLInteger(7);
        }

        public void default_event_state_entry()
        {
            this.opensim_reserved_CheckForCoopTermination();
            this.llListen(this.ch, "", "00000000-0000-0000-0000-000000000000", "");
        }

        public void default_event_listen(LSLInteger ch, LSLString name, LSLString id, LSLString msg)
        {
            this.opensim_reserved_CheckForCoopTermination();
            // llGetOwnerKey maps an object to its owner and an avatar to itself, so both cases
            // pass.
            if (this.llGetOwner() == this.llGetOwnerKey(id))
            {
                // The 0 to -1 range takes the whole message unchanged.
                this.llSetTexture(this.llGetSubString(msg, 0, -1), this.side);
            }
        }
    }
}
