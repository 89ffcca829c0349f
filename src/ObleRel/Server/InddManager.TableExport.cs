/*
 * Builds a one-page temporary InDesign document sized to a table, copies the character that holds
 * the table into a frame filling that page, and writes the result in each format flagged in the
 * export mask. A document preset with the given name is created fresh on each call, used to create
 * the page, and deleted at the end. Several COM objects are released with FinalReleaseComObject
 * once their last use is done.
 */
using NLog;
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using InDesign;
using NLog.Fluent;



namespace ObleRel.Server
{
    static public partial class InddManager
    {
        /// <summary>
        /// The export flags combine with bitwise OR, so the default produces both PDF and JPG. Only
        /// character is copied into the new page; table supplies just the page size.
        /// </summary>
        public static void ExportTable(Document document, Table table, Character character, string fileName, idExport export = idExport.idPDF | idExport.idJPG, string preset = null, Export exportParameter = null)
        {

       

            InDesign.Application application = (InDesign.Application)document.Parent;



            //Calculate Size
            double desiredWidth = table.Width + (table.LeftBorderStrokeWeight + table.RightBorderStrokeWeight) / 2;
            double desiredHeight = table.Height + (table.TopBorderStrokeWeight + table.BottomBorderStrokeWeight) / 2;


            //Create Document Preset

            DocumentPreset documentPreset = null;
            //Check ob Preset existiert
     
            try
            {
                // An indexer lookup of a name that does not exist throws, so the catch only logs
                // and documentPreset stays null.
                documentPreset = application.DocumentPresets[preset];
            }
            catch
            {
                Log.Info($"Preset {preset} not found");
            }
            if(documentPreset != null)
            {
                // A preset already carrying this name is removed so the new preset can take the
                // name.
                documentPreset.Delete();
            }

            documentPreset = application.DocumentPresets.Add();


            documentPreset.ColumnCount = 1;
            documentPreset.Name = preset;
            documentPreset.ColumnGutter = 0;
            documentPreset.DocumentBleedBottomOffset = 0;
            documentPreset.DocumentBleedInsideOrLeftOffset = 0;
            documentPreset.DocumentBleedOutsideOrRightOffset = 0;
            documentPreset.DocumentBleedTopOffset = 0;
            documentPreset.Left = 0;


            // A square table, with equal height and width, falls through to landscape.
            if (desiredHeight > desiredWidth)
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

            // The page matches the computed table size exactly, with margins, bleed and slug all
            // set to zero above.
            documentPreset.PageHeight = desiredHeight;
            documentPreset.PageWidth = desiredWidth;


            // The new document is created from the preset just built, whatever its name.
            Document exportDocument = application.Documents.Add(true, documentPreset);
            // Units, ruler origin and zero point are copied from the source document so that
            // desiredWidth and desiredHeight, measured in its units, mean the same here.
            exportDocument.ViewPreferences.HorizontalMeasurementUnits = document.ViewPreferences.HorizontalMeasurementUnits;
            exportDocument.ViewPreferences.VerticalMeasurementUnits = document.ViewPreferences.VerticalMeasurementUnits;
            exportDocument.ViewPreferences.RulerOrigin = document.ViewPreferences.RulerOrigin;


            exportDocument.ZeroPoint = document.ZeroPoint;
            exportDocument.GuidePreferences.GuidesLocked = document.GuidePreferences.GuidesLocked;

            MarginPreference documentMargin = exportDocument.MarginPreferences;
            documentMargin.Left = 0;
            documentMargin.Right = 0;
            documentMargin.Top = 0;
            documentMargin.Bottom = 0;
            documentMargin.ColumnCount = 1;

            Marshal.FinalReleaseComObject(documentMargin);
            
            // es wird jetzt auf der ersten Seite ein Textrahmen erstellt, in diesen wird der Char kopiert und in der Größe angepasst

            TextFrame textFrame = exportDocument.TextFrames.Add(System.Type.Missing, idLocationOptions.idAtBeginning, exportDocument);

            // VisibleBounds is ordered top, left, bottom, right, so the frame spans the whole page
            // from the origin.
            var bounds = textFrame.VisibleBounds;
            bounds[0] = 0;
            bounds[1] = 0;
            bounds[2] = desiredHeight;
            bounds[3] = desiredWidth;
            textFrame.VisibleBounds = bounds;



            //copy character into the text frame

            Texts texts = textFrame.Texts;
            // The character is inserted at the start of the first text of the still empty frame.
            character.Duplicate(idLocationOptions.idAtBeginning, texts[1]);
            Marshal.FinalReleaseComObject(texts);
            
            // Adjust frame and page if the text overflows
            if (textFrame.Overflows)
            {
                // When the table is taller than the frame, the frame is grown, the page height is
                // set to the frame's new height, and the frame is moved to 0,0, since a new
                // double[2] holds two zeros.
                FitTextFrameVerticallyForTable(textFrame);


                bounds = textFrame.GeometricBounds;
                DocumentPreference documentPreference = exportDocument.DocumentPreferences;
                documentPreference.PageHeight = bounds[2] - bounds[0];
                textFrame.Move(new double[2]);
            }
           


            //Die Dateien exporten
            if ((idExport.idPDF & export) == idExport.idPDF)
            {
                // The PDF export takes the whole temporary document, while the other formats take
                // the frame.
                ExportItemToPdf(exportDocument, exportDocument, fileName, preset);
            }
            if ((idExport.idJPG & export) == idExport.idJPG)
            {
                ExportItemToJpg(document, textFrame, fileName, exportParameter: exportParameter);
            }
            if ((idExport.idPNG & export) == idExport.idPNG)
            {
                ExportItemToPng(document, textFrame, fileName, exportParameter: exportParameter);
            }
            if ((idExport.idIDMS & export) == idExport.idIDMS)
            {
                ExportItemToIdms(document, textFrame, fileName);
            }


            Marshal.FinalReleaseComObject(textFrame);

            //schliesst das Dokument ohne zu speichern
            exportDocument.Close(idSaveOptions.idNo);
            Marshal.FinalReleaseComObject(exportDocument);

            // The preset is deleted only after the document created from it has been closed.
            documentPreset.Delete();
            Marshal.FinalReleaseComObject(documentPreset);
        }

    }
}
