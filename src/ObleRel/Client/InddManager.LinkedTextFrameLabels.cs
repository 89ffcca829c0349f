/*
 * Rebuilds the threading between InDesign text frames from JSON metadata stored in each frame's
 * label behind a tag prefix. SetLinkedTextFrame scans every page's items and keeps the text frames
 * whose decoded label names a previous or next frame. It then sets each kept frame's NextTextFrame
 * to the kept frame whose PreviousTextFrame equals its NextTextFrame value. GetJsonString,
 * SetJsonString and IsMelodyItem strip, add and detect that prefix.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using InDesign;
using NLog;

#endregion

namespace ObleRel.Client
{
    public static partial class InddManager
    {
        public static void SetLinkedTextFrame(InDesign.Document document)
        {
            try
            {
                _log.Info("Linking TextFrame");

                var textFrames = new List<InDesign.TextFrame>();

                var pages = document.Pages;
                var nPages = pages.Count;
                // A single-page document returns here, so the pages collection is released now
                // because the release at the end is never reached.
                if (nPages.Equals(1))
                {
                    _log.Info("Only one page - nothing to link");
                    Marshal.FinalReleaseComObject(pages);
                    return;
                }
                // InDesign collections are 1-based, so indices run from 1 through Count inclusive.
                for (int i = 1; i <= nPages; i++)
                {
                    InDesign.Objects pageItems = pages[i].AllPageItems;
                    var nItems = pageItems.Count;

                    for (int j = 1; j <= nItems; j++)
                    {
                        var pageItem = pageItems[j];
                        if (pageItem is InDesign.TextFrame != true)
                        {
                            // Release com object
                            Marshal.FinalReleaseComObject(pageItem);
                        }
                        else
                        {
                            // A label without the prefix becomes an empty string, and a null
                            // result skips the item.
                            EmbededInformation embededInformation = JsonHelper.JsonDeserialize<EmbededInformation>(GetJsonString(pageItem.Label));
                            if (embededInformation == null) continue;

                            // Get all TextFrames that have embedded information
                            if (!string.IsNullOrEmpty(embededInformation.PreviousTextFrame) || !string.IsNullOrEmpty(embededInformation.NextTextFrame))
                            {
                                // Kept frames stay unreleased because the linking pass below still
                                // reads and writes them.
                                textFrames.Add((TextFrame)pageItem);
                                // Do not release com object
                            }
                        }
                    }

                    Marshal.FinalReleaseComObject(pageItems);
                }

                foreach (var textFrame in textFrames)
                {
                    var embededInformation = JsonHelper.JsonDeserialize<EmbededInformation>(GetJsonString(textFrame.Label));

                    // Linking NextTextFrame
                    if (!string.IsNullOrEmpty(embededInformation.NextTextFrame))
                    {
                        // Frame A with NextTextFrame "x" links to the first kept frame B whose
                        // PreviousTextFrame is "x". With no match, A is left unthreaded. Every
                        // candidate's label is decoded again for each comparison.
                        var nextTextFrame = textFrames.Where(
                            o => (JsonHelper.JsonDeserialize<EmbededInformation>(GetJsonString(o.Label))).PreviousTextFrame == embededInformation.NextTextFrame).FirstOrDefault();
                        if (nextTextFrame != null)
                        {
                            textFrame.NextTextFrame = nextTextFrame;
                        }
                    }
                }

                // Release com object
                textFrames.ForEach(t => Marshal.FinalReleaseComObject(t));
                textFrames.Clear();

                Marshal.FinalReleaseComObject(pages);
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so callers never see an exception, and links
                // set before the failure remain.
                _log.ErrorException("Could not link TextFrame", ex);
            }
        }

        public static string GetJsonString(string label)
        {
            // A label of the tag followed by JSON yields just the JSON text; any other label
            // yields an empty string.
            if (IsMelodyItem(label) == true)
                return label.Substring(MelodyDocumentTag.Length);
            return string.Empty;
        }

        public static string SetJsonString(string label)
        {
            // Produces the form that GetJsonString reverses.
            label = MelodyDocumentTag + label;
            return label;
        }

        public static bool IsMelodyItem(string label)
        {
            if (label.StartsWith(MelodyDocumentTag) == true)
                return true;
            return false;
        }
    }
}
