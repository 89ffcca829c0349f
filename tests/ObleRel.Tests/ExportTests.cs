/*
 * Checks, for both the client and the server library, how the export methods of InddManager drive
 * the application. Each test builds a document, replaces the Export answer of the exported object
 * so that it logs the format, the file and the preferences in force at that moment, and then
 * asserts the log and what was restored afterwards. Record and Export are shared by all tests; the
 * JPEG answers write real bitmaps, so the code that combines pictures is checked by the size of
 * the image it produces.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using InDesignStandIn;
using Xunit;
using ClientManager = ObleRel.Client.InddManager;
using ServerManager = ObleRel.Server.InddManager;

namespace ObleRel.Tests
{
    /// <summary>
    /// Exports. The stand-in renders nothing: each export is answered by recording the format,
    /// the file and the preferences in force, and a JPEG export writes a plain picture of the
    /// requested size so that the library can combine the files it asked for.
    /// </summary>
    public class ExportTests
    {
        /// <summary>
        /// Each theory runs once per entry of ConnectorTests.Libraries; the helpers below only test
        /// for "client", so any other value goes to the server library.
        /// </summary>
        public static readonly object[][] Libraries = ConnectorTests.Libraries;

        /// <summary>
        /// Installs an Export answer on the exported object and returns the log it fills, one line
        /// per export call, holding the format, the bare file name and the preferences in force;
        /// width and height size the blank JPEG it writes.
        /// </summary>
        private static List<string> Record(dynamic exported, dynamic application, int width = 20, int height = 10)
        {
            var log = new List<string>();
            StandIn.Of(exported).Answers["Export"] = (Func<object[], object>)(args =>
            {
                string format = args[0].ToString(), file = (string)args[1];
                // The preferences are read inside the call, so the log shows what the library set
                // for that export rather than the values it restores afterwards.
                dynamic jpg = application.JPEGExportPreferences, png = application.PNGExportPreferences, pdf = application.PDFExportPreferences;
                // PDF exports also log the preset passed as the third argument; an empty JPEG
                // PageString leaves a trailing space, as in "idJPG out.jpg idExportAll idHigh ".
                var inForce = format == "idJPG" ? jpg.JPEGExportRange + " " + jpg.JPEGQuality + " " + jpg.PageString
                    : format == "idPNGFormat" ? png.PNGExportRange + " " + png.PNGQuality
                    : format == "idPDFType" ? pdf.PageRange + " " + ((dynamic)args[2]).Name : "";
                log.Add(format + " " + Path.GetFileName(file) + " " + inForce);
                // Only JPEG exports write a file, so combining code has real pictures to open: two
                // 30 by 40 pages placed side by side give 60 by 40.
                if (format == "idJPG")
                    using (var picture = new Bitmap(width, height))
                        picture.Save(file, ImageFormat.Jpeg);
                return null;
            });
            // The list is filled later, while the library exports, so the caller must keep it and
            // read it after the export returns.
            return log;
        }

        /// <summary>
        /// With the section prefix switched off, page ranges come from the page name alone unless a
        /// test sets them; "Screen" is the only PDF preset, so a request for "Print" is logged with
        /// Screen.
        /// </summary>
        private static dynamic Document(string library)
        {
            dynamic document = Application.Document(library);
            document.Sections[1].IncludeSectionPrefix = false;
            Application.Put(document.Parent.PDFExportPresets, "PDFExportPreset").Name = "Screen";
            return document;
        }

        /// <summary>
        /// The formats value is cast to each library's idExport; the logs below show 1 as PDF, 2 as
        /// JPEG, 4 as snippet and 8 as PNG, so 15 asks for all four. The watermark is cast to the
        /// matching library type.
        /// </summary>
        private static void Export(string library, dynamic document, dynamic item, string file, int formats, string preset = null, bool onlyItem = false, object watermark = null, string layers = null)
        {
            if (library == "client")
                ClientManager.ExportItem(document, item, file, (ClientManager.idExport)formats, preset, onlyItem, (Client.Watermark)watermark, null, layers);
            else
                ServerManager.ExportItem(document, item, file, (ServerManager.idExport)formats, preset, onlyItem, (Server.Watermark)watermark, null, layers);
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void ADocumentIsExportedInEachFormatAndThePreferencesRestored(string library)
        {
            dynamic document = Document(library);
            dynamic application = document.Parent;
            var log = Record(document, application);
            dynamic hidden = Application.Put(document.Layers, "Layer");
            hidden.Printable = false;
            dynamic front = Application.Put(document.Layers, "Layer");
            front.Printable = true;
            dynamic watermark = library == "client" ? (object)new Client.Watermark() : new Server.Watermark();
            watermark.WatermarkText = "Draft";
            watermark.WatermarkVisibility = true;
            watermark.WatermarkHorizontalOffset = 5;
            watermark.WatermarkVerticalOffset = 7;
            // Replaces Record's answer for the document, so this first export logs the state of
            // the layer and the watermark in the middle of the export instead of the preferences.
            StandIn.Of(document).Answers["Export"] = (Func<object[], object>)(args =>
            {
                log.Add(args[0] + " printable=" + hidden.Printable + " watermark=" + document.WatermarkPreferences.WatermarkVisibility);
                return null;
            });
            // With layers "*" and a watermark, all four exports see the non-printable layer made
            // printable and the watermark shown; afterwards both are back as before, while the
            // offsets 5 and 7 stay as given.
            Export(library, document, document, Path.Combine(Application.Temp(), "out"), 15, "Print", false, (object)watermark, "*");
            Assert.Equal(new[] { "idPDFType", "idJPG", "idPNGFormat", "idInDesignSnippet" }.Select(f => f + " printable=True watermark=True"), log);
            Assert.False(hidden.Printable);
            Assert.False(document.WatermarkPreferences.WatermarkVisibility);
            Assert.Equal(new[] { 5.0, 7.0 }, new double[] { document.WatermarkPreferences.WatermarkHorizontalOffset, document.WatermarkPreferences.WatermarkVerticalOffset });

            // A fresh log without watermark or layers: "out" gets an extension per format, and the
            // missing "Print" preset ends as Screen for the PDF.
            log = Record(document, application);
            Export(library, document, document, Path.Combine(Application.Temp(), "out"), 15, "Print");
            Assert.Equal(new[] { "idPDFType out.pdf idAllPages Screen", "idJPG out.jpg idExportAll idHigh ", "idPNGFormat out.png idExportAll idMedium", "idInDesignSnippet out.idms " }, log);
            // After the export, the JPEG range and PNG quality read 0 again, the values they had
            // before.
            Assert.Equal(0, (int)application.JPEGExportPreferences.JPEGExportRange);
            Assert.Equal(0, (int)application.PNGExportPreferences.PNGQuality);

            hidden.Name = "Back";
            front.Name = "Front";
            bool? printable = null;
            // The answer keeps the printability of the Back layer as seen during the export.
            StandIn.Of(document).Answers["Export"] = (Func<object[], object>)(args => printable = hidden.Printable);
            // With a named list, Back is printable during the export and non-printable again
            // afterwards, Front stays as it was, and the unknown name Other does not stop the
            // export.
            Export(library, document, document, Path.Combine(Application.Temp(), "out"), 4, null, false, null, "Back,Other,Front");
            Assert.True(printable);
            Assert.False(hidden.Printable);
            Assert.True(front.Printable);
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void APageIsExportedByItsSectionAndName(string library)
        {
            dynamic document = Document(library);
            dynamic page = document.Pages[1];
            page.Name = "3";
            page.AppliedSection.SectionPrefix = "A";
            page.AppliedSection.IncludeSectionPrefix = library == "server";
            var log = Record(document, document.Parent);
            // Page "3" in a section with prefix "A" gives the range "A3" in both libraries,
            // whatever IncludeSectionPrefix says; a file name that already has an extension keeps
            // it, even for the PDF.
            Export(library, document, page, Path.Combine(Application.Temp(), "page.jpg"), 3);
            Assert.Equal(new[] { "idPDFType page.jpg A3 Screen", "idJPG page.jpg idExportRange idHigh A3" }, log);
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void ASpreadIsExportedPageByPageAndCombined(string library)
        {
            dynamic document = Document(library);
            // A spread of two pages is exported as one 30 by 40 JPEG per page, and these are
            // combined side by side into 60 by 40 at the given file.
            dynamic spread = StandIn.Of(document).New("Spread");
            StandIn.Put(spread.Pages, document.Pages[1]);
            StandIn.Put(spread.Pages, document.Pages.Add());
            Record(document, document.Parent, 30, 40);
            var file = Application.Temp() + ".jpg";
            Export(library, document, spread, file, 2);
            using (var combined = new Bitmap(file))
                Assert.Equal(new Size(60, 40), combined.Size);
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void ItemsAreExportedAloneOrInADocumentOfTheirOwn(string library)
        {
            dynamic document = Document(library);
            // Set so that the baseline start of the copied document can be checked below.
            document.GridPreferences.BaselineStart = 0.0;
            document.GridPreferences.BaselineDivision = 12.0;
            dynamic application = document.Parent;
            dynamic items = StandIn.Of(document).New("PageItems");
            dynamic frame = Application.Put(items, "TextFrame");
            // Recording on the frame rather than the document: a PageItems collection holding one
            // frame, asked for PNG, exports that frame alone.
            var alone = Record(frame, application);
            Export(library, document, items, Path.Combine(Application.Temp(), "frame"), 8);
            Assert.Equal(new[] { "idPNGFormat frame.png idExportAll idMedium" }, alone);
            var whole = Record(document, application);
            // An empty collection exports the whole document instead, here as a snippet.
            Export(library, document, StandIn.Of(document).New("PageItems"), Path.Combine(Application.Temp(), "none"), 4);
            Assert.Equal(new[] { "idInDesignSnippet none.idms " }, whole);

            // Bounds are top, left, bottom, right: 100 high and 50 wide. The preset below is 120
            // by 70, which is 20 more in each direction, and portrait because it is taller than it
            // is wide.
            frame.VisibleBounds = new object[] { 30.0, 10.0, 130.0, 60.0 };
            dynamic preset = null;
            // Captures the preset that the library adds, so its size and deletion can be checked.
            StandIn.Of(application.DocumentPresets).Answers["Add"] = (Func<object[], object>)(args => preset = Application.Put(application.DocumentPresets, "DocumentPreset"));
            Export(library, document, frame, Path.Combine(Application.Temp(), "item"), 4, "Item", true);
            Assert.Equal("idPortrait", preset.PageOrientation.ToString());
            Assert.Equal(new object[] { 120.0, 70.0 }, new object[] { preset.PageHeight, preset.PageWidth });
            // With onlyItem, the preset is deleted once, the frame is duplicated onto the new
            // document's first page, and that copy is exported as a snippet and closed with idNo.
            Assert.Single(StandIn.CallsOf(preset, "Delete"));
            dynamic copy = application.Documents[2];
            Assert.Same(copy.Pages[1], Application.LastCall(frame, "Duplicate")[0]);
            Assert.Equal(4.0, copy.GridPreferences.BaselineStart);
            Assert.Equal("idInDesignSnippet", Application.LastCall(copy, "Export")[0].ToString());
            Assert.Equal("idNo", Application.LastCall(copy, "Close")[0].ToString());
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void ArticlesOnSeveralPagesAreCombinedAsDoublePages(string library)
        {
            dynamic document = Document(library);
            // Two pages; with isPlain, each page becomes a 30 by 40 JPEG, and they are joined side
            // by side into 60 by 40 at the extensionless path plus ".jpg".
            document.Pages.Add();
            Record(document, document.Parent, 30, 40);
            var file = Path.ChangeExtension(Application.Temp(), null);
            if (library == "client") ClientManager.ExportArticleMultiPage(document, file, isPlain: true);
            else ServerManager.ExportArticleMultiPage(document, file, isPlain: true);
            using (var combined = new Bitmap(file + ".jpg"))
                Assert.Equal(new Size(60, 40), combined.Size);
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void ArticlesOnSeveralPagesAreExportedWithoutMarginsThenPutBack(string library)
        {
            dynamic document = Document(library);
            document.Pages.Add();
            // Pages of 210 by 300 with margins top 10, left 20, bottom 30 and right 40; each
            // rectangle has its top at 50 and its left at 60.
            document.DocumentPreferences.PageWidth = 210.0;
            document.DocumentPreferences.PageHeight = 300.0;
            var items = new List<object>();
            for (var i = 1; i <= 2; i++)
            {
                dynamic page = document.Pages[i];
                page.MarginPreferences.Top = 10.0;
                page.MarginPreferences.Left = 20.0;
                page.MarginPreferences.Bottom = 30.0;
                page.MarginPreferences.Right = 40.0;
                dynamic item = Application.Put(page.PageItems, "Rectangle");
                item.VisibleBounds = new object[] { 50.0, 60.0, 100.0, 150.0 };
                items.Add(item);
            }
            var log = Record(document, document.Parent, 30, 40);
            // Logs the page size and the left margin of page two during each export, and writes a
            // 30 by 40 JPEG for JPEG exports.
            StandIn.Of(document).Answers["Export"] = (Func<object[], object>)(args =>
            {
                log.Add(args[0] + " " + document.DocumentPreferences.PageWidth + "x" + document.DocumentPreferences.PageHeight + " " + document.Pages[2].MarginPreferences.Left);
                if (args[0].ToString() == "idJPG")
                    using (var picture = new Bitmap(30, 40))
                        picture.Save((string)args[1], ImageFormat.Jpeg);
                return null;
            });
            var file = Application.Temp() + ".jpg";
            if (library == "client") ClientManager.ExportArticleMultiPage(document, file);
            else ServerManager.ExportArticleMultiPage(document, file);
            // One PDF, then one JPEG per page, all seen with pages of 170 by 280 and a margin of
            // 0. Without isPlain, the two pictures are stacked into 30 by 80. Afterwards the width
            // and margins are restored, and each item is first moved by -10,10 on page one and
            // 10,10 on page two, then last moved back to left 60, top 50.
            Assert.Equal(new[] { "idPDFType 170x280 0", "idJPG 170x280 0", "idJPG 170x280 0" }, log);
            using (var combined = new Bitmap(file))
                Assert.Equal(new Size(30, 80), combined.Size);
            Assert.Equal(new object[] { 210.0, 40.0 }, new object[] { document.DocumentPreferences.PageWidth, document.Pages[2].MarginPreferences.Right });
            Assert.Equal(new[] { new[] { -10.0, 10.0 }, new[] { 10.0, 10.0 } }, items.Select(i => (double[])StandIn.CallsOf(i, "Move")[0][0]));
            Assert.All(items, i => Assert.Equal(new[] { 60.0, 50.0 }, (double[])Application.LastCall(i, "Move")[0]));
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void ATableIsExportedFromADocumentOfItsSize(string library)
        {
            dynamic document = Document(library);
            dynamic application = document.Parent;
            // A table 300 wide and 100 high, with side borders of 2 and top and bottom borders of
            // 1.
            dynamic table = StandIn.Of(document).New("Table");
            table.Width = 300.0;
            table.Height = 100.0;
            table.LeftBorderStrokeWeight = table.RightBorderStrokeWeight = 2.0;
            table.TopBorderStrokeWeight = table.BottomBorderStrokeWeight = 1.0;
            dynamic character = StandIn.Of(document).New("Character");
            // Documents.Add opens a document, records its exports and makes its TextFrames.Add
            // return a frame holding one text, so the library's work in the new document can be
            // inspected.
            StandIn.Of(application.Documents).Answers["Add"] = (Func<object[], object>)(args =>
            {
                dynamic made = application.Open("/tmp/table.indd");
                Record(made, application);
                StandIn.Of(made.TextFrames).Answers["Add"] = (Func<object[], object>)(added =>
                {
                    dynamic frame = Application.Put(made.TextFrames, "TextFrame");
                    frame.VisibleBounds = new object[] { 5.0, 5.0, 20.0, 20.0 };
                    Application.Put(frame.Texts, "Text");
                    return frame;
                });
                return made;
            });
            dynamic preset = null;
            StandIn.Of(application.DocumentPresets).Answers["Add"] = (Func<object[], object>)(args => preset = Application.Put(application.DocumentPresets, "DocumentPreset"));
            if (library == "client") ClientManager.ExportTable(document, table, character, Path.Combine(Application.Temp(), "table"), ClientManager.idExport.idPDF);
            else ServerManager.ExportTable(document, table, character, Path.Combine(Application.Temp(), "table"), ServerManager.idExport.idPDF);
            // The width is 300 plus half of each side border of 2, which gives 302; the height is
            // 100 plus half of each border of 1, which gives 101; landscape because it is wider.
            // The new document is made from this preset, the character is duplicated into the
            // frame's text, and the frame is resized to 0, 0, 101, 302, covering the page.
            Assert.Equal(new object[] { 302.0, 101.0, "idLandscape" }, new object[] { preset.PageWidth, preset.PageHeight, preset.PageOrientation.ToString() });
            Assert.Same(preset, Application.LastCall(application.Documents, "Add")[1]);
            dynamic copy = application.Documents[2];
            Assert.Equal("idPDFType", Application.LastCall(copy, "Export")[0].ToString());
            Assert.Same(copy.TextFrames[1].Texts[1], Application.LastCall(character, "Duplicate")[1]);
            Assert.Equal(new object[] { 0, 0, 101.0, 302.0 }, copy.TextFrames[1].VisibleBounds);
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void GrayJpegsAndMissingPresetsChangeOnlyThatExport(string library)
        {
            dynamic document = Document(library);
            dynamic application = document.Parent;
            dynamic jpg = application.JPEGExportPreferences;
            // Overprint on and anti-alias off before the export, so both changes and their
            // restoring show.
            jpg.SimulateOverprint = true;
            jpg.AntiAlias = false;
            string inForce = null;
            StandIn.Of(document).Answers["Export"] = (Func<object[], object>)(args =>
            {
                inForce = jpg.SimulateOverprint + " " + jpg.AntiAlias + " " + document.TransparencyPreferences.BlendingSpace + " " + jpg.JpegColorSpace;
                return null;
            });
            var file = Application.Temp() + ".jpg";
            // A gray export runs with overprint off, anti-alias on, RGB blending and gray colour
            // space; afterwards the two JPEG preferences are as before.
            if (library == "client") ClientManager.ExportItemToJpg(document, document, file, null, new Client.Export { ExportColor = Client.Export.ExportColors.Gray });
            else ServerManager.ExportItemToJpg(document, document, file, null, new Server.Export { ExportColor = Server.Export.ExportColors.Gray });
            Assert.Equal("False True idRGB idGray", inForce);
            Assert.True(jpg.SimulateOverprint);
            Assert.False(jpg.AntiAlias);

            // With no PDF presets at all, the PDF export still happens exactly once.
            StandIn.Of(application.PDFExportPresets).Items.Clear();
            if (library == "client") ClientManager.ExportItemToPdf(document, document, file);
            else ServerManager.ExportItemToPdf(document, document, file);
            Assert.Single(StandIn.CallsOf(document, "Export"));
        }

        /// <summary>
        /// Writes a blank PNG of the given size to a temporary path and returns that path.
        /// </summary>
        private static string Picture(int width, int height)
        {
            var file = Application.Temp() + ".png";
            using (var picture = new Bitmap(width, height))
                picture.Save(file, ImageFormat.Png);
            return file;
        }

        [Fact]
        public void PicturesAreCombinedSideBySideStackedOrInDoublePages()
        {
            // Pictures of 10 by 20, 30 by 5 and 10 by 20. Side by side sums the widths to 50 and
            // takes the tallest, 20; the default stacking takes the widest, 30, and sums the
            // heights to 45; double pages give 20 by 40; a missing file throws.
            var files = new[] { Picture(10, 20), Picture(30, 5), Picture(10, 20) };
            using (var wide = ClientManager.CombineBitmap(files, true))
                Assert.Equal(new Size(50, 20), wide.Size);
            using (var tall = ServerManager.CombineBitmap(files))
                Assert.Equal(new Size(30, 45), tall.Size);
            using (var spreads = ClientManager.CombineBitmap(files, false, true))
                Assert.Equal(new Size(20, 40), spreads.Size);
            Assert.ThrowsAny<Exception>(() => ServerManager.CombineBitmap(new[] { files[0] + ".missing" }));
        }

        [Fact]
        public void PdfToJpegStopsAtTheLibraryLicenceCheck()
        {
            // Each of the four conversion overloads, in both libraries, throws
            // ApplicationException with the licence message.
            var log = NLog.LogManager.GetLogger("Pdf2Jpg");
            var pages = new List<Tuple<int, string>> { Tuple.Create(1, "/tmp/a.jpg") };
            foreach (Action convert in new Action[]
            {
                () => Client.Pdf2Jpg.ConvertToJpg(log, "/tmp/a.pdf", "/tmp/a.jpg", 1),
                () => Client.Pdf2Jpg.ConvertToJpg(log, "/tmp/a.pdf", pages),
                () => Server.Pdf2Jpg.ConvertToJpg(log, "/tmp/a.pdf", "/tmp/a.jpg", 1),
                () => Server.Pdf2Jpg.ConvertToJpg(log, "/tmp/a.pdf", pages)
            })
                Assert.Equal("Missing licence key for Debenu PDF Library", Assert.Throws<ApplicationException>(convert).Message);
        }
    }
}
