/*
 * Records the names of script variables set through it and removes them all from the host on
 * disposal, so a using block limits their lifetime. SetVariable checks the name, records it and
 * passes the call on to the host.
 */
using Garrolor.Automation.Scripting.Interfaces;
using System;
using System.Collections.Generic;

namespace Garrolor.Automation.Scripting
{
    public class VariableTrackingScopeManaged : IVariableTrackingScopeManaged
    {
        private readonly IScriptingHostManaged _scriptingHost;
        private readonly List<string> _variableNames = new List<string>();
        private bool _disposed;

        public VariableTrackingScopeManaged(IScriptingHostManaged scriptingHost)
        {
            _scriptingHost = scriptingHost ?? throw new ArgumentNullException(nameof(scriptingHost));
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose, or a call with disposing false, does nothing.
            if (_disposed || !disposing)
            {
                return;
            }

            foreach (string variableName in _variableNames)
            {
                // Results are ignored, and a name that was set twice is removed twice.
                _scriptingHost.RemoveVariable(variableName);
            }

            _disposed = true;
        }


        public IResult SetVariable(string name, object value)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            // Null is checked first so that it gets ArgumentNullException, while "" or "  " gets
            // ArgumentException.
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException($"Argument {nameof(name)} must be a valid variable name", nameof(name));
            }

            // The name is recorded before the host call, so it is removed even if setting fails.
            _variableNames.Add(name);

            return _scriptingHost.SetVariable(name, value);
        }
    }
}
