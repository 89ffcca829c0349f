/*
 * Works on an InDesign document through COM. One method copies a page's overridable master items
 * onto the page. The other collects the text frames on every page and, for each frame whose thread
 * continues onto a different page, writes the next frame's Id into its JSON label. Labels are read
 * through GetJsonString and JsonHelper into an EmbededInformation object, changed, and written
 * back through SetJsonString. Both methods log any exception and do not rethrow it. COM
 * collections here are indexed from 1, and several collections and frames are released with
 * Marshal.FinalReleaseComObject once they are no longer needed.
 */
using System;
// ReSharper disable CheckNamespace
using NLog;
using InDesign;
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace ObleRel.Client
{
    public static partial class InddManager
    {
        /// <summary>
        /// Overrides all Page items.
        /// </summary>
        /// <param name="page">The page.</param>
        public static void OverrideAllItemToPage(Page page)
        {
            try
            {
                dynamic pageItems = page.MasterPageItems;
                // The loop runs from 1 to Count inclusive because the collection is 1-based; Count
                // is read again on each pass.
                for (var i = 1; i <= pageItems.Count; i++)
                {
                    // Only items whose AllowOverrides compares equal to true are overridden; all
                    // other items are skipped.
                    if (pageItems[i].AllowOverrides != true) continue;
                    pageItems[i].Override(page);
                }
                Marshal.FinalReleaseComObject(pageItems);
            }
            catch (Exception ex)
            {
                _log.ErrorException("Unable to override all item",ex);
            }
        }
        /// <summary>
        /// Stores in the labels of text frames the id of the linked text frame on another page.
        /// </summary>
        /// <param name="document">The document.</param>
        public static void GetLinkedTextFrame(Document document)
        {
            try
            {
                _log.Info("Unlinking TextFrame");
                var unlinkTextFrames = new List<TextFrame>();
                var allPages = document.Pages;
                var pageCount = allPages.Count;
                // A thread cannot cross pages in a one-page document, so the method releases the
                // Pages collection and returns early. With zero pages it falls through and the
                // page loop does not run.
                if (pageCount == 1)
                {
                    _log.Info("Only one page - nothing to unlink");
                    Marshal.FinalReleaseComObject(allPages);
                    return;
                }
                for (var j = 1; j <= pageCount; j++)
                {
                    dynamic pageItems = allPages[j].AllPageItems;
                    var pageItemCount = pageItems.Count;
                    for (var i = 1; i <= pageItemCount; i++)
                    {
                        dynamic pageItem = pageItems[i];
                        // Items that are not text frames are released at once; text frames are
                        // kept for the second pass.
                        if (!(pageItem is TextFrame))
                        {
                            Marshal.FinalReleaseComObject(pageItem);
                            continue;
                        }
                        // Only frames with a parent page are collected. A frame whose ParentPage
                        // is null is neither added nor released here.
                        if (pageItem.ParentPage != null) unlinkTextFrames.Add((TextFrame)pageItem);
                    }
                    Marshal.FinalReleaseComObject(pageItems);
                }
                TextFrame nextLinkedFrame = null;
                foreach (var textFrame in unlinkTextFrames)
                {
                    nextLinkedFrame = textFrame.NextTextFrame;
                    if (nextLinkedFrame == null)
                    {
                        continue;
                    }
                    _log.Debug("Item has next TextFrame");
                    // The frame is skipped when its next frame has no page or sits on the same
                    // page, compared by page Id. A frame on the page with Id 5 linked to one on
                    // the page with Id 7 goes on.
                    if (nextLinkedFrame.ParentPage == null || textFrame.ParentPage.Id == nextLinkedFrame.ParentPage.Id)
                    {
                        continue;
                    }
                    _log.Debug("Item and next do not have same Page");
                    var textId = nextLinkedFrame.Id.ToString();
                    // A frame with an empty label is skipped before anything is written, so
                    // neither frame's label changes.
                    if(string.IsNullOrEmpty(textFrame.Label))
                    {
                        _log.Debug("Item does not has label");
                        continue;
                    }
                    _log.Debug(string.Format("Item has Label {0}",textFrame.Label));
                    var embededInfo = JsonHelper.JsonDeserialize<EmbededInformation>(GetJsonString(textFrame.Label));
                    embededInfo.NextTextFrame = textId;
                    textFrame.Label = SetJsonString(JsonHelper.JsonSerializer(embededInfo));

                    // The next frame's label is rewritten only if it already holds text.
                    if (string.IsNullOrEmpty(nextLinkedFrame.Label))
                    {
                        _log.Debug("Linked item does not has label");
                        continue;
                    }
                    _log.Debug(string.Format("Linked item has Label {0}", nextLinkedFrame.Label));
                    embededInfo = JsonHelper.JsonDeserialize<EmbededInformation>(GetJsonString(nextLinkedFrame.Label));
                    embededInfo.PreviousTextFrame = textId;
                    nextLinkedFrame.Label = SetJsonString(JsonHelper.JsonSerializer(embededInfo));
                }
                // The collected frames are released only after the loop, because the list still
                // references them during it. A next frame on a page is one of them, so it is
                // released here too.
                unlinkTextFrames.ForEach(t => { Marshal.FinalReleaseComObject(t); });
                unlinkTextFrames.Clear();
                // nextLinkedFrame keeps only the value from the last iteration. If the last frame
                // had no next frame, nothing is released here.
                if (nextLinkedFrame != null)
                {
                    Marshal.FinalReleaseComObject(nextLinkedFrame);
                }
                Marshal.FinalReleaseComObject(allPages);
            }
            catch (Exception ex)
            {
                // Labels written before the failure stay changed, and the collected frames are not
                // released on this path.
                _log.ErrorException("Could not unlink TextFrame", ex);
            }
        }
    }
}
