/*
 * Tests ScriptingHostManaged, a ClearScript V8 script host, across evaluation, invocation,
 * variables, formatted objects, modules, host types and error reporting. Each test builds its host
 * with NewHost, which skips on machines that are not x64, creates a temporary directory for the
 * test instance and records every logged message text in m_logged. Module and assembly files are
 * written under that directory with WriteFile, so include paths and relative imports resolve
 * against it. Dispose releases the host and deletes the directory.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using Garrolor.Automation.Scripting;
using Garrolor.Automation.Scripting.Interfaces;
using Garrolor.Automation.Scripting.ManagedScripting;
using Microsoft.ClearScript;
using Xunit;

namespace Garrolor.Automation.Scripting.Tests
{
    public class ScriptingHostManagedTests : IDisposable
    {
        /// <summary>
        /// Passed wherever code must be evaluated as a standard ES module rather than a classic
        /// script, for example to use import or import.meta.
        /// </summary>
        private const ModuleEvaluationSettings Module = ModuleEvaluationSettings.EvaluateAsStandardModule;
        private readonly List<string> m_logged = new List<string>();
        /// <summary>
        /// The GUID gives each test instance its own directory, so concurrent or repeated runs
        /// share no files.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "scripting-" + Guid.NewGuid().ToString("N"));
        private ScriptingHostManaged m_host;

        private ScriptingHostManaged NewHost(ScriptingHostSettings settings = ScriptingHostSettings.None)
        {
            // Skip.If throws when the condition holds, so on other architectures neither the
            // directory nor the host is created.
            Skip.If(RuntimeInformation.ProcessArchitecture != Architecture.X64,
                "No linux-arm64 V8 package is served (Microsoft.ClearScript.V8.Native has linux-x64 only); the scripting tests need an x64 machine.");
            Directory.CreateDirectory(m_dir);
            m_host = new ScriptingHostManaged(settings, 0);
            // The handler is attached before any script runs, so m_logged holds every message in
            // the order it was raised.
            m_host.MessageLogged += (sender, e) => m_logged.Add(e.MessageText);
            return m_host;
        }

        private string WriteFile(string name, string text)
        {
            string path = Path.Combine(m_dir, name);
            // Creates intermediate folders such as app/util, so nested names work.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        public void Dispose()
        {
            // m_host is still null when NewHost was never reached, for example in a skipped test.
            m_host?.Dispose();
            if (Directory.Exists(m_dir))
            {
                Directory.Delete(m_dir, true);
            }
        }

        [SkippableFact]
        public void EvaluateGivesInvariantStringsAndRunsModules()
        {
            var host = NewHost();
            var culture = CultureInfo.CurrentCulture;
            // German culture writes a comma as the decimal separator. The expected "2.5" shows
            // that numeric results become strings under the invariant culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("2.5", host.Evaluate("1.5 + 1").ResultValue);
                Assert.Equal("2.5", host.Evaluate<string>("1.5 + 1").ResultValue);
                // The generic overload converts the result to the requested type, here the int 3.
                Assert.Equal(3, host.Evaluate<int>("1 + 2").ResultValue);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            // import.meta exists only inside a module, so typeof gives "object" there. The global
            // assignment makes that result visible to the later classic evaluation.
            Assert.True(host.Evaluate("globalThis.kind = typeof import.meta", Module).Succeeded);
            Assert.Equal("object", host.Evaluate<string>("kind").ResultValue);
        }

        [SkippableFact]
        public void InvokeCallsFunctionsByPath()
        {
            var host = NewHost();
            host.Evaluate("var app = { cfg: { base: 100, add(a, b) { return this.base + a + b; } } }; function mul(a, b) { return a * b; }");
            // The dotted path resolves to a method called with this bound to app.cfg, so 100 + 1 +
            // 2 gives 103.
            Assert.Equal(103, host.Invoke("app.cfg.add", 1, 2).ResultValue);
            // 1.5 * 3 is 4.5, returned as the invariant string "4.5".
            Assert.Equal("4.5", host.Invoke<string>("mul", 1.5, 3).ResultValue);
            Assert.Equal(30, host.InvokeInternal("mul", new object[] { 5, 6 }).ResultValue);
        }

        [SkippableFact]
        public void TrackingScopeRemovesOnlyItsVariables()
        {
            var host = NewHost();
            host.SetVariable("count", 5);
            // Variables set through the scope are expected to be gone once it is disposed. A
            // variable set on the host directly, such as count, stays.
            using (var scope = new VariableTrackingScopeManaged(host))
            {
                scope.SetVariable("temp", "x");
                Assert.Equal("x", host.GetVariable("temp").ResultValue);
            }

            Assert.False(host.IsVariableSet("temp").ResultValue);
            Assert.True(host.IsVariableSet("count").ResultValue);
            Assert.Equal(5, host.GetVariable<int>("count").ResultValue);
        }

        [SkippableFact]
        public void FormattedObjectsRoundTripIncludingHostObjects()
        {
            var host = NewHost();
            host.SetFormattedObject("cfg", "{ a: 1, b: 'x' }");
            // The script object literal comes back as compact JSON with quoted keys.
            Assert.Equal("{\"a\":1,\"b\":\"x\"}", host.GetFormattedObject("cfg").ResultValue);
            host.SetVariable("list", new List<int> { 1, 2 });
            // A host list is expected with carriage-return line breaks and four-space indentation,
            // unlike the compact JSON of script objects.
            Assert.Equal("[\r    1,\r    2\r]", host.GetFormattedObject("list").ResultValue);
            host.RemoveVariable("cfg");
            // A removed variable formats as the string "null" rather than as a failure.
            Assert.Equal("null", host.GetFormattedObject("cfg").ResultValue);
        }

        [SkippableFact]
        public void ExecuteScriptResolvesIncludePathAndRelativeImports()
        {
            var host = NewHost(ScriptingHostSettings.EnableModules);
            WriteFile("lib/twice.js", "export const twice = x => x * 2;");
            WriteFile("app/util/three.js", "export const three = () => 3;");
            // A module of the same name in the working directory must not win over the one beside the script.
            string peer = "peer" + Guid.NewGuid().ToString("N");
            WriteFile("app/" + peer + ".js", "export const where = 'beside';");
            // This copy lies in the working directory. The expected "beside" shows that a relative
            // import resolves against the importing script's folder, not the working directory.
            File.WriteAllText(peer + ".js", "export const where = 'cwd';");
            string main = WriteFile("app/main.js", "import { twice } from 'twice'; import { three } from './util/three'; import { where } from './" + peer + "';\n" +
                "globalThis.answer = twice(three()) + ' ' + where + ' ' + script.pathname;");
            // The bare specifier 'twice' can resolve only through this include path.
            host.AddIncludePath(Path.Combine(m_dir, "lib"));

            // The script is named relative to the working directory, yet script.pathname is
            // expected to equal the full path main. twice(three()) gives 6.
            var result = host.ExecuteScript(Path.GetRelativePath(Directory.GetCurrentDirectory(), main), Module);
            // The working-directory copy is deleted before the asserts, so a failing assert does
            // not leave it behind.
            File.Delete(peer + ".js");

            Assert.True(result.Succeeded, result.StatusText);
            Assert.Equal("6 beside " + main, host.GetVariable("answer").ResultValue);
        }

        [SkippableFact]
        public void SystemDocumentIsImportedByIdentifier()
        {
            var host = NewHost(ScriptingHostSettings.EnableModules);
            string lib = WriteFile("sys.js", "export const name = 'system';");
            // The document is registered under the identifier sysdoc, which later imports use in
            // place of a path.
            Assert.True(host.ImportSystemDocument("sysdoc", lib, Module).Succeeded);
            host.Evaluate("import { name } from 'sysdoc'; globalThis.imported = name;", Module);
            Assert.Equal("system", host.GetVariable("imported").ResultValue);
        }

        [SkippableFact]
        public void HostTypesArraysAndAssemblyResolver()
        {
            var host = NewHost(ScriptingHostSettings.EnableAssemblyResolver);
            Assert.Equal("Int32", host.AddType(typeof(int)).ResultValue);
            // hostArr is expected to turn the script array into an int[] holding 1, 2 and 3.
            Assert.Equal(new[] { 1, 2, 3 }, host.Evaluate("hostArr(Int32, [1, 2, 3])").ResultValue);

            // Builds an on-disk assembly holding one public type, so the type can be found only
            // through the load path added below.
            var builder = new PersistedAssemblyBuilder(new AssemblyName("ScriptProbeLib"), typeof(object).Assembly);
            builder.DefineDynamicModule("ScriptProbeLib").DefineType("ScriptProbeLib.Probe", TypeAttributes.Public).CreateType();
            builder.Save(Path.Combine(m_dir, "ScriptProbeLib.dll"));
            host.AddAssemblyLoadPath(m_dir);
            // The test relies on the resolver enabled in NewHost to find ScriptProbeLib in m_dir.
            // AddType then exposes the type under its short name, Probe.
            Assert.Equal("Probe", host.AddType(Type.GetType("ScriptProbeLib.Probe, ScriptProbeLib")).ResultValue);
            Assert.Equal("object", host.Evaluate("typeof new Probe()").ResultValue);
        }

        [SkippableFact]
        public void LogMessageFromScriptRaisesMessageLogged()
        {
            var host = NewHost();
            MessageType type = MessageType.Information;
            // This handler runs alongside the one from NewHost, so a single message records both
            // its type here and its text in m_logged.
            host.MessageLogged += (sender, e) => type = e.MessageType;
            host.Evaluate("logMessage(MessageType.Warning, 'from script')");
            Assert.Equal(MessageType.Warning, type);
            Assert.Equal(new[] { "from script" }, m_logged);
        }

        [SkippableFact]
        public void ContinuationCallbackStopsScript()
        {
            var host = NewHost();
            int calls = 0;
            // The callback returns true on its first call and false on its second, so the loop is
            // interrupted at the second check after exactly two calls.
            host.ContinuationCallback = () => ++calls < 2;
            Assert.ThrowsAny<ScriptInterruptedException>(() => host.Evaluate("while (true) {}"));
            Assert.Equal(2, calls);
        }

        [SkippableFact]
        public void GetDynamicObjectCopiesScriptObjectMembers()
        {
            var host = NewHost();
            var item = (System.Dynamic.DynamicObject)host.Evaluate("({ a: 1, b: 'x', c: null })").ResultValue;
            var members = ScriptingUtils.GetDynamicObject(item);
            // The null-valued member c is expected to be left out of the copied dictionary.
            Assert.Equal(new Dictionary<string, object> { ["a"] = 1, ["b"] = "x" }, members);
        }

        [SkippableFact]
        public void ScriptErrorsAndUnresolvableImportsGiveFailedResultAndLoggedMessage()
        {
            var host = NewHost(ScriptingHostSettings.EnableModules);
            // Script errors become failed results rather than exceptions. Each of the next three
            // failures logs one message, and Assert.Collection checks them in order. The
            // absent-file call comes after that check, so any message it logs is not counted.
            Assert.False(host.Evaluate("throw new Error('boom')").Succeeded);
            var result = host.Evaluate("import { x } from 'missing'; x", Module);
            Assert.False(result.Succeeded);
            Assert.Contains("Unable to resolve a path to missing", result.StatusText);
            Assert.False(host.Invoke("nothing.here").Succeeded);
            Assert.Collection(m_logged, m => Assert.Contains("boom", m), m => Assert.Contains("missing", m), m => Assert.Contains("nothing", m));
            Assert.False(host.ExecuteScript(Path.Combine(m_dir, "absent.js")).Succeeded);
        }

        [SkippableFact]
        public void EmptyNamesPathsAndExpressionsThrow()
        {
            var host = NewHost();
            // Assert.Throws demands the exact exception type, so these lines tell null input apart
            // from blank input. A null expression or a null type gives ArgumentNullException,
            // while empty or whitespace names, paths and expressions give ArgumentException.
            Assert.Throws<ArgumentNullException>(() => host.Evaluate(null));
            Assert.Throws<ArgumentException>(() => host.Evaluate<string>(" "));
            Assert.Throws<ArgumentException>(() => host.Invoke(""));
            Assert.Throws<ArgumentException>(() => host.InvokeInternal(" ", null));
            Assert.Throws<ArgumentException>(() => host.SetVariable("", 1));
            Assert.Throws<ArgumentException>(() => host.GetVariable(" "));
            Assert.Throws<ArgumentException>(() => host.IsVariableSet(""));
            Assert.Throws<ArgumentException>(() => host.RemoveVariable(""));
            Assert.Throws<ArgumentException>(() => host.SetFormattedObject("cfg", " "));
            Assert.Throws<ArgumentException>(() => host.GetFormattedObject(""));
            Assert.Throws<ArgumentException>(() => host.ExecuteScript(""));
            Assert.Throws<ArgumentException>(() => host.ImportSystemDocument("id", " ", Module));
            Assert.Throws<ArgumentException>(() => host.AddIncludePath(""));
            Assert.Throws<ArgumentException>(() => host.AddAssemblyLoadPath(" "));
            Assert.Throws<ArgumentNullException>(() => host.AddType(null));
            Assert.Throws<ArgumentException>(() => new VariableTrackingScopeManaged(host).SetVariable("", 1));
        }
    }
}
