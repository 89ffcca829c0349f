using System;
using System.Reflection;
using System.Runtime.InteropServices;
using InDesign;
using NLog;
using CharacterStyle = InDesign.CharacterStyle;
using Paragraph = InDesign.Paragraph;
using ParagraphStyle = InDesign.ParagraphStyle;
using Table = InDesign.Table;

namespace ObleRel.Client
{
    public static partial class InddManager   
    {
        #region Common

       

        /// <summary>
        /// Builds a temporary document whose page matches the table, copies the anchoring character
        /// onto it, exports the requested formats and then closes the document and deletes the
        /// preset it created.
        /// </summary>
        public static void ExportTable(Document document, Table table, InDesign.Character character,
            string fileName, idExport export = idExport.idPDF | idExport.idJPG, string preset = null, Export exportParameter = null)
        {
            Application app = document.Parent;
            // Half of each outer border stroke lies outside the table edge, so it is added to the
            // size; left and right strokes of 2 on a 300 wide table give a page width of 302.
            double docWidth = table.Width +
                              ((table.LeftBorderStrokeWeight + table.RightBorderStrokeWeight) / 2);
            double docHeight = table.Height
                             + (table.TopBorderStrokeWeight + table.BottomBorderStrokeWeight) / 2;

            DocumentPreset dp = null;
            try
            {
                dp = app.DocumentPresets[preset];
            }
            catch
            {
                Log.Info(string.Format("Preset {0} not found", preset));
            }

            // Any preset already stored under this name is removed and rebuilt, so its settings
            // always come from this table.
            if (dp != null)
                dp.Delete();

            dp = app.DocumentPresets.Add();

            dp.ColumnCount = 1;
            dp.Name = preset;

            dp.ColumnGutter = 0;

            dp.DocumentBleedBottomOffset = 0;
            dp.DocumentBleedInsideOrLeftOffset = 0;
            dp.DocumentBleedOutsideOrRightOffset = 0;
            dp.DocumentBleedTopOffset = 0;

            dp.Left = 0;

            // Orientation follows the table's shape and is set before the page size, so the width
            // and height values stay as computed.
            if (docHeight > docWidth)
            {
                dp.PageOrientation = idPageOrientation.idPortrait;
            
            }
            else
            {
                dp.PageOrientation = idPageOrientation.idLandscape;
            }
            dp.Right = 0;

            dp.SlugBottomOffset = 0;
            dp.SlugInsideOrLeftOffset = 0;
            dp.SlugRightOrOutsideOffset = 0;
            dp.SlugTopOffset = 0;

            dp.Top = 0;

            dp.Bottom = 0;
            dp.PageHeight = docHeight;
            dp.PageWidth = docWidth;


            Document doc = app.Documents.Add(true, dp);
            // Units, ruler origin and zero point are taken from the source document so that bounds
            // given in its units mean the same here.
            doc.ViewPreferences.HorizontalMeasurementUnits = document.ViewPreferences.HorizontalMeasurementUnits;
            doc.ViewPreferences.VerticalMeasurementUnits = document.ViewPreferences.VerticalMeasurementUnits;
            doc.ViewPreferences.RulerOrigin = document.ViewPreferences.RulerOrigin;

            doc.ZeroPoint = document.ZeroPoint;
            doc.GuidePreferences.GuidesLocked = document.GuidePreferences.GuidesLocked;

            MarginPreference mp = doc.MarginPreferences;
            mp.Left = 0;
            mp.Right = 0;
            mp.Top = 0;
            mp.Bottom = 0;
            mp.ColumnCount = 1;
            Marshal.FinalReleaseComObject(mp);

            TextFrame f = doc.TextFrames.Add(Missing.Value, idLocationOptions.idAtBeginning, doc);

            dynamic position = f.VisibleBounds;

            // Bounds run top, left, bottom, right, so the frame fills the whole page.
            position[0] = 0;
            position[1] = 0;
            position[2] = docHeight;
            position[3] = docWidth;

            f.VisibleBounds = position;

            Texts texts = f.Texts;

            character.Duplicate(idLocationOptions.idAtBeginning, texts[1]);

            Marshal.FinalReleaseComObject(texts);
            // Text that overflows would be cut off in the export; the frame is grown, the page
            // height is set to the new frame height and the frame is moved back to the origin.
            if (f.Overflows)
            {
                FitTextFrameVerticlallyForTable(f);

                position = f.GeometricBounds;
                DocumentPreference dpres = doc.DocumentPreferences;
                dpres.PageHeight = position[2] - position[0];

                f.Move(new[] {0.0, 0.0}, Missing.Value);
            }

            if ((export & idExport.idPDF) ==idExport.idPDF)
            {
                ExportItemToPdf(doc, doc,
                    fileName, preset);
            }

            if ((export & idExport.idJPG) == idExport.idJPG)
            {               
                // The image and snippet exports take the source document together with the frame,
                // while the PDF export takes the temporary document.
                ExportItemToJpg(document, f, fileName,null,exportParameter);
            }

            if ((export & idExport.idPNG) == idExport.idPNG)
            {
                ExportItemToPng(document, f, fileName, null, exportParameter);
            }

            if ((export & idExport.idIDMS) == idExport.idIDMS)
            {
                ExportItemToIdms(document, f, fileName);
            }

            Marshal.FinalReleaseComObject(f);

            // The temporary document is closed without saving before its preset is deleted.
            doc.Close(idSaveOptions.idNo);
            Marshal.FinalReleaseComObject(doc);

            dp.Delete();
            Marshal.FinalReleaseComObject(dp);
        }

        #endregion


    }
}
