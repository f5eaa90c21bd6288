/*
 * Contract for a script host that evaluates expressions, invokes script functions, reads and
 * writes script variables, runs script files and imports documents, each reporting its outcome
 * through IResult. The host also keeps include and assembly load paths, registers .NET types,
 * holds a continuation callback and raises MessageLogged. Generic overloads carry the value typed
 * as TResult; the others carry it as object.
 */
using System;
using System.Collections.Generic;

namespace Garrolor.Automation.Scripting.Interfaces
{
    public interface IScriptingHostManaged
    {
        IResult<TResult> Evaluate<TResult>(string expression);
        IResult Evaluate(string expression);
        IResult<TResult> Evaluate<TResult>(string expression, ModuleEvaluationSettings moduleEvaluationSettings);
        IResult Evaluate(string expression, ModuleEvaluationSettings moduleEvaluationSettings);
        IResult<TResult> Invoke<TResult>(string functionName, params object[] args);
        IResult Invoke(string functionName, params object[] args);
        /// <summary>
        /// Unlike Invoke, this takes its arguments as a single object rather than a params array.
        /// </summary>
        IResult InvokeInternal(string functionName, object args);
        IResult SetVariable(string name, object value);
        IResult GetVariable(string name);
        IResult<TResult> GetVariable<TResult>(string name);
        IResult<bool?> IsVariableSet(string name);
        IResult RemoveVariable(string name);
        /// <summary>
        /// Formatted objects pass in and out as strings stored under a name.
        /// </summary>
        IResult SetFormattedObject(string name, string formattedObject);
        IResult<string> GetFormattedObject(string name);
        IEnumerable<string> IncludePaths { get; }
        IEnumerable<string> AssemblyLoadPaths { get; }
        void AddIncludePath(string path);
        IResult ExecuteScript(string scriptPath, ModuleEvaluationSettings moduleEvaluationSettings);
        IResult ExecuteScript(string scriptPath);
        IResult ImportSystemDocument(string identifier, string documentPath, ModuleEvaluationSettings moduleEvaluationSettings);
        void DiscardCachedDocuments();
        IResult AddType(Type type);
        ContinuationCallback ContinuationCallback { get; set; }
        void LogMessage(MessageType messageType, string messageText);
        void AddAssemblyLoadPath(string path);
        event EventHandler<MessageLoggedEventArgs> MessageLogged;
    }
}
