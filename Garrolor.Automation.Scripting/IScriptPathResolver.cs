/*
 * Adds a flag to path resolution that says whether paths without extensions are accepted.
 */
namespace Garrolor.Automation.Scripting
{
    internal interface IScriptPathResolver : IPathResolver
    {
        bool AllowExtensionlessPaths { get; }
    }
}
