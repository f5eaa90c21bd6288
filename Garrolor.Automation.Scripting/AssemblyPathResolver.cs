/*
 * Finds an assembly file: the path as given is tried first, then each stored folder in order,
 * where the path is joined to the folder as is and, failing that, as the assembly's simple name
 * plus .dll; null means nothing matched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Garrolor.Automation.Scripting;

public class AssemblyPathResolver : IPathResolver
{
        public AssemblyPathResolver(IEnumerable<string> paths)
        {
            Paths = new List<string>(paths);
        }

        public IEnumerable<string> Paths { get; }

        /// <summary>
        /// The IList cast relies on the constructor storing a List copy, and added folders are
        /// searched after the ones passed to the constructor.
        /// </summary>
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

            ((IList<string>)Paths).Add(path);
        }

        public string ResolvePath(string path) => ResolvePath(path, Array.Empty<string>());

        public string ResolvePath(string path, IEnumerable<string> additionalFolders)
        {
            if (File.Exists(path))
            {
                return path;
            }

            foreach (var folderPath in Paths)
            {
                string fullPath = Path.Combine(folderPath, path);
                if (!File.Exists(fullPath))
                {
                    fullPath = Path.Combine(folderPath, new AssemblyName(path).Name) + ".dll";
                }
                if (File.Exists(fullPath))
                {
                    return fullPath;
                }
            }

            return null;
        }
}
