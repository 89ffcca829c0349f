using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using ObleRel.Client;
using InDesign;
using NLog;

// ReSharper disable InconsistentNaming

namespace ObleRel.Server
{
    public static partial class InddManager
    {
        /// <summary>
        /// Subs set hidden properties as a string for a given SDFrame / Group / PageItem.
        /// </summary>
        /// <param name="item">Page item, group or collection of page items to tag</param>
        /// <param name="objectId">Id of the object from the server</param>
        /// <param name="objectName">Name of the object in client</param>
        /// <param name="isFixed">state of the object regarding the movement. True = non movable false = movable</param>
        public static void SetHiddenProperties(dynamic item, int objectId, string objectName, bool isFixed = false)
        {
            try
            {
                if (item is PageItems)
                {
                    // InDesign collections are indexed from 1, so the loop runs from 1 to Count
                    // inclusive.
                    for (int count = (int)item.Count, i = 1; i <= count; i++)
                    {
                        SetHiddenProperties(item[i], objectId, objectName, isFixed);
                    }
                }
                else if (item is Group)
                {
                    var subItems = item.PageItems;

                    for (int count = (int)subItems.Count, i = 1; i <= count; i++)
                    {
                        dynamic subItem = subItems[i];
                        SetHiddenProperties(subItem, objectId, objectName, isFixed);
                        // Each child proxy is released once its subtree is tagged; the group
                        // itself is left for the caller to release.
                        Marshal.FinalReleaseComObject(subItem);
                    }

                    Marshal.FinalReleaseComObject(subItems);
                }
                else
                {
                    // When the label yields no data, a fresh record is built, so the existing
                    // label content is replaced rather than merged.
                    EmbededInformation embededInformation = JsonHelper.JsonDeserialize<EmbededInformation>(GetJsonString(item.Label)) ?? new EmbededInformation();
                    embededInformation.ArticleId = objectId.ToString();
                    embededInformation.ObjectId = objectId;
                    embededInformation.ObjectName = objectName;
                    embededInformation.InddId = (int)item.Id;
                    // Locked and Fixed only accumulate: a true already stored in the label stays
                    // true, and passing isFixed = false never clears it.
                    embededInformation.Locked = isFixed || embededInformation.Locked;
                    embededInformation.Fixed = isFixed || embededInformation.Fixed;

                    item.Label = SetJsonString(JsonHelper.JsonSerializer(embededInformation));
                }
            }
            catch (Exception ex)
            {
                _log.ErrorException(String.Format("Unable to set the hidden properties with the id object {0} and name {1}", objectId, objectName), ex);
                // The error is logged and rethrown, so the caller still sees the failure.
                throw;
            }
        }
    }
}
