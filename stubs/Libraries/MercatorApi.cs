// Replacement for the maker's MercatorApi library (served nowhere): the file, text and environment
// helpers that the form calls, written from their callers.
using System;
using System.IO;
using System.Text;

namespace MercatorApi
{
    public static class Api
    {
        // One byte is one character each way, so any file read and written back is byte-identical.
        private static readonly Encoding OneBytePerChar = Encoding.GetEncoding(28591);

        public static string ForceExt(string path, string ext)
        {
            return Path.ChangeExtension(path, ext);
        }

        public static void StrToFile(string text, string path)
        {
            File.WriteAllText(path, text, OneBytePerChar);
        }

        public static string FileToStr(string path)
        {
            return File.ReadAllText(path, OneBytePerChar);
        }

        /// <summary>A new unused path in the temp folder with the given extension.</summary>
        public static string TmpFilename(string ext)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + ext);
        }

        /// <summary>The text between the first begin and the end that follows it; "" when absent.</summary>
        public static string StrExtract(string text, string begin, string end)
        {
            int start = text.IndexOf(begin, StringComparison.Ordinal);
            if (start < 0)
                return "";
            start += begin.Length;
            int stop = text.IndexOf(end, start, StringComparison.Ordinal);
            return stop < 0 ? "" : text.Substring(start, stop - start);
        }

        public static string GetEnv(string name)
        {
            return Environment.GetEnvironmentVariable(name) ?? "";
        }
    }
}
