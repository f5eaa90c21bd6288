/*
 * Holds two JavaScript snippets as constants for a script engine to run. hostArr copies each
 * element of a script array into a new array made by ExtendedHostFunctions.newArr with the given
 * type and length. The second snippet replaces JSON.stringify so that values whose toString gives
 * '[object HostObject]' go to ExtendedHostFunctions.dotnetJsonStringify.
 */
namespace Garrolor.Automation.Scripting
{
    internal static class Functions
    {
        internal const string _hostArrFunction =
            @"
                function hostArr(type, srcArr)
                {
                    let newArr = ExtendedHostFunctions.newArr(type, srcArr.length);
		            for (var i = 0; i < srcArr.length; i++) {
			            newArr[i] = srcArr[i];
		            }

		            return newArr;
                }
";

        /// <summary>
        /// The replacer and space arguments reach only the original stringify, so host objects
        /// ignore them.
        /// </summary>
        internal const string _jsonStringify =
             @"
                (function () {
                    let js = JSON.stringify;
                    let isClr = v => v != null && v.toString() === '[object HostObject]';
                    JSON.stringify = (v, r, s ) => isClr(v) ? ExtendedHostFunctions.dotnetJsonStringify(v) : js(v, r, s);
                })()
";
    }
}
