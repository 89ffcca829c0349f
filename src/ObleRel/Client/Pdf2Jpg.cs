/*
 * Renders pages of a PDF file to JPEG files through the Debenu PDF Library, which is loaded from a
 * DLL beside the running assembly. Both overloads follow the same order: load the DLL, unlock it,
 * load the PDF, set the quality, render, remove the document, then release the library. If the DLL
 * fails to load or unlock, the failure is logged as fatal and raised as an ApplicationException
 * before the PDF is opened.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;

namespace ObleRel.Client
{
    public class Pdf2Jpg
    {
        public static void ConvertToJpg(Logger log, string pdfFileName, string jpgFileName, int pageIndex)
        {
            // CodeBase is a URI, so it goes through Uri.LocalPath to become a file path before its
            // directory is taken.
            var debenuDllPath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
            // The DLL must match the process bitness, so a 64-bit process loads the 64-bit build.
            var name = Environment.Is64BitProcess ? "DebenuPDFLibrary64DLL1112.dll" : "DebenuPDFLibraryDLL1112.dll";
            var PDFLibrary = new DebenuPDFLibraryDLL1112.PDFLibrary(Path.Combine(debenuDllPath, name));

            if (PDFLibrary.LibraryLoaded())
            {
                PDFLibrary.UnlockKey("YOUR_DEBENU_LICENSE_KEY");
                // Zero means the key was rejected. The later check also treats any value other
                // than 1 as a failure.
                if (PDFLibrary.Unlocked() == 0)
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


            if (PDFLibrary.Unlocked() == 1)
            {
                PDFLibrary.LoadFromFile(pdfFileName, "");
                PDFLibrary.SetJPEGQuality(100);
                // Renders at 96 DPI with JPEG quality 100. pageIndex is passed through unchanged,
                // so the caller must give it in the library's own page numbering.
                PDFLibrary.RenderPageToFile(96, pageIndex, 1, jpgFileName);
                PDFLibrary.RemoveDocument(PDFLibrary.SelectedDocument());
            } 
            else
            {
                log.Fatal("License key could not be validated. The library was not unlocked.");
                throw new ApplicationException("License key could not be validated. The library was not unlocked.");
            }
            PDFLibrary.ReleaseLibrary();
            
        }

        /// <summary>
        /// Opens the PDF once and writes one JPEG per tuple, where Item1 is the page index and
        /// Item2 the output path. An empty list still loads the document, removes it and releases
        /// the library.
        /// </summary>
        public static void ConvertToJpg(Logger log, string pdfFileName, List<Tuple<int,string>> jpgFileNames)
        {
            var debenuDllPath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
            var name = Environment.Is64BitProcess ? "DebenuPDFLibrary64DLL1112.dll" : "DebenuPDFLibraryDLL1112.dll";
            var PDFLibrary = new DebenuPDFLibraryDLL1112.PDFLibrary(Path.Combine(debenuDllPath, name));

            if (PDFLibrary.LibraryLoaded())
            {
                PDFLibrary.UnlockKey("YOUR_DEBENU_LICENSE_KEY");
                if (PDFLibrary.Unlocked() == 0)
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


            if (PDFLibrary.Unlocked() == 1)
            {
                PDFLibrary.LoadFromFile(pdfFileName, "");
                // Uses the same quality and resolution as the single-page overload; the quality is
                // set once for the whole loop.
                PDFLibrary.SetJPEGQuality(100);
                foreach (var jpgFileName in jpgFileNames)
                {
                    PDFLibrary.RenderPageToFile(96, jpgFileName.Item1, 1, jpgFileName.Item2);
                }
                PDFLibrary.RemoveDocument(PDFLibrary.SelectedDocument());
            }
            else
            {
                log.Fatal("License key could not be validated. The library was not unlocked.");
                throw new ApplicationException("License key could not be validated. The library was not unlocked.");
            }
            PDFLibrary.ReleaseLibrary();

        }
    }
}
