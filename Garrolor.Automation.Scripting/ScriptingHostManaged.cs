using Garrolor.Automation.Scripting.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

using Microsoft.ClearScript;
using Microsoft.ClearScript.JavaScript;
using Microsoft.ClearScript.V8;

namespace Garrolor.Automation.Scripting
{
    /// <summary>
    /// .NET wrapper around a V8 <see cref="ScriptEngine"/>
    /// </summary>
    public class ScriptingHostManaged : IScriptingHostManaged
    {
        private bool _disposed;

        private readonly IScriptPathResolver _scriptPathResolver;
        private readonly IPathResolver _assemblyPathResolver;

        private ContinuationCallback _continuationCallback;

        /// <summary>
        /// An event that is fired when a message is logged by the script engine
        /// </summary>
        public event EventHandler<MessageLoggedEventArgs> MessageLogged;

        private V8ScriptEngine ScriptEngine
        {
            get;
        }

        /// <summary>
        /// Creates an instance of the ScriptingHostManaged class
        /// </summary>
        public ScriptingHostManaged()
            : this(ScriptingHostSettings.None, 0)
        {
        }

        /// <summary>
        /// Creates an instance of the ScriptingHostManaged class
        /// </summary>
        /// <param name="hostSettings">A bit flag combination of <see cref="ScriptingHostSettings"/>, like <see cref="ScriptingHostSettings.WaitForDebugger"/> | <see cref="ScriptingHostSettings.EnableDebugging"/></param>
        /// <param name="debugPort">The port number the debugger listens to -or- 0 if an available port is to be used.</param>
        /// <param name="scriptLoadPaths">The optional JavaScript load path</param>
        /// <param name="assemblyLoadPaths">The optional assembly load path</param>
        public ScriptingHostManaged(ScriptingHostSettings hostSettings, int debugPort, IEnumerable<string> scriptLoadPaths, IEnumerable<string> assemblyLoadPaths)
        {
            var flags = V8ScriptEngineFlags.None;

            // Each host setting maps to one V8 engine flag. Settings that are not set leave the
            // engine flags at None.
            if (hostSettings.HasFlag(ScriptingHostSettings.WaitForDebugger))
            {
                flags |= V8ScriptEngineFlags.AwaitDebuggerAndPauseOnStart;
            }

            if (hostSettings.HasFlag(ScriptingHostSettings.EnableDebugging))
            {
                flags |= V8ScriptEngineFlags.EnableDebugging;
            }

            if (hostSettings.HasFlag(ScriptingHostSettings.EnableModules))
            {
                flags |= V8ScriptEngineFlags.EnableDynamicModuleImports;
            }

            _scriptPathResolver = new ScriptPathResolver(scriptLoadPaths);
            _assemblyPathResolver = new AssemblyPathResolver(assemblyLoadPaths);

            if (hostSettings.HasFlag(ScriptingHostSettings.EnableAssemblyResolver))
            {
                // The handler is attached to the process-wide AppDomain, so it takes part in every
                // failed assembly load in the domain, not only loads made by scripts.
                AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            }

            // A debugPort of 0 lets the engine pick an available port. The flags only take effect
            // here at construction and cannot be changed afterwards.
            ScriptEngine = new V8ScriptEngine(flags, debugPort);
            // The custom loader is installed right after the engine exists, so every later module
            // import and document load goes through the script path resolver.
            ScriptEngine.DocumentSettings.Loader = new ScriptDocumentLoader(ScriptEngine, _scriptPathResolver);

            // File loading is enabled only together with module support. Without EnableModules,
            // imports from disk are not allowed by the engine.
            if (hostSettings.HasFlag(ScriptingHostSettings.EnableModules))
            {
                ScriptEngine.DocumentSettings.AccessFlags |= DocumentAccessFlags.EnableFileLoading;
            }

            // logMessage is registered before the bootstrap scripts run. This lets script code
            // route messages into the MessageLogged event through this host.
            ScriptEngine.Script["logMessage"] = new Action<MessageType, string>((messageType, messageText) =>
            {
                this.LogMessage(messageType, messageText);
            });

            ScriptEngine.AddHostType(typeof(ResultMessage));
            ScriptEngine.AddHostType(typeof(MessageType));

            // JsonConvert is exposed as a host type so scripts can serialize and deserialize .NET
            // objects themselves.
            ScriptEngine.AddHostType(typeof(Newtonsoft.Json.JsonConvert));
            ScriptEngine.AddHostObject("ExtendedHostFunctions", new ExtendedHostFunctions());
            ScriptEngine.AddHostObject("ExtendedHostTypes", new HostTypeCollection());

            // hostArr copies a JavaScript array element by element into a new .NET array of the
            // given element type. For example hostArr(type, [1,2,3]) yields a length-3 host array.
            // It depends on ExtendedHostFunctions being registered above.
            ScriptEngine.Evaluate(
              @"
                function hostArr(type, srcArr)
                {
                    let newArr = ExtendedHostFunctions.newArr(type, srcArr.length);
		            for (var i = 0; i < srcArr.length; i++) {
			            newArr[i] = srcArr[i];
		            }

		            return newArr;
                }
");

            // Overrides JSON.stringify() so host objects are serialized correctly
            ScriptEngine.Evaluate(
              @"
                (function () {
                    let js = JSON.stringify;
                    let isClr = v => v != null && typeof v.ToString === 'function';
                    JSON.stringify = (v, r, s ) => isClr(v) ? ExtendedHostFunctions.dotnetJsonStringify(v) : js(v, r, s);
                })()
");
        }

        /// <summary>
        /// Creates an instance of the ScriptingHostManaged class
        /// </summary>
        /// <param name="hostSettings">A bit flag combination of <see cref="ScriptingHostSettings"/>, like <see cref="ScriptingHostSettings.WaitForDebugger"/> | <see cref="ScriptingHostSettings.EnableDebugging"/></param>
        /// <param name="debugPort">The port number the debugger listens to -or- 0 if an available port is to be used.</param>
        public ScriptingHostManaged(ScriptingHostSettings hostSettings, int debugPort)
            : this(hostSettings, debugPort, Array.Empty<string>(), Array.Empty<string>())
        {
        }

        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            try
            {
                // The requested assembly name is mapped to a file through the assembly load paths.
                // Any failure returns null, which tells the runtime this handler could not resolve
                // it so other handlers or the normal load failure can follow.
                return Assembly.LoadFrom(_assemblyPathResolver.ResolvePath(args.Name));
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Logs a message by firing the <see cref="MessageLogged"/> event.
        /// </summary>
        /// <param name="messageType"></param>
        /// <param name="messageText"></param>
        public void LogMessage(MessageType messageType, string messageText)
        {
            // Nothing is raised when no handler is attached.
            MessageLogged?.Invoke(this, new MessageLoggedEventArgs(messageType, messageText));
        }

        #region IScriptingHost
        /// <summary>
        /// Gets a clone of all the paths used for script loading
        /// </summary>
        public IEnumerable<string> IncludePaths
        {
            get { return _scriptPathResolver.Paths; }
        }

        /// <summary>
        /// Gets a clone of all the paths used for assembly loading.
        /// </summary>
        public IEnumerable<string> AssemblyLoadPaths
        {
            get { return _assemblyPathResolver.Paths; }
        }

        /// <summary>
        /// Disposes the contained V8ScriptEngine. It should not be used after this method
        /// is called.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the contained V8ScriptEngine. It should not be used after this method
        /// is called.
        /// </summary>
        /// <param name="disposing">Determines if the call is from <see cref="Dispose()"/></param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls are ignored, so disposing twice does not dispose the engine twice.
            if (_disposed)
            {
                return;
            }

            // The engine and the assembly resolve handler are released only on the explicit Dispose
            // path. A false disposing argument just marks the object as disposed.
            if (disposing)
            {
                AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
                ScriptEngine.Dispose();
            }

            _disposed = true;
        }

        /// <summary>
        /// Evaluates an expression using the <paramref name="moduleEvaluationSettings"/>
        /// </summary>
        /// <typeparam name="TResult">The type the result should be converted to</typeparam>
        /// <param name="expression">The expression that should be evaluated</param>
        /// <param name="moduleEvaluationSettings">The settings used when evaluating the expression</param>
        /// <returns></returns>
        public IResult<TResult> Evaluate<TResult>(string expression, ModuleEvaluationSettings moduleEvaluationSettings)
        {
            // Null and whitespace-only input are rejected before any script runs, so an empty
            // expression never reaches the engine.
            if (expression == null)
            {
                throw new ArgumentNullException(nameof(expression));
            }

            else if (string.IsNullOrWhiteSpace(expression))
            {
                throw new ArgumentException("Argument expression must be a valid JavaScript expression", nameof(expression));
            }

            try
            {
                // With EvaluateAsStandardModule the text is compiled as an ES module. Otherwise it
                // runs as a plain global script.
                var result = moduleEvaluationSettings.HasFlag(ModuleEvaluationSettings.EvaluateAsStandardModule) ?
                    ScriptEngine.Evaluate(new DocumentInfo() { Category = ModuleCategory.Standard }, expression):
                    ScriptEngine.Evaluate(expression);

                // Numbers and dates come back from V8 as IFormattable values, so when the caller
                // asks for a string they are formatted with the invariant culture. A double 1.5
                // gives "1.5" on every machine, never "1,5". The check is on typeof(TResult)
                // accepting a string, so it also fires for TResult of object.
                if (result is IFormattable r && typeof(TResult).IsAssignableFrom(typeof(string)))
                {
                    var res = r.ToString(null, CultureInfo.InvariantCulture);
                    // The compiler cannot relate Result<string> to IResult<TResult>, so the value
                    // is boxed to object first. The cast is only attempted after the type check
                    // above.
                    return (IResult<TResult>)(object)new Result<string>(true, string.Empty, res);
                }

                return new Result<TResult>(true, string.Empty, (TResult)result);
            }
            catch (ScriptEngineException sEx)
            {
                // Script errors do not propagate. They are logged and returned as a failed result
                // carrying the error details, with a default value.
                this.LogMessage(MessageType.Error, sEx.ErrorDetails);
                return new Result<TResult>(false, sEx.ErrorDetails, default);
            }
        }

        /// <summary>
        /// Evaluates an expression
        /// </summary>
        /// <typeparam name="TResult">The type the result should be converted to</typeparam>
        /// <param name="expression">The expression that should be evaluated</param>
        /// <returns></returns>
        public IResult<TResult> Evaluate<TResult>(string expression)
        {
            return Evaluate<TResult>(expression, ModuleEvaluationSettings.None);
        }

        /// <summary>
        /// Evaluates an expression using the <paramref name="moduleEvaluationSettings"/>
        /// </summary>
        /// <param name="expression">The expression that should be evaluated</param>
        /// <param name="moduleEvaluationSettings">The settings used when evaluating the expression</param>
        /// <returns></returns>
        public IResult Evaluate(string expression, ModuleEvaluationSettings moduleEvaluationSettings)
        {
            if (expression == null)
            {
                throw new ArgumentNullException(nameof(expression));
            }

            else if (string.IsNullOrWhiteSpace(expression))
            {
                throw new ArgumentException("Argument expression must be a valid JavaScript expression", nameof(expression));
            }

            try
            {
                var result = moduleEvaluationSettings.HasFlag(ModuleEvaluationSettings.EvaluateAsStandardModule) ?
                    ScriptEngine.Evaluate(new DocumentInfo() { Category = ModuleCategory.Standard }, expression):
                    ScriptEngine.Evaluate(expression);

                // The non-generic overload always turns IFormattable results into
                // invariant-culture strings. Callers therefore get "3" for a script number 3, not
                // a boxed numeric.
                if (result is IFormattable r)
                {
                    var res = r.ToString(null, CultureInfo.InvariantCulture);
                    return new Result(true, string.Empty, res);
                }

                return new Result(true, string.Empty, result);
            }
            catch (ScriptEngineException sEx)
            {
                this.LogMessage(MessageType.Error, sEx.ErrorDetails);
                return new Result(false, sEx.ErrorDetails, null);
            }
        }

        /// <summary>
        /// Evaluates an expression
        /// </summary>
        /// <param name="expression">The expression that should be evaluated</param>
        /// <returns></returns>
        public IResult Evaluate(string expression)
        {
            return Evaluate(expression, ModuleEvaluationSettings.None);
        }

        // The path is called from script, so a dotted path such as 'a.b.c' calls c as a method of a.b.
        private object InvokePath(string functionName, params object[] args)
        {
            return ((ScriptObject)ScriptEngine.Evaluate($"(...args) => {functionName}(...args)")).Invoke(false, args);
        }

        /// <summary>
        /// Invoke a JavaScript function by its javascript variable path with provided parameters.
        /// </summary>
        /// <typeparam name="TResult">The type the result should be converted to</typeparam>
        /// <param name="functionName">A JavaScript variable path. In a documentless host this is
        /// like: 'myapp.configurations.addConfiguration'</param>
        /// <param name="args">The arguments that should be passed to the function</param>
        /// <returns></returns>
        public IResult<TResult> Invoke<TResult>(string functionName, params object[] args)
        {
            if (functionName == null)
            {
                throw new ArgumentNullException(nameof(functionName));
            }

            else if (string.IsNullOrWhiteSpace(functionName))
            {
                throw new ArgumentException("Argument functionName must be a valid JavaScript function name", nameof(functionName));
            }

            try
            {
                // A missing function surfaces as a ScriptEngineException, which ends up in the
                // failed result.
                var result = InvokePath(functionName, args);
                if (result is IFormattable r && typeof(TResult).IsAssignableFrom(typeof(string)))
                {
                    var res = r.ToString(null, CultureInfo.InvariantCulture);
                    return (IResult<TResult>)(object)new Result<string>(true, string.Empty, res);
                }

                return new Result<TResult>(true, string.Empty, (TResult)result);

            }
            catch (ScriptEngineException sEx)
            {
                this.LogMessage(MessageType.Error, sEx.ErrorDetails);
                return new Result<TResult>(false, sEx.ErrorDetails, default);
            }
        }

        /// <summary>
        /// Invoke a JavaScript function by its javascript variable path with provided parameters.
        /// </summary>
        /// <param name="functionName">A JavaScript variable path. In a documentless host this is
        /// like: 'myapp.configurations.addConfiguration'</param>
        /// <param name="args">The arguments that should be passed to the function</param>
        /// <returns></returns>
        public IResult Invoke(string functionName, params object[] args)
        {
            if (functionName == null)
            {
                throw new ArgumentNullException(nameof(functionName));
            }

            else if (string.IsNullOrWhiteSpace(functionName))
            {
                throw new ArgumentException("Argument functionName must be a valid JavaScript function name", nameof(functionName));
            }

            try
            {
                var result = InvokePath(functionName, args);

                return new Result(true, string.Empty, result);
            }
            catch (ScriptEngineException sEx)
            {
                this.LogMessage(MessageType.Error, sEx.ErrorDetails);
                return new Result(false, sEx.ErrorDetails, null);
            }
        }

        /// <summary>
        /// Invoke a function defined in the script
        /// </summary>
        /// <param name="functionName"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public IResult InvokeInternal(string functionName, object args)
        {         
            if (functionName == null)
            {
                throw new ArgumentNullException(nameof(functionName));
            }

            else if (string.IsNullOrWhiteSpace(functionName))
            {
                throw new ArgumentException("Argument functionName must be a valid JavaScript function name", nameof(functionName));
            }

            try
            {
                // Only sequences of reference types match IEnumerable<object>; those are spread
                // into separate script arguments. A string is IEnumerable<char> and an int[] is
                // not covariant, so both fall to the else branch. There they are passed through as
                // one argument.
                if (args is IEnumerable<object> argsEnumerable)
                {
                    var result = InvokePath(functionName, argsEnumerable.ToArray());
                    return new Result(true, string.Empty, result);
                }
                else 
                {
                    // Any other value, including null, is handed to Invoke as the params array
                    // argument.
                    var result = InvokePath(functionName, args);
                    return new Result(true, string.Empty, result);
                }
            }
            catch (ScriptEngineException sEx)
            {
                this.LogMessage(MessageType.Error, sEx.ErrorDetails);
                return new Result(false, sEx.ErrorDetails, null);
            }
        }

        /// <summary>
        /// Executes a JavaScript file using the <paramref name="moduleEvaluationSettings"/>
        /// </summary>
        /// <param name="scriptPath">The script file to be executed</param>
        /// <param name="moduleEvaluationSettings">The settings used when executing the JavaScript file</param>
        /// <returns></returns>
        public IResult ExecuteScript(string scriptPath, ModuleEvaluationSettings moduleEvaluationSettings)
        {
            if (scriptPath == null)
            {
                throw new ArgumentNullException(nameof(scriptPath));
            }

            else if (string.IsNullOrWhiteSpace(scriptPath))
            {
                throw new ArgumentException("Argument scriptPath must be a valid path", nameof(scriptPath));
            }

            try
            {
                var resolvedPath = Path.GetFullPath(_scriptPathResolver.ResolvePath(scriptPath));
                // The resolved location is exposed to the running script as the global "script"
                // variable. It is cleared after Execute returns, so it only describes the file
                // that is currently running.
                SetVariable("script", new JSLocation(resolvedPath));

                var script = File.ReadAllText(resolvedPath);

                // The document URI is built from the resolved path, so relative imports and
                // debugger source names resolve against the file's real location.
                var documentInfo = new DocumentInfo(new Uri(resolvedPath));
                if (moduleEvaluationSettings.HasFlag(ModuleEvaluationSettings.EvaluateAsStandardModule))
                {
                    documentInfo.Category = ModuleCategory.Standard;
                }

                ScriptEngine.Execute(documentInfo, script);

                // This is reached only when execution succeeded. The exception paths below return
                // without resetting "script".
                SetVariable("script", null);

                return new Result(true, string.Empty, null);
            }
            catch (FileNotFoundException fEx)
            {
                // A missing file is reported only through the result. Unlike script errors
                // elsewhere, it is not passed to LogMessage.
                return new Result(false, fEx.Message, null);
            }
            catch (ScriptEngineException sEx)
            {
                // Script errors raised while executing a file are returned in the result without
                // firing MessageLogged.
                return new Result(false, sEx.ErrorDetails, null);
            }
        }

        /// <summary>
        /// Executes a JavaScript file
        /// </summary>
        /// <param name="scriptPath">The script file to be executed</param>
        /// <returns></returns>
        public IResult ExecuteScript(string scriptPath)
        {
            return ExecuteScript(scriptPath, ModuleEvaluationSettings.None);
        }

        /// <summary>
        /// Imports a script as a system document. This function is only usefull if no SearchPath is
        /// loaded
        /// </summary>
        /// <param name="identifier">The identifier the script should be imported with</param>
        /// <param name="documentPath">The path to the script file</param>
        /// <param name="moduleEvaluationSettings">The settings used when compiling the script</param>
        /// <returns></returns>
        public IResult ImportSystemDocument(string identifier, string documentPath, ModuleEvaluationSettings moduleEvaluationSettings = ModuleEvaluationSettings.None)
        {
            if (documentPath == null)
            {
                throw new ArgumentNullException(nameof(documentPath));
            }

            else if (string.IsNullOrWhiteSpace(documentPath))
            {
                throw new ArgumentException("Argument documentPath must be a valid document path", nameof(documentPath));
            }

            try
            {
                // The document is read from disk once, here. After registration the engine serves
                // it from memory under the given identifier.
                var path = Path.GetFullPath(_scriptPathResolver.ResolvePath(documentPath));
                var script = File.ReadAllText(path);

                var documentInfo = new DocumentInfo(new Uri(path));
                if (moduleEvaluationSettings.HasFlag(ModuleEvaluationSettings.EvaluateAsStandardModule))
                {
                    documentInfo.Category = ModuleCategory.Standard;
                }

                var documentModule = new StringDocument(documentInfo, script);

                // The identifier is passed to the engine unchecked. A null or empty identifier is
                // not rejected here.
                ScriptEngine.DocumentSettings.AddSystemDocument(identifier, documentModule);

                return new Result(true, string.Empty, null);

            }
            catch (FileNotFoundException fEx)
            {
                return new Result(false, fEx.Message, null);
            }
            catch (ScriptEngineException sEx)
            {
                this.LogMessage(MessageType.Error, sEx.ErrorDetails);
                return new Result(false, sEx.ErrorDetails, null);
            }
        }

        /// <summary>
        /// Discards all cached documents
        /// </summary>
        public void DiscardCachedDocuments()
        {
            // Both the engine's own loader and the process-wide default loader are flushed, so
            // scripts changed on disk are read again on the next import.
            ScriptEngine.DocumentSettings.Loader?.DiscardCachedDocuments();
            DocumentLoader.Default?.DiscardCachedDocuments();
        }

        /// <summary>
        /// Assigns a new value to a variable. The variable may or not be existing. 
        /// If the variable does not exist it is created automatically in the global scope
        /// </summary>
        /// <param name="name">The name of the variable to assign</param>
        /// <param name="value">The value that should be assigned</param>
        /// <returns></returns>
        public IResult SetVariable(string name, object value)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            else if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("Argument name must be a valid variable name", nameof(name));
            }

            try
            {
                // Assigning to a name that does not exist creates it on the global object. The
                // stored value is echoed back in the result.
                ScriptEngine.Script[name] = value;
                return new Result(true, string.Empty, value);
            }
            catch (ScriptEngineException sEx)
            {
                this.LogMessage(MessageType.Error, sEx.ErrorDetails);
                return new Result(false, sEx.ErrorDetails, null);
            }
        }

