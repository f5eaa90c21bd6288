/*
 * Bit flags for host features, combined with |, as in EnableModules | EnableDebugging.
 */
using System;

namespace Garrolor.Automation.Scripting.Interfaces
{
    [Flags]
    public enum ScriptingHostSettings
    {
        None = 0,
        EnableDebugging = 1 << 1,
        WaitForDebugger = 1 << 2,
        EnableModules = 1 << 3,
        EnableAssemblyResolver = 1 << 4
    }
}
