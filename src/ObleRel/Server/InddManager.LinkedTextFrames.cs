/*
 * Works on an InDesign document through its COM object model. One method turns master page items
 * into local overrides on a page. The other gathers the text frames that sit on a page, finds each
 * frame threaded to a frame on a different page, and writes the neighbouring frame's id into the
 * JSON kept in the frames' labels. Both methods log and swallow any exception, so callers get no
 * error signal.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using InDesign;
using NLog;
using System.Diagnostics;

namespace ObleRel.Server
{
    public static partial class InddManager
    {
        /// <summary>
        /// Each master page item that allows overrides becomes a local, editable copy on the given
        /// page. Items that disallow overrides stay as master items.
        /// </summary>
        public static void OverrideAllItemToPage(Page page)
        {
            try
            {
                dynamic pageItems = page.MasterPageItems;
                int pageCount = pageItems.Count;
                // The collection is read from 1 to Count, so with three items the loop reads
                // indexes 1, 2 and 3.
                for (int i = 1; i <= pageCount; i++)
                {
                    if (pageItems[i].AllowOverrides)
                    {
                        pageItems[i].Override(page);
                    }
                }
                Marshal.FinalReleaseComObject(pageItems);
            }
            catch (Exception e)
            {
                // The error is only logged, so any items overridden before the failure stay
                // overridden.
                _log.ErrorException("Unable to override all item",e);                   
            }
        }

        /// <summary>
        /// The threading between frames is left as it is, despite the log text; only the frames'
        /// labels are rewritten.
        /// </summary>
        public static void GetLinkedTextFrame(Document document)
        {
            try
            {
                _log.Info("Unlinking TextFrame");
                List<TextFrame> textFrames = new List<TextFrame>();
                Pages pages = document.Pages;
                int pageCount = pages.Count;
                // A single-page document cannot hold a frame threaded to another page, so the scan
                // is skipped.
                if (pageCount.Equals(1))
                {
                    _log.Info("Only one page - nothing to unlink");
                    Marshal.FinalReleaseComObject(pages);
                    return;
                }
                for (int p = 1; p <= pageCount; p++)
                {
                    dynamic pageItems = pages[p].AllPageItems;
                    int pageItemCount = pageItems.Count;
                    for (int j = 1; j <= pageItemCount; j++)
                    {
                        dynamic pageItem = pageItems[j];
                        // Items that are not text frames are released at once, since nothing later
                        // reads them.
                        if (!(pageItem is TextFrame))
                        {
                            Marshal.FinalReleaseComObject(pageItem);
                            continue;
                        }
                        // Text frames with no parent page are not collected and so never get their
                        // labels updated.
                        if (pageItem.ParentPage != null)
                        {
                            textFrames.Add(pageItem);
                        }
                    }
                    Marshal.FinalReleaseComObject(pageItems);
                }

                TextFrame nextTextFrame = null;
                foreach (TextFrame item in textFrames)
                {
                    nextTextFrame = item.NextTextFrame;
                    if (nextTextFrame == null)
                    {
                        continue;
                    }
                    _log.Debug("Item has next TextFrame");
                    /* 
                     * Chỉ Gửi thông tin nếu 2 cái ở các trang khác nhau
                     */
                    if (nextTextFrame.ParentPage != null && (item.ParentPage.Id != nextTextFrame.ParentPage.Id))
                    {
                        //Gửi hà chọc thông tin nextFrameID sang
                        _log.Debug("Item and next do not have same Page");
                        string nextFrameId = nextTextFrame.Id.ToString();
                        EmbededInformation textFrameInformation;
                        // A missing label on the first frame also skips the next frame's update,
                        // so a pair is written only when the first frame carries a label.
                        if (String.IsNullOrEmpty(item.Label))
                        {
                            _log.Debug("Item does not has label");
                            continue;
                        }
                        else
                        {
                            _log.Debug($"Item has Label {item.Label}");
                            // The label text goes through GetJsonString before it is deserialized
                            // and through SetJsonString after it is serialized, so the label keeps
                            // its outer form while only NextTextFrame changes.
                            textFrameInformation = JsonHelper.JsonDeserialize<EmbededInformation>(GetJsonString(item.Label));
                            textFrameInformation.NextTextFrame = nextFrameId;
                            item.Label = SetJsonString(JsonHelper.JsonSerializer(textFrameInformation));
                        }

                        // The next frame is written only when it already has a label of its own.
                        if (string.IsNullOrEmpty(nextTextFrame.Label))
                        {
                            _log.Debug("Linked item does not has label");
                            continue;
                        }
                        else
                        {
                            _log.Debug($"Linked item has Label {nextTextFrame.Label}");
                            textFrameInformation = JsonHelper.JsonDeserialize<EmbededInformation>(GetJsonString(nextTextFrame.Label));
                            textFrameInformation.PreviousTextFrame = nextFrameId;
                            nextTextFrame.Label = SetJsonString(JsonHelper.JsonSerializer(textFrameInformation));
                        }
                    }
                }
                // The collected frames are released only after the loop, because each one may
                // still be read as another frame's next frame; such a next frame is released here.
                textFrames.ForEach(t => {
                    Marshal.FinalReleaseComObject(t);
                });
                textFrames.Clear();
                if (nextTextFrame != null)
                {
                    Marshal.FinalReleaseComObject(nextTextFrame);
                }
                Marshal.FinalReleaseComObject(pages);
            }
            catch (Exception ex)
            {
                // A failure stops the scan of the remaining frames, and any labels already
                // rewritten stay changed.
                _log.ErrorException("Could not unlink TextFrame",ex);
            }
        }
    }
}