        /// <summary>
        /// Checks if <paramref name="name"/> is set within the document, i.e "var <paramref name="name"/>;"
        /// </summary>
        /// <param name="name">The name of the variable to check</param>
        /// <returns>An <see cref="IResult{bool}"/>, with the <see cref="IResult{T}.Value"/> set to true if <paramref name="name"/> is set, otherwise false</returns>
        public IResult<bool?> IsVariableSet(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            else if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("Argument name must be a valid variable name", nameof(name));
            }

            try
            {
                // Reading an undeclared name returns undefined rather than throwing.
                var value = ScriptEngine.Script[name];
                // Null and undefined both count as "not set". A variable explicitly assigned null
                // therefore reports false.
                if (value == null)
                {
                    return new Result<bool?>(true, "Result is null", false);
                }
                else if (value is Undefined)
                {
                    return new Result<bool?>(true, "Result is undefined", false);
                }
                else
                {
                    return new Result<bool?>(true, String.Empty, true);
                }
            }
            catch (ScriptEngineException sEx)
            {
                this.LogMessage(MessageType.Error, sEx.ErrorDetails);
                return new Result<bool?>(false, sEx.ErrorDetails, default);
            }
        }

        /// <summary>
        /// Gets the value of a variable. Throws a <see cref="ScriptEngineException"/> if the variable is not defined
        /// </summary>
        /// <param name="name">The name of the variable to return</param>
        /// <returns></returns>
        public IResult GetVariable(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            else if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("Argument name must be a valid variable name", nameof(name));
            }

