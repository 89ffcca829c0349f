/*
 * File copy helpers that create target folders as needed and retry each copy that fails. CopyFiles
 * walks a folder tree depth-first, copying a folder's files before recursing into its subfolders,
 * while CopyFile copies one file to a full target path.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace ObleRel.Server
{
    public static class IO
    {
        public static void CreateDirectoryFromPathFile(string path)
        {
            string dir = Path.GetDirectoryName(path);
            Directory.CreateDirectory(dir);
        }
        
        public static void CopyFiles(string pathIn, string pathOut, string [] excludeExtensions = null)
        {
            if (excludeExtensions == null) { excludeExtensions = new string[] { }; }
            // The .idlk and .indb suffixes are always excluded, and the merged list is passed down
            // the recursion so every subfolder uses the same filter. The match is a case-sensitive
            // suffix test.
            excludeExtensions = excludeExtensions.Concat(new string[] { ".idlk", ".indb" }).Distinct().ToArray();

            var filesIn = Directory.GetFiles(pathIn);
            foreach (var file in filesIn)
            {
                if (!excludeExtensions.Any(path => file.EndsWith(path)))
                {
                    // Created only when a file is about to be copied, so a folder whose files are
                    // all excluded, or that has none, gets no target folder.
                    Directory.CreateDirectory(pathOut);
                    int nbRetry = 10;
                    do
                    {
                        try
                        {
                            File.Copy(file, Path.Combine(pathOut, Path.GetFileName(file)), true);
                        }
                        catch (Exception)
                        {
                            Thread.Sleep(100);
                            // With 10 tries, nine failures each wait 100 ms and then retry through
                            // the loop condition; the tenth failure rethrows the last error after
                            // its pause.
                            if (--nbRetry == 0)
                                throw;
                            else
                                continue;
                        }
                        break;
                    } while (nbRetry > 0);
                }
            }

            var dirsIn = Directory.GetDirectories(pathIn);
            foreach (var dir in dirsIn)
            {
                CopyFiles(dir, Path.Combine(pathOut, Path.GetFileName(dir)), excludeExtensions);
            }
        }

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
                    if (--nbRetry == 0) { throw; } else { continue; }
                }
                break;
            } while (nbRetry > 0);

        }

    }
}
