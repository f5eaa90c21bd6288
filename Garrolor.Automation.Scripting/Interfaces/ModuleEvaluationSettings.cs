/*
 * Bit flags for module evaluation; None leaves every flag clear.
 */
using System;

namespace Garrolor.Automation.Scripting.Interfaces
{
    [Flags]
    public enum ModuleEvaluationSettings
    {
        None = 0,
        EvaluateAsStandardModule = 1 << 0
    }
}