            try
            {
                // The raw script value is returned as-is, with no culture formatting.
                return new Result(true, string.Empty, ScriptEngine.Script[name]);
            }
            catch (ScriptEngineException sEx)
            {
                this.LogMessage(MessageType.Error, sEx.ErrorDetails);
                return new Result(false, sEx.ErrorDetails, null);
            }
        }

        /// <summary>
        /// Gets the value of a variable and converts it to <typeparamref name="TResult"/>.
        /// Throws a <see cref="ScriptEngineException"/> if the variable is not defined.
        /// </summary>
        /// <typeparam name="TResult">The type the result should be converted to</typeparam>
        /// <param name="name">The name of the variable to return</param>
        /// <returns></returns>
        public IResult<TResult> GetVariable<TResult>(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            else if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("Argument name must be a valid variable name", nameof(name));
            }

            try
            {
                // The value is passed to the generic Result without the IFormattable conversion
                // used in Evaluate.
                return new Result<TResult>(true, string.Empty, ScriptEngine.Script[name]);
            }
            catch (ScriptEngineException sEx)
            {
                this.LogMessage(MessageType.Error, sEx.ErrorDetails);
                return new Result<TResult>(false, sEx.ErrorDetails, default);
            }
        }

        /// <summary>
        /// Removes a variable. This operation will succeed even if the variable does not exist
        /// </summary>
        /// <param name="name">The name of the variable that should be removed</param>
        /// <returns></returns>
        public IResult RemoveVariable(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            else if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("Argument name must be a valid variable name", nameof(name));
            }

            try
            {
                // The variable is assigned null rather than deleted, so the name stays on the
                // global object. Afterwards IsVariableSet reports false for it.
                ScriptEngine.Script[name] = null;
                return new Result(true, string.Empty, null);
            }
            catch (ScriptEngineException sEx)
            {
                this.LogMessage(MessageType.Error, sEx.ErrorDetails);
                return new Result(false, sEx.ErrorDetails, null);
            }
        }

        /// <summary>
        /// Sets a variable to a formatted object. Format should be similar to JSON
        /// </summary>
        /// <param name="name">The name of the variable</param>
        /// <param name="formattedObject">The object definition the variable should be set to</param>
        /// <returns></returns>
        public IResult SetFormattedObject(string name, string formattedObject)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            else if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("Argument name must be a valid variable name", nameof(name));
            }

            if (formattedObject == null)
            {
                throw new ArgumentNullException(nameof(formattedObject));
            }

            else if (string.IsNullOrWhiteSpace(formattedObject))
            {
                throw new ArgumentException("Argument formattedObject must be a valid object representation", nameof(formattedObject));
            }

            try
            {
                // Name and object text are joined into one script statement. For example "cfg" and
                // "{a:1}" run as "cfg = {a:1}", and the assigned value is returned.
                return new Result(true, string.Empty, ScriptEngine.Evaluate($"{name} = {formattedObject}"));
            }
            catch (ScriptEngineException sEx)
            {
                this.LogMessage(MessageType.Error, sEx.ErrorDetails);
                return new Result(false, sEx.ErrorDetails, null);
            }
        }

        /// <summary>
        /// Returns a variable as a formatted object. Format is similar to JSON
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public IResult<string> GetFormattedObject(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            else if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("Argument name must be a valid variable name", nameof(name));
            }

            try
            {
                // This goes through the overridden JSON.stringify, so host objects are serialized
                // by the .NET helper. An undefined variable yields undefined, whose ToString is
                // taken here.
                return new Result<string>(true, string.Empty, ScriptEngine.Evaluate($"JSON.stringify({name})").ToString());
            }
            catch (ScriptEngineException sEx)
            {
                this.LogMessage(MessageType.Error, sEx.ErrorDetails);
                return new Result<string>(false, sEx.ErrorDetails, null);
            }
        }

        /// <summary>
        /// Adds a type to the script engine host collection
        /// </summary>
        /// <param name="type">The type that should be added to the collection</param>
        /// <returns></returns>
        public IResult AddType(Type type)
        {
            try
            {
                // A null type throws ArgumentNullException, which is not caught here. The result
                // carries the short type name on success.
                ScriptEngine.AddHostType(type ?? throw new ArgumentNullException(nameof(type)));
                return new Result(true, string.Empty, type.Name);
            }
            catch (ScriptEngineException sEx)
            {
                this.LogMessage(MessageType.Error, sEx.ErrorDetails);
                return new Result(false, sEx.ErrorDetails, null);
            }
        }
        #endregion

        #region IScriptingFileHost
        /// <summary>
        /// Adds a string to the collection of script loading paths used when importing
        /// scripts using the Javascript require directive. The paths are added in the end
        /// slot of the collection
        /// </summary>
        /// <param name="path">The path to add</param>
        public void AddIncludePath(string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException(nameof(path));
            }

            else if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentException("Argument path must be a valid folder path", nameof(path));
            }

            // The resolver and the engine's SearchPath are both extended, so host-side resolution
            // and the engine's own document search see the same folders in the same order.
            _scriptPathResolver.AddPath(path);

            // SearchPath is a semicolon-separated list. The separator is added only when something
            // is already there, so the first path gets no leading ";". Adding "a" then "b" gives
            // "a;b".
            if (!string.IsNullOrWhiteSpace(ScriptEngine.DocumentSettings.SearchPath))
            {
                ScriptEngine.DocumentSettings.SearchPath += ";";
            }
            ScriptEngine.DocumentSettings.SearchPath += path;
        }

        /// <summary>
        /// Adds a string to the collection of assembly loading paths used when importing
        /// assemblies using the Javascript require directive. The paths are added in the end
        /// slot of the collection
        /// </summary>
        /// <param name="path">The path to add</param>
        public void AddAssemblyLoadPath(string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException(nameof(path));
            }

            else if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentException("Argument path must be a valid folder path", nameof(path));
            }

            // Only the resolver is updated. It is consulted only when the assembly resolver was
            // enabled at construction.
            _assemblyPathResolver.AddPath(path);
        }

        /// <summary>
        /// Called when a promise is created and this host is configured to
        /// treat Tasks as promises. The method should block as long as it is not
        /// possible for the application to continue.
        /// </summary>
        public ContinuationCallback ContinuationCallback
        {
            get { return _continuationCallback; }
            set
            {
                // The user delegate is stored so the getter returns exactly what was assigned.
                _continuationCallback = value;

                // Sets the callback that the script engine uses; null clears it
                ScriptEngine.ContinuationCallback = value == null ? null : new Microsoft.ClearScript.ContinuationCallback(() =>
                {
                    return _continuationCallback();
                });
            }
        }       
        #endregion
    }
}
