using System;
using System.Threading;

namespace SOLRELIO.Application
{
    /// <summary>
    /// Static helper for file path handling; holds no state.
    /// </summary>
    public class FileHelper
    {
        /// <summary>
        /// Appends the file extension.
        /// </summary>
        /// <param name="extension">The extension.</param>
        /// <param name="filePath">The file path.</param>
        public static void AppendFileExtension(string extension, ref string filePath)
        {
            // Comparison ignores case under the current culture, so "data.XML" already counts as
            // ending in ".xml" and is left as is.
            if (!filePath.EndsWith(extension, true, Thread.CurrentThread.CurrentCulture))
                filePath += extension;
        }

    }
}
