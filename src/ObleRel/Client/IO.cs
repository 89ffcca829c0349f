using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace ObleRel.Client
{
    public static class IO
    {
        /// <summary>
        /// Creates the parent folder of a file path. Any existing folder is kept.
        /// </summary>
        public static void CreateDirectoryFromPathFile(string path)
        {
            var directoryName = Path.GetDirectoryName(path);
            Directory.CreateDirectory(directoryName);
        }

        public static void CopyFiles(String pathIn, String pathOut, String[] excludeExtensions = null)
        {
            if(excludeExtensions == null)
                excludeExtensions = new string[] {};

            // Lock files and book files are always skipped, even when the caller passes its own
            // list. The list passed down to subfolders already holds them.
            excludeExtensions = excludeExtensions.Concat(new string[] {".idlk", ".indb"}).Distinct().ToArray();
            // Matching is by suffix and case-sensitive, so ".IDLK" would still be copied.
            foreach (string file in Directory.GetFiles(pathIn)
                .Where(file => !excludeExtensions.Any(path => file.EndsWith(path))))
            {
                Directory.CreateDirectory(pathOut);
                int nbRetry = 10;
                do
                {
                    try
                    {
                        // Each file gets up to 10 attempts, 100 ms apart; the last failure is
                        // rethrown. That is about 1 s of waiting per blocked file.
                        File.Copy(file, Path.Combine(pathOut, Path.GetFileName(file)), true);
                    }
                    catch (Exception)
                    {
                        Thread.Sleep(100);
                        nbRetry--;
                        if (nbRetry == 0)
                            throw;
                        continue;
                    }
                    break;
                }
                while (nbRetry > 0);
            }
            foreach (var folder in Directory.GetDirectories(pathIn))
            {
                CopyFiles(folder, Path.Combine(pathOut, Path.GetFileName(folder)), excludeExtensions);
            }
        }

        /// <summary>
        /// Gives nbRetry attempts in total. A value of 0 or less still gives one attempt, and a
        /// failure then keeps retrying until the counter wraps around.
        /// </summary>
        public static void CopyFile(string filePathIn, string filePathOut, int nbRetry = 10)
        {
            do
            {
                try
                {
                    CreateDirectoryFromPathFile(filePathOut);
                    File.Copy(filePathIn, filePathOut, true);
                }
                catch
                {
                    Thread.Sleep(100);
                    nbRetry--;
                    if (nbRetry == 0)
                        throw;
                    continue;
                }
                break;
            }
            while (nbRetry > 0);
        }
    }
}
