// Replacement for the maker's MercatorZipper library (served nowhere): zips a list of files with
// System.IO.Compression, written from its caller.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace MercatorZipper
{
    public static class Zipper
    {
        /// <summary>
        /// Zips every listed file into zipPath, each under its file name alone when withoutPath is set,
        /// else under its path without the root. progress gets (0, n) first, (i, n) after each file
        /// and always ends with (n, n). Returns false when the zip can't be made.
        /// </summary>
        public static bool ZipFiles(List<string> files, string zipPath, Action<int, int> progress, bool withoutPath)
        {
            progress?.Invoke(0, files.Count);
            try
            {
                using (ZipArchive zip = ZipFile.Open(zipPath, ZipArchiveMode.Create))
                {
                    for (int i = 0; i < files.Count; i++)
                    {
                        string entryName = withoutPath ? Path.GetFileName(files[i]) : files[i].Substring(Path.GetPathRoot(files[i]).Length);
                        zip.CreateEntryFromFile(files[i], entryName);
                        if (i + 1 < files.Count)
                            progress?.Invoke(i + 1, files.Count);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                progress?.Invoke(files.Count, files.Count);
            }
        }
    }
}
