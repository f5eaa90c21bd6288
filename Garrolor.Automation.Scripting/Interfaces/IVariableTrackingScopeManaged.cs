/*
 * Disposable scope through which script variables are set.
 */
using System;

namespace Garrolor.Automation.Scripting.Interfaces
{
    public interface IVariableTrackingScopeManaged : IDisposable
    {
        IResult SetVariable(string name, object value);
    }
}
