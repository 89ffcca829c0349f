/*
 * Renders pages of a PDF file to JPEG files through the Debenu PDF library, loading the 32-bit or
 * 64-bit DLL from the folder of the executing assembly to match the process. Each call loads the
 * library, unlocks it with a key, opens the PDF once, renders the requested pages at 96 with JPEG
 * quality 100, then removes the document and releases the library. Each failure to load or unlock
 * is logged as fatal and raised as an ApplicationException.
 */
namespace ObleRel.Server
{
    using NLog;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class Pdf2Jpg
    {
        public static void ConvertToJpg(Logger log, string pdfFileName, string jpgFileName, int pageIndex)
        {
            // CodeBase is a URI, so LocalPath turns it into a file path before the folder is
            // taken.
            var executingAssembly = System.IO.Path.GetDirectoryName(new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).LocalPath);
            var dllToUse = Environment.Is64BitProcess ? "DebenuPDFLibrary64DLL1112.dll" : "DebenuPDFLibraryDLL1112.dll";
            DebenuPDFLibraryDLL1112.PDFLibrary objLibrary = new DebenuPDFLibraryDLL1112.PDFLibrary(Path.Combine(executingAssembly, dllToUse));


            if (objLibrary.LibraryLoaded())
            {
                objLibrary.UnlockKey("YOUR-DEBENU-LICENSE-KEY");
                // An unlock result of 0 stops here; the later check accepts only 1, so any other
                // result also ends in an exception.
                if (objLibrary.Unlocked() == 0)
                {
                    log.Fatal("Missing licence key for Debenu PDF Library");
                    throw new ApplicationException("Missing licence key for Debenu PDF Library");
                }
            }
            else
            {
                log.Fatal("Could not locate the Debenu PDF Library DLL, please check the path");
                throw new ApplicationException("Could not locate the Debenu PDF Library DLL, please check the path");
            }

            if (objLibrary.Unlocked() == 1)
            {
                objLibrary.LoadFromFile(pdfFileName, "");
                objLibrary.SetJPEGQuality(100);
                objLibrary.RenderPageToFile(96, pageIndex, 1, jpgFileName);
                // Removing the selected document frees the loaded PDF before the library itself is
                // released.
                objLibrary.RemoveDocument(objLibrary.SelectedDocument());
            }
            else
            {
                log.Fatal("License key could not be validated. The library was not unlocked.");
                throw new ApplicationException("License key could not be validated. The library was not unlocked.");
            }

            // Reached only when no exception was thrown above.
            objLibrary.ReleaseLibrary();
        }

        /// <summary>
        /// Follows the same steps as the single-page overload, but opens the PDF once and renders
        /// each tuple's page (Item1) to its file name (Item2) in list order; an empty list renders
        /// nothing.
        /// </summary>
        public static void ConvertToJpg(Logger log, string pdfFileName, List<Tuple<int, string>> jpgFileNames)
        {
            var executingAssembly = System.IO.Path.GetDirectoryName(new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).LocalPath);
            var dllToUse = Environment.Is64BitProcess ? "DebenuPDFLibrary64DLL1112.dll" : "DebenuPDFLibraryDLL1112.dll";
            DebenuPDFLibraryDLL1112.PDFLibrary objLibrary = new DebenuPDFLibraryDLL1112.PDFLibrary(Path.Combine(executingAssembly, dllToUse));

            if (objLibrary.LibraryLoaded())
            {
                objLibrary.UnlockKey("YOUR-DEBENU-LICENSE-KEY");
                if (objLibrary.Unlocked() == 0)
                {
                    log.Fatal("Missing licence key for Debenu PDF Library");
                    throw new ApplicationException("Missing licence key for Debenu PDF Library");
                }
            }
            else
            {
                log.Fatal("Could not locate the Debenu PDF Library DLL, please check the path");
                throw new ApplicationException("Could not locate the Debenu PDF Library DLL, please check the path");
            }

            if (objLibrary.Unlocked() == 1)
            {
                objLibrary.LoadFromFile(pdfFileName, "");
                objLibrary.SetJPEGQuality(100);
                foreach (var jpgFileName in jpgFileNames)
                {
                    objLibrary.RenderPageToFile(96, jpgFileName.Item1, 1, jpgFileName.Item2);
                }
                objLibrary.RemoveDocument(objLibrary.SelectedDocument());
            }
            else
            {
                log.Fatal("License key could not be validated. The library was not unlocked.");
                throw new ApplicationException("License key could not be validated. The library was not unlocked.");
            }

            objLibrary.ReleaseLibrary();
        }
    }
}
