using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.Win32;
using NLog;
using InDesign;
using System.Runtime.InteropServices;
using ObleRel;

namespace ObleRel.Client
{
    public static partial class InddManager
    {
        /// <summary>
        /// With forceOverride, styles that already exist are overwritten by the ones in the
        /// referent. Without it, only styles missing from the document are added. The four kinds
        /// are imported in a fixed order: paragraph, character, table, then cell.
        /// </summary>
        public static void UpdateStyles(Application application, Document document, string referentFileName, bool forceOverride = false)
        {
            try
            {
                // The check is made before any import, so a missing referent leaves the document
                // unchanged and raises an error to the caller.
                if (!File.Exists(referentFileName))
                {
                    string message = string.Format("The referent '{0}' does not exist", referentFileName);

                    _log.Error(message);

                    throw new Exception(message);
                }

                if (forceOverride)
                {
                    document.ImportStyles(idImportFormat.idParagraphStylesFormat, referentFileName, idGlobalClashResolutionStrategy.idLoadAllWithOverwrite);
                    document.ImportStyles(idImportFormat.idCharacterStylesFormat, referentFileName, idGlobalClashResolutionStrategy.idLoadAllWithOverwrite);
                    document.ImportStyles(idImportFormat.idTableStylesFormat, referentFileName, idGlobalClashResolutionStrategy.idLoadAllWithOverwrite);
                    document.ImportStyles(idImportFormat.idCellStylesFormat, referentFileName, idGlobalClashResolutionStrategy.idLoadAllWithOverwrite);
                }
                else
                {
                    //Should not load the styles if already exists. This will keep the current text intact.
                    document.ImportStyles(idImportFormat.idParagraphStylesFormat, referentFileName, idGlobalClashResolutionStrategy.idDoNotLoadTheStyle);
                    document.ImportStyles(idImportFormat.idCharacterStylesFormat, referentFileName, idGlobalClashResolutionStrategy.idDoNotLoadTheStyle);
                    document.ImportStyles(idImportFormat.idTableStylesFormat, referentFileName, idGlobalClashResolutionStrategy.idDoNotLoadTheStyle);
                    document.ImportStyles(idImportFormat.idCellStylesFormat, referentFileName, idGlobalClashResolutionStrategy.idDoNotLoadTheStyle);
                }
            }
            catch (Exception exception)
            {
                // The error is logged and then rethrown, so callers still see the failure.
                _log.ErrorException("Error while mergin the style", exception);

                throw;
            }
        }

        /// <summary>
        /// This will change all Paragraph styles starting with the oldName to an other paragraph
        /// style with the old name replace by the new name. Example StoryContent.Cover1 will be replaces
        /// by StoryContent.USA.Cover1, the styles keeps the same properties but has been renamed.
        /// If the source style exists with the same name as the target, the source is deleted and the target
        /// will take the text in output.
        /// In the case of a rename a XML node list can be use so it can update the content of the XML with a new style.
        /// </summary>
        public static void ReplaceParagraphStyle(Document document, string oldName, string newName, XmlNode xmlNode)
        {
            try
            {
                // This is a containment match, not an exact one, so every style whose name holds
                // oldName is picked up, for example both Cover1 and Cover10.
                List<ParagraphStyle> styles = GetParagraphStyles(document, oldName, false);

                if (styles.Count == 0)
                {
                    _log.Warn("Unable to change the paragraph style as the old paragraph style {0} is not found", oldName);

                    return;
                }

                foreach (ParagraphStyle style in styles)
                {
                    string styleName = style.Name;

                    // A style that already holds newName is a target of this rename, not a source.
                    if (styleName.Contains(newName, true, false))
                    {
                        continue;
                    }

                    // The third argument to this Replace overload comes from a helper outside the
                    // framework. The match is a substring one, so an oldName of "Cover1" turns
                    // "StoryContent.Cover1" into "StoryContent.USA.Cover1" when newName is
                    // "USA.Cover1".
                    string targetStyleName = styleName.Replace(oldName, newName, true, false);

                    List<ParagraphStyle> targetStyles = GetParagraphStyles(document, targetStyleName, true);

                    if (targetStyles.Count == 0)
                    {
                        style.Name = targetStyleName;

                        _log.Trace("ParagraphStyle '{0}' has been renamed to '{1}'", styleName, targetStyleName);
                    }
                    else
                    {
                        // The target name is already taken, so the source style is deleted and its
                        // text is moved to the existing target style. Renaming it instead would
                        // clash with the existing name.
                        style.Delete(targetStyles[0]);

                        _log.Trace("ParagraphStyle '{0}' has been replaced by '{1}'", styleName, targetStyleName);
                    }

                    // The XML p elements are updated even on the delete path, so they point to the
                    // style that now holds the text.
                    if (xmlNode != null)
                    {
                        foreach (XmlNode node in xmlNode.SelectNodes("//p[@style]"))
                        {
                            if (node.Attributes["style"].Value == styleName)
                            {
                                node.Attributes["style"].Value = targetStyleName;
                            }
                        }
                    }

                    // Each style in the list comes back from GetParagraphStyles still holding its
                    // COM reference, so every one is released here once it is no longer needed,
                    // except a target that is also in styles, released with them below.
                    targetStyles.ForEach(p => { if (!styles.Contains(p)) Marshal.FinalReleaseComObject(p); });
                    targetStyles.Clear();
                    targetStyles = null;
                }

                styles.ForEach(p => Marshal.FinalReleaseComObject(p));
                styles.Clear();
                styles = null;
            }
            catch (Exception exception)
            {
                _log.ErrorException(string.Format("Could not replace the paragraph {0} by {1}", oldName, newName), exception);
            }
        }

