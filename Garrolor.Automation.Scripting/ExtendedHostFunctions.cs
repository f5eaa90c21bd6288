/*
 * Extends ClearScript's host functions with two script-callable helpers, one releasing a COM
 * reference and one serializing any object to indented JSON with Newtonsoft's default serializer.
 */
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.ClearScript;
using Newtonsoft.Json;

namespace Garrolor.Automation.Scripting;

public class ExtendedHostFunctions : Microsoft.ClearScript.ExtendedHostFunctions
{
    public void releaseComObj(object o)
    {
        // Non-COM objects are skipped because ReleaseComObject throws for them.
        if (Marshal.IsComObject(o))
        {
            Marshal.ReleaseComObject(o);
        }
    }

    public string dotnetJsonStringify(object o)
    {
        using (var sw = new StringWriter() { NewLine = "\r" }) // Change V8 uses \r for new line
        using (var jsonWriter = new JsonTextWriter(sw) { Formatting = Formatting.Indented, Indentation = 4, IndentChar = ' ' })
        {
            var serializer = JsonSerializer.CreateDefault();
            serializer.Serialize(jsonWriter, o);
            return sw.ToString();

        }
    }
}
