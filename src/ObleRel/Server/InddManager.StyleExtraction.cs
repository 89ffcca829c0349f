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
        /// Saving goes through the in-memory document, so a failure while extracting means no file
        /// is written.
        /// </summary>
        public static void ExtractStyle(Document document, string xmlFileName)
        {
            var doc = ExtractStyle(document);
            doc.Save(xmlFileName);
            doc = null;
        }

        /// <summary>
        /// Builds a "document" root holding a "paragraphs" element and then a "characters" element,
        /// with one child per style in collection order. An empty collection still writes its
        /// container element.
        /// </summary>
        public static XmlDocument ExtractStyle(Document document)
        {
            var doc = new XmlDocument();
            using (var ms = new MemoryStream())
            {
                // The XML is written to memory as UTF-16 and then parsed back, so the caller gets
                // a loaded document rather than text.
                using (var xw = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = Encoding.Unicode, Indent = true }))
                {
                    xw.WriteStartDocument();
                    xw.WriteStartElement("document");

                    // Process all paragraph stles
                    xw.WriteStartElement("paragraphs");
                    var tmpParagraphs = document.ParagraphStyles;
                    int tmpCount = tmpParagraphs.Count;
                    // The style collections are indexed from 1 to Count inclusive, so starting at
                    // 0 or stopping before Count would break the loop or skip a style.
                    for (int i = 1; i <= tmpCount; i++)
                    {
                        ParagraphStyle tmpParagraph = tmpParagraphs[i];

                        xw.WriteStartElement("paragraph");
                        xw.WriteAttributeString("style", tmpParagraph.Name);
                        var tmpFontAttribut = GetFontAttributes(tmpParagraph);
                        xw.WriteAttributeString("fontColor", tmpFontAttribut.ColorValue);
                        xw.WriteAttributeString("fontColorTint", tmpFontAttribut.ColorTint.ToString());
                        // When the size equals this exact value the attribute is written as an
                        // empty string instead of the number. Both loops must keep the same check
                        // so the two element types stay consistent.
                        xw.WriteAttributeString("fontSize", tmpFontAttribut.Size == 1.851876449e+009 ? string.Empty : tmpFontAttribut.Size.ToString());
                        xw.WriteAttributeString("fontFamily", tmpFontAttribut.Name);
                        xw.WriteAttributeString("fontStyle", tmpFontAttribut.Style);
                        xw.WriteAttributeString("fontJustification", tmpFontAttribut.Justification);
                        xw.WriteAttributeString("fontCapitalization", tmpFontAttribut.Capitalization);
                        xw.WriteEndElement();

                        // Every property read from the style comes before this release, because
                        // the wrapper cannot be used once it has been freed.
                        Marshal.FinalReleaseComObject(tmpParagraph);
                    }
                    // The collection is released only after the loop, since every indexed access
                    // goes through it.
                    Marshal.FinalReleaseComObject(tmpParagraphs);
                    xw.WriteEndElement();

                    // Process all character stles
                    xw.WriteStartElement("characters");
                    var tmpCharacters = document.CharacterStyles;
                    tmpCount = tmpCharacters.Count;
                    for (int i = 1; i <= tmpCount; i++)
                    {
                        CharacterStyle tmpCharacter = tmpCharacters[i];

                        xw.WriteStartElement("character");
                        xw.WriteAttributeString("style", tmpCharacter.Name);
                        var tmpFontAttribut = GetFontAttributes(tmpCharacter);
                        xw.WriteAttributeString("fontColor", tmpFontAttribut.ColorValue);
                        xw.WriteAttributeString("fontColorTint", tmpFontAttribut.ColorTint.ToString());
                        xw.WriteAttributeString("fontSize", tmpFontAttribut.Size == 1.851876449e+009 ? string.Empty : tmpFontAttribut.Size.ToString());
                        xw.WriteAttributeString("fontFamily", tmpFontAttribut.Name);
                        xw.WriteAttributeString("fontStyle", tmpFontAttribut.Style);
                        xw.WriteAttributeString("fontJustification", tmpFontAttribut.Justification);
                        xw.WriteAttributeString("fontCapitalization", tmpFontAttribut.Capitalization);
                        xw.WriteEndElement();

                        Marshal.FinalReleaseComObject(tmpCharacter);
                    }
                    Marshal.FinalReleaseComObject(tmpCharacters);
                    xw.WriteEndElement();

                    xw.WriteEndElement();
                    xw.WriteEndDocument();
                }

                // The writer is disposed by this point, so all output is flushed; rewinding is
                // needed because writing left the stream position at the end and Load would
                // otherwise read nothing.
                ms.Seek(0, SeekOrigin.Begin);
                doc.Load(ms);
            }
            return doc;
        }
    }
}