        public static void ReplaceParagraphStyle(XmlNode xmlNode, string oldName, string newName)
        {
            if (xmlNode == null)
            {
                _log.Warn("Unable to change the paragraph style as the xmlNode is null");

                return;
            }

            try
            {
                List<string> styles = GetParagraphStyles(xmlNode, oldName, "p", false);

                if (styles.Count == 0)
                {
                    _log.Warn("Unable to change the paragraph style as the old paragraph style {0} is not found", oldName);

                    return;
                }

                foreach (string styleName in styles)
                {
                    string targetStyleName = styleName.Replace(oldName, newName, true, false);

                    // A rename in the XML only happens if the target style already exists on some
                    // node of this type. When it is missing, the style is only logged and left as
                    // it is.
                    List<string> targetStyles = GetParagraphStyles(xmlNode, targetStyleName, "paragraph", true);

                    if (targetStyles.Count == 0)
                    {
                        _log.Warn("Unable to rename the paragraphStyle '{0}' in XML as '{1}' is not found", styleName, targetStyleName);
                    }
                    else
                    {
                        foreach (XmlNode node in xmlNode.SelectNodes("//p[@style]"))
                        {
                            if (node.Attributes["style"].Value == styleName)
                            {
                                node.Attributes["style"].Value = targetStyleName;
                            }
                        }

                        _log.Trace("ParagraphStyle '{0}' has been reanamed by '{1}'", styleName, targetStyleName);
                    }

                    targetStyles.Clear();
                    targetStyles = null;
                }

                styles.Clear();
                styles = null;
            }
            catch (Exception exception)
            {
                _log.ErrorException(string.Format("Could not replace the paragraph {0} by {1}", oldName, newName), exception);
            }
        }

        /// <summary>
        /// Walks the InDesign paragraph style collection, which is 1-based, so the loop runs from 1
        /// to Count inclusive. Styles that match are returned still live and the caller must
        /// release them; every style that does not match is released here at once.
        /// </summary>
        public static List<ParagraphStyle> GetParagraphStyles(Document document, string styleName, bool matchExact = true)
        {
            List<ParagraphStyle> list = new List<ParagraphStyle>();

            if (string.IsNullOrWhiteSpace(styleName))
                return list;

            int count = document.ParagraphStyles.Count;

            for (int i = 1; i <= count; ++i)
            {
                ParagraphStyle paragraphStyle = document.ParagraphStyles[i];

                bool matches = false;

                if (matchExact)
                {
                    matches = paragraphStyle.Name.Equals(styleName);
                }
                else
                {
                    matches = paragraphStyle.Name.Contains(styleName, true);
                }

                if (matches)
                {
                    _log.Trace(string.Format("ParagraphStyle '{0}' found.", paragraphStyle.Name));

                    list.Add(paragraphStyle);
                }
                else
                {
                    Marshal.FinalReleaseComObject(paragraphStyle);
                }
            }

            return list;
        }

        public static ParagraphStyle GetParagraphStyle(Document document, string styleName)
        {
            List<ParagraphStyle> styles = GetParagraphStyles(document, styleName, true);

            ParagraphStyle style = null;

            if (styles.Count > 0)
            {
                style = styles.First();
            }

            return style;
        }

