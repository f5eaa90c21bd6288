/*
 * Builds a script host with modules enabled, echoes each logged message to the console, optionally
 * adds an include path, runs the script as a standard module and reports whether it succeeded.
 */
using System;
using Garrolor.Automation.Scripting;
using Garrolor.Automation.Scripting.Interfaces;

namespace ScriptingExample
{
    // Runs a JavaScript module through ScriptingHostManaged: Scripting <script.js> [includePath]
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: Scripting <script.js> [includePath]");
                return 2;
            }

            var host = new ScriptingHostManaged(ScriptingHostSettings.EnableModules, 0);
            host.MessageLogged += (sender, e) => Console.WriteLine($"{e.MessageType}: {e.MessageText}");
            if (args.Length > 1)
            {
                host.AddIncludePath(args[1]);
            }

            IResult result = host.ExecuteScript(args[0], ModuleEvaluationSettings.EvaluateAsStandardModule);
            Console.WriteLine($"Succeeded: {result.Succeeded} {result.StatusText}");
            if (result.Succeeded)
            {
                // Read only after success: the object named result is printed in formatted form.
                Console.WriteLine($"result = {host.GetFormattedObject("result").ResultValue}");
            }

            host.Dispose();
            // Exit code 0 on success, 1 on script failure; 2 marks wrong usage.
            return result.Succeeded ? 0 : 1;
        }
    }
}
