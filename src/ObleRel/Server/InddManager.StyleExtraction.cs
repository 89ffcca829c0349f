/*
 * Exports a document's paragraph and character styles as XML: a document root holding a paragraphs
 * and a characters element, with one child per style that carries the style name and the font
 * values returned by GetFontAttributes. An XmlWriter writes into an in-memory stream, which is
 * then rewound and parsed into an XmlDocument, and the file overload just saves that result. Each
 * COM style object and each style collection is released with FinalReleaseComObject once it has
 * been read.
 */
using System.Text;
using InDesign;
using NLog;
using System.IO;
using System.Diagnostics;
using System.Net.Mail;
using System.Xml;
using System.Xml.XPath;
using System.Drawing;
using System.Runtime.InteropServices;
using NLog.Config;
using NLog.Targets;
using System.Reflection.Emit;
using System.Security.Cryptography;
using ObleRel.Server.Structure;

namespace ObleRel.Server
{
    public static partial class InddManager
    {
        /// <summary>
        /// Builds the tree with the overload below and writes it to xmlFileName, replacing any
        /// existing file at that path.
        /// </summary>
        public static void ExtractStyle(Document document, string xmlFileName)
        {
            var doc = ExtractStyle(document);
            doc.Save(xmlFileName);
            doc = null;
        }

        public static XmlDocument ExtractStyle(Document document)
        {
            var doc = new XmlDocument();
            using (var stream = new MemoryStream())
            {
                // The writer must be disposed at the end of this block before the stream is
                // rewound, so that its buffered output reaches the stream. Encoding.Unicode writes
                // UTF-16 with a byte order mark, and Load uses that mark to read the text back.
                using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = Encoding.Unicode, Indent = true }))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement("document");

                    // Process all paragraph stles
                    writer.WriteStartElement("paragraphs");
                    var paragraphStyles = document.ParagraphStyles;
                    int count = paragraphStyles.Count;
                    // Indexes run from 1 through count inclusive. With zero styles the loop is
                    // skipped and the paragraphs element stays empty.
                    for (int i = 1; i <= count; i++)
                    {
                        ParagraphStyle paragraphStyle = paragraphStyles[i];

                        writer.WriteStartElement("paragraph");
                        writer.WriteAttributeString("style", paragraphStyle.Name);
                        var fontAttributes = GetFontAttributes(paragraphStyle);
                        writer.WriteAttributeString("fontColor", fontAttributes.ColorValue);
                        writer.WriteAttributeString("fontColorTint", fontAttributes.ColorTint.ToString());
                        // When Size is exactly this value, fontSize is written as an empty string.
                        // Otherwise ToString() formats the number with the current culture, so the
                        // decimal separator can differ between machines.
                        writer.WriteAttributeString("fontSize", fontAttributes.Size == 1.851876449e+009 ? string.Empty : fontAttributes.Size.ToString());
                        writer.WriteAttributeString("fontFamily", fontAttributes.Name);
                        writer.WriteAttributeString("fontStyle", fontAttributes.Style);
                        writer.WriteAttributeString("fontJustification", fontAttributes.Justification);
                        writer.WriteAttributeString("fontCapitalization", fontAttributes.Capitalization);
                        writer.WriteEndElement();

                        // Frees the style's COM wrapper once its values are written, so it is not
                        // held until garbage collection. The object must not be used after this
                        // call.
                        Marshal.FinalReleaseComObject(paragraphStyle);
                    }
                    // The collection is released only after the loop, because every item above was
                    // fetched through it.
                    Marshal.FinalReleaseComObject(paragraphStyles);
                    writer.WriteEndElement();

                    // Process all character stles
                    writer.WriteStartElement("characters");
                    var characterStyles = document.CharacterStyles;
                    count = characterStyles.Count;
                    for (int i = 1; i <= count; i++)
                    {
                        CharacterStyle characterStyle = characterStyles[i];

                        writer.WriteStartElement("character");
                        writer.WriteAttributeString("style", characterStyle.Name);
                        var fontAttributes = GetFontAttributes(characterStyle);
                        writer.WriteAttributeString("fontColor", fontAttributes.ColorValue);
                        writer.WriteAttributeString("fontColorTint", fontAttributes.ColorTint.ToString());
                        // Applies the same special-value check as the paragraph loop.
                        writer.WriteAttributeString("fontSize", fontAttributes.Size == 1.851876449e+009 ? string.Empty : fontAttributes.Size.ToString());
                        writer.WriteAttributeString("fontFamily", fontAttributes.Name);
                        writer.WriteAttributeString("fontStyle", fontAttributes.Style);
                        writer.WriteAttributeString("fontJustification", fontAttributes.Justification);
                        writer.WriteAttributeString("fontCapitalization", fontAttributes.Capitalization);
                        writer.WriteEndElement();

                        Marshal.FinalReleaseComObject(characterStyle);
                    }
                    Marshal.FinalReleaseComObject(characterStyles);
                    writer.WriteEndElement();

                    writer.WriteEndElement();
                    // WriteEndDocument would also close any elements that were still open.
                    writer.WriteEndDocument();
                }

                // Writing leaves the position at the end of the stream, and Load reads from the
                // current position, so the stream must be rewound first.
                stream.Seek(0, SeekOrigin.Begin);
                doc.Load(stream);
            }
            // The parsed document does not depend on the stream, which has already been disposed.
            return doc;
        }
    }
}
