/*
 * Reads each paragraph style and then each character style of an InDesign document, writing one
 * element per style with its name and font attributes. The XML is written with an XmlWriter into a
 * MemoryStream, then rewound and loaded into an XmlDocument. That document is returned, or saved
 * to disk by the file overload. Each style, and both style collections, are released from COM as
 * soon as they have been written.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

namespace ObleRel.Client
{
    public static partial class InddManager
    {
        /// <summary>
        /// Builds the style XML with the overload below and saves it to the given path.
        /// </summary>
        public static void ExtractStyle(InDesign.Document document, string xmlFileName)
        {
            XmlDocument xmlDocument = ExtractStyle(document);
            xmlDocument.Save(xmlFileName);
            xmlDocument = null;
        }

        public static XmlDocument ExtractStyle(InDesign.Document document)
        {
            var xmlDocument = new XmlDocument();
            using (var stream = new MemoryStream())
            {
                // Disposing this writer at the end of the block flushes the buffered XML. The
                // stream stays open afterwards because CloseOutput is left at its default of
                // false, so it can still be read below.
                using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings
                {
                    Encoding = Encoding.Unicode,
                    Indent = true
                }))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement("document");


                    #region Paragraph Styles

                    writer.WriteStartElement("paragraphs");
                    var paragraphStyles = document.ParagraphStyles;
                    int paragraphCount = paragraphStyles.Count;
                    // Styles are read by index from 1 up to and including Count, so an empty
                    // collection yields an empty paragraphs element.
                    for (int cnt = 1; cnt <= paragraphCount; cnt++)
                    {
                        InDesign.ParagraphStyle paragraphStyle = paragraphStyles[cnt];
                        writer.WriteStartElement("paragraph");
                        writer.WriteAttributeString("style", paragraphStyle.Name);

                        var fontAttributes = GetFontAttributes(paragraphStyle);
                        writer.WriteAttributeString("fontColor", fontAttributes.ColorValue);
                        writer.WriteAttributeString("fontColorTint", fontAttributes.ColorTint.ToString());
                        // A Size of exactly 1851876449 is written as an empty fontSize attribute;
                        // any other size is written with ToString. For example, 12 becomes "12".
                        writer.WriteAttributeString("fontSize", fontAttributes.Size == 1851876449 ? string.Empty : fontAttributes.Size.ToString());
                        writer.WriteAttributeString("fontFamily", fontAttributes.Name);
                        writer.WriteAttributeString("fontStyle", fontAttributes.Style);
                        writer.WriteAttributeString("fontJustification", fontAttributes.Justification);
                        writer.WriteAttributeString("fontCapitalization", fontAttributes.Capitalization);

                        writer.WriteEndElement();

                        // Releasing the style here frees its COM wrapper on each pass instead of
                        // waiting for garbage collection, so the style must not be touched after
                        // this call.
                        Marshal.FinalReleaseComObject(paragraphStyle);
                    }
                    Marshal.FinalReleaseComObject(paragraphStyles);
                    writer.WriteEndElement();       // paragraphs

                    #endregion



                    #region Character Styles

                    writer.WriteStartElement("characters");
                    var characterStyles = document.CharacterStyles;
                    int characterCount = characterStyles.Count;
                    // Same shape as the paragraph loop, producing character elements under
                    // characters with the same attribute set and size rule.
                    for (int cnt = 1; cnt <= characterCount; cnt++)
                    {
                        InDesign.CharacterStyle characterStyle = characterStyles[cnt];
                        writer.WriteStartElement("character");
                        writer.WriteAttributeString("style", characterStyle.Name);

                        var fontAttributes = GetFontAttributes(characterStyle);
                        writer.WriteAttributeString("fontColor", fontAttributes.ColorValue);
                        writer.WriteAttributeString("fontColorTint", fontAttributes.ColorTint.ToString());
                        writer.WriteAttributeString("fontSize", fontAttributes.Size == 1851876449 ? string.Empty : fontAttributes.Size.ToString());
                        writer.WriteAttributeString("fontFamily", fontAttributes.Name);
                        writer.WriteAttributeString("fontStyle", fontAttributes.Style);
                        writer.WriteAttributeString("fontJustification", fontAttributes.Justification);
                        writer.WriteAttributeString("fontCapitalization", fontAttributes.Capitalization);
                        
                        writer.WriteEndElement();

                        Marshal.FinalReleaseComObject(characterStyle);
                    }
                    Marshal.FinalReleaseComObject(characterStyles);
                    writer.WriteEndElement();       // characters

                    #endregion



                    writer.WriteEndElement();       // document
                    writer.WriteEndDocument();
                }


                // Rewinds the stream; without this, Load would start reading at the end of the
                // written data and find no root element.
                stream.Seek(0, SeekOrigin.Begin);
                xmlDocument.Load(stream);
            }

            return xmlDocument;
        }
    }
}
