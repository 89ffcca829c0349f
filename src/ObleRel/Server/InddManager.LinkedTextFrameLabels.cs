/*
 * Threads text frames across the pages of an InDesign document using JSON stored in each item's
 * label after a fixed tag prefix. SetLinkedTextFrame first collects the text frames whose label
 * names a previous or next frame, releasing the COM objects of the other items as it goes. It then
 * sets each collected frame's NextTextFrame to the frame whose previous-frame value matches its
 * next-frame value. GetJsonString and SetJsonString strip and add the tag, and IsMelodyItem checks
 * for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace ObleRel.Server
{
    public static partial class InddManager
    {
        public static void SetLinkedTextFrame(InDesign.Document document)
        {
            try
            {
                _log.Info("Linking TextFrame");
                var linkedTextFrames = new List<InDesign.TextFrame>();
                var pages = document.Pages;
                var pageCount = pages.Count;
                // A one-page document returns early, after releasing the pages collection.
                if (pageCount.Equals(1))
                {
                    _log.Info("Only one page - nothing to link");
                    Marshal.FinalReleaseComObject(pages);
                    return;
                }
                // InDesign collections are indexed from 1, so both loops run from 1 to Count
                // inclusive.
                for (int i = 1; i <= pageCount; ++i)
                {
                    InDesign.Objects pageItems = pages[i].AllPageItems;
                    var count = pageItems.Count;
                    for (var ii = 1; ii <= count; ++ii)
                    {
                        dynamic item = pageItems[ii];
                        if (!(item is InDesign.TextFrame))
                        {
                            Marshal.FinalReleaseComObject(item);
                            continue;
                        }

                        // An untagged label gives an empty string, and any null result here is
                        // released and skipped like a non-frame item.
                        EmbededInformation information = JsonHelper.JsonDeserialize<EmbededInformation>(GetJsonString(item.Label));
                        if (information == null)
                        {
                            Marshal.FinalReleaseComObject(item);
                            continue;
                        }
                        if (!String.IsNullOrEmpty(information.PreviousTextFrame) || !String.IsNullOrEmpty(information.NextTextFrame))
                        {
                            // Kept frames are not released yet, because the linking pass below
                            // still reads and writes them.
                            linkedTextFrames.Add((InDesign.TextFrame)item);
                        }
                        else
                        {
                            Marshal.FinalReleaseComObject(item);
                        }
                    }
                    Marshal.FinalReleaseComObject(pageItems);
                }
                foreach (var item in linkedTextFrames)
                {
                    // Labels are deserialized again on each pass rather than cached from the
                    // collection pass.
                    EmbededInformation currentInformation = JsonHelper.JsonDeserialize<EmbededInformation>(GetJsonString(item.Label));
                    if (String.IsNullOrEmpty(currentInformation.NextTextFrame))
                    {
                        continue;
                    }
                    // For example, a frame whose next value is "b" links to the first kept frame
                    // whose previous value is "b"; with no match it is left unthreaded.
                    var nextTextFrame = linkedTextFrames
                                            .Where(o => { return JsonHelper.JsonDeserialize<EmbededInformation>(GetJsonString(o.Label)).PreviousTextFrame == currentInformation.NextTextFrame; })
                                            .FirstOrDefault();
                    if (nextTextFrame != null)
                    {
                        item.NextTextFrame = nextTextFrame;
                    }
                }
                linkedTextFrames.ForEach(t => { Marshal.FinalReleaseComObject(t); });
                linkedTextFrames.Clear();
                Marshal.FinalReleaseComObject(pages);
            }
            catch (Exception e)
            {
                // Failures are logged and swallowed, so the caller never sees an exception.
                _log.ErrorException("Could not link TextFrame", e);
            }
        }

        public static string GetJsonString(string label)
        {
            if (IsMelodyItem(label))
            {
                // For example, the tag followed by "{...}" returns "{...}".
                return label.Substring(MelodyDocumentTag.Length);
            }
            return String.Empty;
        }

        public static string SetJsonString(string label)
        {
            // Produces the form that GetJsonString strips back to the JSON.
            label = MelodyDocumentTag + label;
            return label;
        }

        public static bool IsMelodyItem(string label)
        {
            if (label.StartsWith(InddManager.MelodyDocumentTag))
            {
                return true;
            }
            return false;
        }
    }
}
