using System;
using System.IO;

namespace Fraps_helper
{
    class CopyPaste
    {
        /// <summary>
        /// Copy a folder to another folder, recursively.
        /// </summary>
        /// <param name="Src">Source folder.</param>
        /// <param name="Dst">Destination folder</param>
        public void copyDirectory(string Src, string Dst)
        {
            String[] Files;
            // A trailing separator is added so that child names can be appended by plain string
            // concatenation below.
            if (Dst[Dst.Length - 1] != Path.DirectorySeparatorChar) Dst += Path.DirectorySeparatorChar;
            if (!Directory.Exists(Dst)) Directory.CreateDirectory(Dst);
            // Returns both files and subfolders; subfolders recurse, and files overwrite any
            // existing copy at the destination.
            Files = Directory.GetFileSystemEntries(Src);
            foreach (string Element in Files)
            {
                // Sub directories
                if (Directory.Exists(Element)) copyDirectory(Element, Dst + Path.GetFileName(Element));
                // Files in directory
                else File.Copy(Element, Dst + Path.GetFileName(Element), true);
            }
        }
    }
}
