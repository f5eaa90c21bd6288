using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Microsoft.ClearScript;

namespace Garrolor.Automation.Scripting;

    /// <summary>
    /// Resolves module specifiers through the configured resolver before passing loading on to
    /// ClearScript's default loader.
    /// </summary>
    internal class ScriptDocumentLoader : DocumentLoader
    {
        /// <summary>
        /// The engine argument scriptEngine is not used.
        /// </summary>
        internal ScriptDocumentLoader(ScriptEngine scriptEngine, IScriptPathResolver pathResolver)
        {
            PathResolver = pathResolver ?? throw new ArgumentNullException(nameof(pathResolver));
        }

        internal IScriptPathResolver PathResolver { get; }

        public override async Task<Document> LoadDocumentAsync(DocumentSettings settings, DocumentInfo? sourceInfo, string specifier, DocumentCategory category, DocumentContextCallback contextCallback)
        {
            // Resolution tries the importing document's folder first and then the specifier's own
            // folder, so relative imports work from the importer's location.
            var additionalResolvePaths = new List<string>();
            
            additionalResolvePaths.Add
                (Path.GetDirectoryName(specifier));

            if (sourceInfo != null && ((DocumentInfo)sourceInfo).Uri != null)
                additionalResolvePaths.Insert(0, Path.GetDirectoryName(((DocumentInfo)sourceInfo).Uri.LocalPath));

            // ResolvePath throws FileNotFoundException when nothing matches, so a failed import
            // surfaces here as that exception.
            specifier = PathResolver.ResolvePath(specifier, additionalResolvePaths);

            return await Default.LoadDocumentAsync(settings, sourceInfo, specifier, category, contextCallback);
        }
    }
