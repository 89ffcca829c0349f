/*
 * Builds a temporary document sized to one table, copies the character holding that table into a
 * text frame that fills the single page, and exports the result in each requested format. The
 * document preset named by the caller is recreated on every call, so any preset with that name is
 * replaced and then removed at the end. COM objects obtained along the way are released with
 * Marshal.FinalReleaseComObject once they are no longer needed.
 */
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
        /// export is a flag set, and each set bit among PDF, JPG, PNG and IDMS triggers one export;
        /// only the PDF export receives the preset name.
        /// </summary>
        public static void ExportTable(Document document, Table table, InDesign.Character character,
            string fileName, idExport export = idExport.idPDF | idExport.idJPG, string preset = null, Export exportParameter = null)
        {
            Application app = document.Parent;
            // Each page dimension adds half the sum of the two outer stroke weights, so a table
            // 100 wide with left stroke 1 and right stroke 3 gives 100 + (1 + 3) / 2 = 102.
            double docWidth = table.Width +
                              ((table.LeftBorderStrokeWeight + table.RightBorderStrokeWeight) / 2);
            double docHeight = table.Height
                             + (table.TopBorderStrokeWeight + table.BottomBorderStrokeWeight) / 2;

            DocumentPreset documentPreset = null;
            try
            {
                // A failed lookup only logs the name and leaves documentPreset null.
                documentPreset = app.DocumentPresets[preset];
            }
            catch
            {
                Log.Info(string.Format("Preset {0} not found", preset));
            }

            // An existing preset with this name is deleted so the new one can take the name.
            if (documentPreset != null)
                documentPreset.Delete();

            documentPreset = app.DocumentPresets.Add();

            documentPreset.ColumnCount = 1;
            documentPreset.Name = preset;

            documentPreset.ColumnGutter = 0;

            documentPreset.DocumentBleedBottomOffset = 0;
            documentPreset.DocumentBleedInsideOrLeftOffset = 0;
            documentPreset.DocumentBleedOutsideOrRightOffset = 0;
            documentPreset.DocumentBleedTopOffset = 0;

            documentPreset.Left = 0;

            // Orientation follows the computed size, and equal height and width give landscape.
            if (docHeight > docWidth)
            {
                documentPreset.PageOrientation = idPageOrientation.idPortrait;
            
            }
            else
            {
                documentPreset.PageOrientation = idPageOrientation.idLandscape;
            }
            documentPreset.Right = 0;

            documentPreset.SlugBottomOffset = 0;
            documentPreset.SlugInsideOrLeftOffset = 0;
            documentPreset.SlugRightOrOutsideOffset = 0;
            documentPreset.SlugTopOffset = 0;

            documentPreset.Top = 0;

            documentPreset.Bottom = 0;
            documentPreset.PageHeight = docHeight;
            documentPreset.PageWidth = docWidth;


            // The new document copies the source document's units, ruler origin and zero point, so
            // the table sizes computed above and the bounds set below are read in the same units.
            Document doc = app.Documents.Add(true, documentPreset);
            doc.ViewPreferences.HorizontalMeasurementUnits = document.ViewPreferences.HorizontalMeasurementUnits;
            doc.ViewPreferences.VerticalMeasurementUnits = document.ViewPreferences.VerticalMeasurementUnits;
            doc.ViewPreferences.RulerOrigin = document.ViewPreferences.RulerOrigin;

            doc.ZeroPoint = document.ZeroPoint;
            doc.GuidePreferences.GuidesLocked = document.GuidePreferences.GuidesLocked;

            MarginPreference marginPreferences = doc.MarginPreferences;
            marginPreferences.Left = 0;
            marginPreferences.Right = 0;
            marginPreferences.Top = 0;
            marginPreferences.Bottom = 0;
            marginPreferences.ColumnCount = 1;
            Marshal.FinalReleaseComObject(marginPreferences);

            TextFrame textFrame = doc.TextFrames.Add(Missing.Value, idLocationOptions.idAtBeginning, doc);

            dynamic position = textFrame.VisibleBounds;

            // Bounds are ordered top, left, bottom, right, so the frame covers the whole page from
            // the origin.
            position[0] = 0;
            position[1] = 0;
            position[2] = docHeight;
            position[3] = docWidth;

            textFrame.VisibleBounds = position;

            Texts texts = textFrame.Texts;

            // The character carrying the table is duplicated into the start of the frame's text,
            // which brings the table into the new document.
            character.Duplicate(idLocationOptions.idAtBeginning, texts[1]);

            Marshal.FinalReleaseComObject(texts);
            // If the table does not fit, FitTextFrameVerticallyForTable grows the frame, the page
            // height is set to the frame's new height, and the frame is moved back to the origin.
            if (textFrame.Overflows)
            {
                FitTextFrameVerticallyForTable(textFrame);

                position = textFrame.GeometricBounds;
                DocumentPreference documentPreferences = doc.DocumentPreferences;
                documentPreferences.PageHeight = position[2] - position[0];

                textFrame.Move(new[] {0.0, 0.0}, Missing.Value);
            }

            if ((export & idExport.idPDF) ==idExport.idPDF)
            {
                ExportItemToPdf(doc, doc,
                    fileName, preset);
            }

            if ((export & idExport.idJPG) == idExport.idJPG)
            {               
                // The JPG, PNG and IDMS exports are passed the source document together with the
                // frame from the new document.
                ExportItemToJpg(document, textFrame, fileName,null,exportParameter);
            }

            if ((export & idExport.idPNG) == idExport.idPNG)
            {
                ExportItemToPng(document, textFrame, fileName, null, exportParameter);
            }

            if ((export & idExport.idIDMS) == idExport.idIDMS)
            {
                ExportItemToIdms(document, textFrame, fileName);
            }

            // The frame and the document are released and closed before the preset they were
            // created from is deleted.
            Marshal.FinalReleaseComObject(textFrame);

            doc.Close(idSaveOptions.idNo);
            Marshal.FinalReleaseComObject(doc);

            documentPreset.Delete();
            Marshal.FinalReleaseComObject(documentPreset);
        }

        #endregion


    }
}
