/*
 * Writes an embedded-information record into the label of each leaf page item reached from a
 * page-item collection or group, recursing through nested groups. Existing label JSON is read,
 * merged with the given ids and flags, and written back. Any failure is logged and rethrown.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using InDesign;

namespace ObleRel.Client
{
    public static partial class InddManager
    {
        public static void SetHiddenProperties([NotNull] dynamic item, int objectId, [NotNull] string objectName, bool isFixed = false)
        {
            try
            {
                // Both collections and groups are walked with 1-based indexes up to Count
                // inclusive.
                if (item is PageItems)
                    for (int ii = 1, count = item.Count; ii <= count; ii++)
                        SetHiddenProperties(
                            item[ii],
                            objectId,
                            objectName,
                            isFixed);
                else if (item is Group)
                {
                    var subItems = item.PageItems;
                    for (int ii = 1, count = subItems.Count; ii <= count; ii++)
                    {
                        var subItem = subItems[ii];
                        SetHiddenProperties(
                            subItem,
                            objectId,
                            objectName,
                            isFixed);
                        // Each group child's COM wrapper is released once its recursion ends.
                        Marshal.FinalReleaseComObject(subItem);
                    }

                    Marshal.FinalReleaseComObject(subItems);
                }
                else
                {
                    // When the label yields no record, a new one is used, so only the fields set
                    // below change on existing records.
                    var informations = (EmbededInformation)JsonHelper.JsonDeserialize<EmbededInformation>(GetJsonString(item.Label)) ??
                                       new EmbededInformation();
                    informations.ArticleId = objectId.ToString();
                    informations.ObjectId = objectId;
                    informations.ObjectName = objectName;
                    informations.InddId = item.Id;
                    // Locked and Fixed can only be switched on here; passing false keeps an
                    // earlier true.
                    informations.Locked = isFixed || informations.Locked;
                    informations.Fixed = isFixed || informations.Fixed;
                    item.Label = SetJsonString(JsonHelper.JsonSerializer(informations));
                }
            }
            catch (Exception ex)
            {
                _log.ErrorException(
                    string.Format("Unable to set the hidden properties with the id object {0} and name {1}", objectId,
                        objectName), ex);
                // Rethrowing after logging lets the caller still see the failure.
                throw;
            }
        }
    }
}
