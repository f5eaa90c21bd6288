/*
 * Contract for keeping a list of folders and resolving a path against them, optionally with extra
 * folders.
 */
using System.Collections.Generic;

namespace Garrolor.Automation.Scripting
{
    internal interface IPathResolver
    {
        IEnumerable<string> Paths { get; }
        void AddPath(string path);
        string ResolvePath(string path);
        string ResolvePath(string path, IEnumerable<string> additionalFolders);
    }
}
