using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Garrolor.Automation.Scripting
{
    /// <summary>
    /// This class is responsible for naming scripts and resolving addresses described by those
    /// names.  You may subclass this object to modify the way it resolves paths.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Every resolved path must exist before it is returned.
    /// </para>
    /// </remarks>
    internal class ScriptPathResolver : IScriptPathResolver
    {
        public ScriptPathResolver(IEnumerable<string> scriptLoadPaths)
        {
            Paths = new List<string>(scriptLoadPaths);
        }

        /// <summary>
        /// Allow a URI to have no file ending
        /// </summary>
        public bool AllowExtensionlessPaths { get; internal set; } = true;

        /// <summary>
        /// The script loader may decorate the document URI with an appropriate file extension
        /// and thereby resolve the URI.  This is the list of default extensions that the path
        /// loader will consider and the order in which it will consider those extensions. To
        /// turn off default extension searching, simply clear this list
        /// </summary>
        public IEnumerable<string> DefaultExtensions { get; internal set; } = new[] { ".js", ".ts", ".d.ts" };

        /// <summary>
        /// A list of paths  in which the resolver will look for an unresolved uri
        /// </summary>
        public IEnumerable<string> Paths { get; }

        /// <summary>
        /// Add a path to the list of paths that the resolver will look in to resolve a URI
        /// </summary>
        /// <param name="path">a folder path where the resolver might locate a script</param>
        public void AddPath(string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException(nameof(path));
            }

            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentException("Argument path must be a valid folder path", nameof(path));
            }

            ((List<string>)Paths).Add(path);
        }

        /// <summary>
        /// Describes the process by which a Uri shall be resolved to a full path file name. This behaves exactly as the
        /// path resolver will on must uris encountered during a typical operation.
        /// </summary>
        /// <param name="path">The raw requested script path or URL</param>
        /// <returns>The full file path to the appicable file or null to indicate that the file would not resolve as requested.</returns>
        public string ResolvePath(string path) => ResolvePath(path, Array.Empty<string>());

        /// <summary>
        /// Folders are tried in order: additionalFolders first, then Paths, and the first hit wins.
        /// Without additionalFolders, an existing path as given is returned unchanged and not made
        /// absolute; with them, a relative path is looked for in those folders and not in the
        /// process's current directory first.
        /// </summary>
        public string ResolvePath(string path, IEnumerable<string> additionalFolders)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentException("Argument path must describe a file path", nameof(path));
            }

            if (!additionalFolders.Any() && File.Exists(path))
            {
                return path;
            }

            // Because the caller's folders come before Paths, a script beside the importing script
            // takes precedence over one with the same name in a configured folder.
            foreach (string resolverPath in additionalFolders.Concat(Paths))
            {
                string result = ResolveScriptPathImpl(Path.Combine(resolverPath, path));

                if (result != null)
                {
                    return result;
                }
            }

            // Unlike the assembly resolver, failure here throws rather than returning null.
            throw new FileNotFoundException(FileNotFoundMessage(path));
        }

        /// <summary>
        /// Attempts to resolve the script name to a full path.
        /// </summary>
        /// <param name="scriptPath">The name or path to a resource intended to be loadable as a script document.</param>
        /// <returns>The full path of the script resource</returns>
        /// <exception cref="FileNotFoundException">The module could not be resolved</exception>
        public string ResolveScriptPath(string scriptPath)
        {
            return ResolveScriptPathImpl(scriptPath) ?? throw new FileNotFoundException(FileNotFoundMessage(scriptPath));
        }

        /// <summary>
        /// Returns an absolute path or null and never throws for a missing file, so callers can go
        /// on to the next folder.
        /// </summary>
        private string ResolveScriptPathImpl(string scriptPath)
        {
            if (string.IsNullOrWhiteSpace(scriptPath))
            {
                throw new ArgumentException("Argument scriptPath must describe a file path", nameof(scriptPath));
            }

            // Relative paths resolve against the process's current directory at call time.
            var resolvedScriptPath = Path.GetFullPath(scriptPath);

            if (File.Exists(resolvedScriptPath))
            {
                return resolvedScriptPath;
            }

            // the ScriptLoader from ClearScript will try all these extensions
            if (!Path.HasExtension(resolvedScriptPath))
            {
                // Check extensions in priority order
                foreach (string existingPath in from extension in DefaultExtensions
                                                select WithExtension(resolvedScriptPath, extension)
                                                into pathWithExtension
                                                where File.Exists(pathWithExtension)
                                                select pathWithExtension)
                {
                    // Returns the first existing candidate; the query is lazy, so later extensions
                    // are not checked.
                    return existingPath;
                }
            }

            return null;
        }

        /// <summary>
        /// Adds a dot when the extension lacks one, so both "js" and ".js" give "x.js".
        /// </summary>
        private static string WithExtension(string scriptPath, string extension) =>
            scriptPath + (extension.StartsWith(".", StringComparison.InvariantCultureIgnoreCase) ? extension : "." + extension);

        private static string FileNotFoundMessage(string path) => $"Unable to resolve a path to {path}. Verify that it exists";
    }
}
