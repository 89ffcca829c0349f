using System;
using System.Runtime.InteropServices;

using System.Xml.Serialization;

using NLog;

using InDesign;

namespace ObleRel.Client
{
    public static partial class InddManager
    {
        /// <summary>
        /// Metodo usado para limpiar las propiedades ocultas del documento.
        /// </summary>
        /// <param name="document"></param>
        public static void CleanHiddenProperties(InDesign.Document document)
        {
            try
            {
                // SE LIMPIAN LAS PROPIEDADES OCULTAS DEL DOCUMENTO.
                document.Label = string.Empty;

                Pages pages;

                pages = document.Pages;

                int cantidad = pages.Count;

                // SE LIMPIAN LAS PROPIEDADES OCULTAS DE LAS PAGINAS.
                for (int i = 1; i <= cantidad; i++)
                {
                    pages[i].Label = string.Empty;
                }

                // SE LIMPIAN LAS PROPIEDADES OCULTAS DE LOS PAGEITEMS.
                dynamic pageItems = document.AllPageItems;
                cantidad = pageItems.Count;
                // InDesign collections are 1-based, so the loop runs from 1 through Count.
                for (int i = 1; i <= cantidad; i++)
                {
                    pageItems[i].Label = string.Empty;
                }

                Marshal.FinalReleaseComObject(pageItems);

                // SE LIMPIAN LAS PROPIEDADES OCULTAS DE LAS HISTORIAS.
                dynamic stories = document.Stories;
                cantidad = stories.Count;

                for (int i = 1; i <= cantidad; i++)
                {
                    stories[i].Label = string.Empty;
                }

                Marshal.FinalReleaseComObject(stories);

                // Pages is released last because it was read first and is not used by the later
                // loops.
                Marshal.FinalReleaseComObject(pages);
            }
            catch (Exception exception)
            {
                _log.ErrorException("Unable to clean the hidden properties", exception);
                // Rethrow so the caller still sees the failure after it has been logged.
                throw;
            }
        }

        /// <summary>
        /// Metodo usado para eliminar los pageItems que no tengan una pagina padre.
        /// </summary>
        /// <param name="document"></param>
        public static void CleanDocumentSpreads(InDesign.Document document)
        {
            InDesign.Spreads spreads;
            InDesign.Spread spread;
            InDesign.PageItems pageItems;
            InDesign.Layer layer;

            spreads = document.Spreads;

            int cantidadPaginas = spreads.Count;

            for (int i = 1; i <= cantidadPaginas; i++)
            {
                spread = spreads[i];
                pageItems = spread.PageItems;

                // Walk backwards because each Delete shifts the indexes of the items after it.
                for (int j = pageItems.Count; j > 0; j--)
                {
                    dynamic pageItem = pageItems[j];

                    // A null ParentPage means the item lies outside every page, on the pasteboard.
                    if (pageItem.ParentPage == null)
                    {
                        // A locked item cannot be deleted, so it is unlocked first.
                        if (pageItem.Locked)
                            pageItem.Locked = false;

                        if (pageItem.ItemLayer.Locked)
                        {
                            layer = pageItem.ItemLayer;
                            layer.Locked = false;
                            pageItem.Delete();
                            // Lock the layer again so its state is the same as before the delete.
                            layer.Locked = true;
                        }
                        else
                        {
                            pageItem.Delete();
                        }
                    }

                    // Release each item's proxy inside the loop so COM references do not pile up
                    // over large spreads.
                    Marshal.FinalReleaseComObject(pageItem);
                }
                Marshal.FinalReleaseComObject(pageItems);
                Marshal.FinalReleaseComObject(spread);
            }

            Marshal.FinalReleaseComObject(spreads);
        }

        /// <summary>
        /// Metodo usado para eliminar el master del documento.
        /// </summary>
        /// <param name="document"></param>
        public static void RemoveMasterSpread(InDesign.Document document)
        {
            // Se agrega el master por defecto
            document.MasterSpreads.Add(System.Reflection.Missing.Value);

            // Se eliminan los masters anteriores.
            for (int i = document.MasterSpreads.Count - 1; i > 0; i--)
            {
                // The new master is added last, so counting down from Count - 1 to 1 deletes every
                // older master and keeps the new one. With 3 masters, Add makes 4, and indexes 3,
                // 2 and 1 are deleted. Adding first means the document is never left without a
                // master.
                document.MasterSpreads[i].Delete();
            }
        }
    }
}