        /// <summary>
        /// This returns each distinct style name only once. On an exact match it stops at the first
        /// hit, so the list then has at most one item.
        /// </summary>
        public static List<string> GetParagraphStyles(XmlNode xmlNode, string styleName, string nodeName, bool matchExact = true)
        {
            List<string> list = new List<string>();

            if (string.IsNullOrWhiteSpace(styleName))
                return list;

            var xmlNodeList = xmlNode.SelectNodes(string.Format("//{0}", nodeName));

            foreach (XmlNode node in xmlNodeList)
            {
                bool matches = false;

                // The match is made on the value of the style attribute. Every node of type
                // nodeName is checked, not only those that carry the attribute.
                string nodeStyleName = XML.GetAttribute("style", node);

                if (matchExact)
                {
                    matches = nodeStyleName.Equals(styleName);
                }
                else
                {
                    matches = nodeStyleName.Contains(styleName, true);
                }

                if (matches && !list.Contains(nodeStyleName))
                {
                    _log.Trace(string.Format("ParagraphStyle '{0}' found.", nodeStyleName));

                    list.Add(nodeStyleName);

                    //Exit as soon as the style is found
                    if (matchExact)
                    {
                        break;
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// This returns the matching collection item still alive, and the caller owns its COM
        /// reference. On a match the container itself is not released here; it is released only
        /// when no match is found.
        /// </summary>
        public static object GetStrokeStyle(Document document, string strokeStyleName)
        {
            if (string.IsNullOrEmpty(strokeStyleName))
                return null;

            var styleContainer = document.StrokeStyles;

            int count = styleContainer.Count;

            for (int i = 1; i <= count; ++i)
            {
                object strokeStyle = styleContainer[i];

                string name = null;

                // Items in the collection that are not StrokeStyle get an empty name, so they can
                // only ever match an empty target, and an empty target has already returned null
                // above.
                if (strokeStyle is StrokeStyle)
                {
                    name = (strokeStyle as StrokeStyle).Name;
                }
                else
                {
                    name = string.Empty;
                }

                if (string.Equals(name, strokeStyleName))
                {
                    return strokeStyle;
                }
                else
                {
                    Marshal.FinalReleaseComObject(strokeStyle);
                    strokeStyle = null;
                }
            }
            Marshal.FinalReleaseComObject(styleContainer);

            return null;
        }

        /// <summary>
        /// Both the align and the justified variants of each side map to the same name. Fully
        /// justified maps to "Justified", and any other value, for example justify to binding side,
        /// falls back to "Left".
        /// </summary>
        public static string GetJustification(idJustification justification)
        {
            switch (justification)
            {
                case idJustification.idRightAlign:
                case idJustification.idRightJustified:

                    return "Right";

                case idJustification.idCenterAlign:
                case idJustification.idCenterJustified:

                    return "Center";

                case idJustification.idLeftAlign:
                case idJustification.idLeftJustified:

                    return "Left";

                case idJustification.idFullyJustified:

                    return "Justified";

                default:
                    return "Left";
            }
        }

        /// <summary>
        /// Instantiate the current indd file and replace the referent styles
        /// with the colors used by the current file. This routine
        /// will reassign the colors of the referent with the current colors.
        /// </summary>
        /// <param name="colors">list of color to instanciate, list of 2 string, first is current and second is referent</param>
        public static void InstantiateColor(Application application, Document document, string currentFileName, string refrentFileName, List<Tuple<string, string>> colors)
        {
            if (colors == null)
            {
                _log.Warn("Unable to instantiate the colors, the colors variable is null");

                return;
            }

            if (colors.Count > 0)
            {
                Document temporaryDocument = null;

                try
                {
                    // The copy is placed next to the current file with "_temp.indd" added to the
                    // full name, for example a.indd becomes a.indd_temp.indd. Any earlier copy
                    // with that name is overwritten.
                    string temporaryFileName = string.Format("{0}_temp.indd", currentFileName);

                    File.Copy(currentFileName, temporaryFileName, true);

                    temporaryDocument = application.Open(temporaryFileName, true);

                    foreach (Tuple<string, string> color in colors)
                    {
                        // This condition is always true, because the current tuple matches itself,
                        // so every pair is processed.
                        if (colors.FindAll(c => c.Item2 == color.Item2).Count > 0)
                        {
                            //Bring the styles to the temp file
                            temporaryDocument.ImportStyles(idImportFormat.idParagraphStylesFormat, currentFileName, idGlobalClashResolutionStrategy.idDoNotLoadTheStyle);

                            //Replace the referent colors by the current for example 5505 Purple Ink Bookie, 28_G1_05_Pink_Ink
                            ReplaceSwatch(temporaryDocument, color.Item1, color.Item2);

                            //Do the paragraph styles of the current indd file
                            //Symantic styles are more pure for colors switch so for example the tags 
                            //of the XML is using the color 5505 Purple Ink Bookie the source and the 28_G1_05_Pink_Ink.
                            //This routine will replace the 5505 style by 28_G1_05_Pink_Ink. It will replace at the source, driving a content change.
                            ReplaceParagraphStyle(temporaryDocument, color.Item1, color.Item2, null);

                            //Import the paragraph styles to make them available in the working document.
                            //The copy is saved first, since the import reads the file.
                            temporaryDocument.Save(temporaryFileName);
                            document.ImportStyles(idImportFormat.idParagraphStylesFormat, temporaryFileName, idGlobalClashResolutionStrategy.idDoNotLoadTheStyle);
                        }
                    }
                }
                catch (Exception exception)
                {
                    _log.ErrorException("Unable to instantiate the colors", exception);
                }
                finally
                {
                    // The temporary document is closed without saving again and then released,
                    // even when a step above fails.
                    if (temporaryDocument != null)
                    {
                        temporaryDocument.Close(idSaveOptions.idNo, Type.Missing, Type.Missing, false);

                        Marshal.FinalReleaseComObject(temporaryDocument);
                    }
                }
            }
        }
    }
}
