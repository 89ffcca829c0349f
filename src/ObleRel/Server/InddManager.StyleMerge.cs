/*
 * Merges styles from a referent InDesign file into an open document, optionally pruning styles
 * that were not in the document beforehand and optionally updating the referent itself. MergeStyle
 * first requires the referent file to exist, then deletes every paragraph, character, table and
 * cell style group in the document. When removeUnused is set, it records the document's style
 * names, calls UpdateStyles, and afterwards deletes any style whose name is not in that record.
 * When updateReferent is set and fileName exists, it opens a copy of the referent, imports style
 * kinds whose counts differ from the document's, and writes an XML extract alongside it. Any
 * failure is logged and rethrown to the caller.
 */
using System.Collections.Generic;
using System.IO;
using System;
using InDesign;
using System.Runtime.InteropServices;
using NLog;

namespace ObleRel.Server
{
    public static partial class InddManager
    {
        public static void MergeStyle(Document document, string referentFileName, Application application, bool updateReferent = false, string fileName = null, bool removeUnused = false)
        {
            try
            {
                // Checking up front means a missing referent fails here with a logged message,
                // before any style group in the document is deleted.
                if (!File.Exists(referentFileName))
                {
                    var message = $"The referent '{referentFileName}' does not exist";
                    _log.Error(message);
                    throw new Exception(message);
                }

                ParagraphStyleGroups paragraphStyleGroups = document.ParagraphStyleGroups;
                int paragraphStyleGroupCount = paragraphStyleGroups.Count;
                // COM collections are 1-based, so this runs from Count down to 1; going backwards
                // keeps each remaining index valid after a deletion, e.g. with 3 groups it deletes
                // [3], [2], [1].
                for (int i = paragraphStyleGroupCount; i > 0; i--)
                {
                    paragraphStyleGroups[i].Delete();
                }

                // Releases the runtime wrapper for the collection now instead of waiting for
                // garbage collection; the same pattern follows each collection below.
                Marshal.FinalReleaseComObject(paragraphStyleGroups);


                CharacterStyleGroups characterStyleGroups = document.CharacterStyleGroups;
                int characterStyleGroupCount = characterStyleGroups.Count;
                for (int i = characterStyleGroupCount; i > 0; i--)
                {
                    characterStyleGroups[i].Delete();
                }

                Marshal.FinalReleaseComObject(characterStyleGroups);


                TableStyleGroups tableStyleGroups = document.TableStyleGroups;
                int tableStyleGroupCount = tableStyleGroups.Count;
                for (int i = tableStyleGroupCount; i > 0; i--)
                {
                    tableStyleGroups[i].Delete();
                }

                Marshal.FinalReleaseComObject(tableStyleGroups);


                CellStyleGroups cellStyleGroups = document.CellStyleGroups;
                int cellStyleGroupCount = cellStyleGroups.Count;
                for (int i = cellStyleGroupCount; i > 0; i--)
                {
                    cellStyleGroups[i].Delete();
                }

                Marshal.FinalReleaseComObject(cellStyleGroups);


                // The four lists stay empty unless removeUnused is true, and they are only read in
                // the pruning block, which checks the same flag.
                var paragraphsStyles = new List<string>();
                var charactersStyles = new List<string>();
                var tablesStyles = new List<string>();
                var cellsStyles = new List<string>();
                // The snapshot is taken after the groups are deleted and before UpdateStyles, so
                // it holds the names the document had just ahead of the merge.
                if (removeUnused)
                {
                    ParagraphStyles paragraphStyles = document.ParagraphStyles;
                    int paragraphStylesCount = paragraphStyles.Count;
                    for (int i = 1; i <= paragraphStylesCount; i++)
                    {
                        paragraphsStyles.Add(paragraphStyles[i].Name);
                    }

                    Marshal.FinalReleaseComObject(paragraphStyles);

                    CharacterStyles charStyles = document.CharacterStyles;
                    int charStylesCount = charStyles.Count;
                    for (int i = 1; i <= charStylesCount; i++)
                    {
                        charactersStyles.Add(charStyles[i].Name);
                    }

                    Marshal.FinalReleaseComObject(charStyles);

                    TableStyles tabStyles = document.TableStyles;
                    int tabStylesCount = tabStyles.Count;
                    for (int i = 1; i <= tabStylesCount; i++)
                    {
                        tablesStyles.Add(tabStyles[i].Name);
                    }

                    Marshal.FinalReleaseComObject(tabStyles);

                    CellStyles cellStyles = document.CellStyles;
                    int cellStylesCount = cellStyles.Count;
                    for (int i = 1; i <= cellStylesCount; i++)
                    {
                        cellsStyles.Add(cellStyles[i].Name);
                    }

                    Marshal.FinalReleaseComObject(cellStyles);
                }

                // Runs between the snapshot and the pruning, so any style present afterwards whose
                // name was not recorded is deleted when removeUnused is true.
                UpdateStyles(application, document, referentFileName, true);

                // File.Exists returns false for null, so with the default fileName of null this
                // block is skipped even when updateReferent is true.
                if (updateReferent && File.Exists(fileName))
                {
                    // Opened with idOpenCopy; changes reach the referent's own path only through
                    // the save-as in Close below.
                    Document referent = application.Open(referentFileName, true, idOpenOptions.idOpenCopy);
                    
                    // Only style counts per kind are compared, so a document and referent with
                    // equal counts but different names are treated as matching and the referent is
                    // not saved.
                    if (document.ParagraphStyles.Count != referent.ParagraphStyles.Count
                                        || document.CharacterStyles.Count != referent.CharacterStyles.Count
                                        || document.TableStyles.Count != referent.TableStyles.Count
                                        || document.CellStyles.Count != referent.CellStyles.Count)
                    {
                        if (document.ParagraphStyles.Count != referent.ParagraphStyles.Count)
                        {
                            // idDoNotLoadTheStyle skips styles from fileName whose names clash
                            // with existing ones, so the referent's own definitions are kept and
                            // only new names are added.
                            referent.ImportStyles(idImportFormat.idParagraphStylesFormat, fileName,
                                idGlobalClashResolutionStrategy.idDoNotLoadTheStyle);
                        }

                        if (document.CharacterStyles.Count != referent.CharacterStyles.Count)
                        {
                            referent.ImportStyles(idImportFormat.idCharacterStylesFormat, fileName,
                                idGlobalClashResolutionStrategy.idDoNotLoadTheStyle);
                        }

                        if (document.TableStyles.Count != referent.TableStyles.Count)
                        {
                            referent.ImportStyles(idImportFormat.idTableStylesFormat, fileName,
                                idGlobalClashResolutionStrategy.idDoNotLoadTheStyle);
                        }

                        if (document.CellStyles.Count != referent.CellStyles.Count)
                        {
                            referent.ImportStyles(idImportFormat.idCellStylesFormat, fileName,
                                idGlobalClashResolutionStrategy.idDoNotLoadTheStyle);
                        }

                        // The extract path is the referent path with its extension swapped, e.g.
                        // "lib/ref.indd" becomes "lib/ref.xml", and it is rewritten whenever the
                        // referent changes.
                        ExtractStyle(referent, Path.ChangeExtension(referentFileName, ".xml"));
                        // Saves the modified copy over referentFileName, so later calls read the
                        // updated styles.
                        referent.Close(idSaveOptions.idYes, referentFileName, Type.Missing, true);
                    }
                    else
                    {
                        // With matching counts the extract is written only when none exists yet,
                        // so an existing XML file is left untouched.
                        if (!File.Exists(Path.ChangeExtension(referentFileName, ".xml")))
                        {
                            ExtractStyle(referent, Path.ChangeExtension(referentFileName, ".xml"));
                        }

                        // Closes without saving because nothing was imported into the copy on this
                        // branch.
                        referent.Close(idSaveOptions.idNo, Type.Missing, Type.Missing, false);
                    }
                    Marshal.FinalReleaseComObject(referent);

                }

                // Styles whose names were not recorded before the merge are pruned.
                if (removeUnused)
                {
                    ParagraphStyles paragraphStyles = document.ParagraphStyles;
                    int paragraphStylesCount = paragraphStyles.Count;
                    // Iterates backwards for the same index-shift reason as the group deletions;
                    // names are compared with List.Contains, which is exact and case-sensitive.
                    for (int i = paragraphStylesCount; i > 0; i--)
                    {
                        if (!paragraphsStyles.Contains(paragraphStyles[i].Name))
                        {
                            paragraphStyles[i].Delete();
                        }
                    }

                    Marshal.FinalReleaseComObject(paragraphStyles);


                    TableStyles tableStyles = document.TableStyles;
                    int tableStylesCount = tableStyles.Count;
                    for (int i = tableStylesCount; i > 0; i--)
                    {
                        if (!tablesStyles.Contains(tableStyles[i].Name))
                        {
                            tableStyles[i].Delete();
                        }
                    }

                    Marshal.FinalReleaseComObject(tableStyles);

                    CharacterStyles charStyles = document.CharacterStyles;
                    // Count is read once when the loop starts, so deletions during the loop do not
                    // change where it begins.
                    for (int i = charStyles.Count; i > 0; i--)
                    {
                        if (!charactersStyles.Contains(charStyles[i].Name))
                        {
                            charStyles[i].Delete();
                        }
                    }

                    Marshal.FinalReleaseComObject(charStyles);

                    CellStyles cellStyles = document.CellStyles;
                    for (int i = cellStyles.Count; i > 0; i--)
                    {
                        if (!cellsStyles.Contains(cellStyles[i].Name))
                        {
                            cellStyles[i].Delete();
                        }
                    }

                    Marshal.FinalReleaseComObject(cellStyles);

                }

                // Empties and drops the name lists before returning; on an exception they are left
                // to the garbage collector.
                paragraphsStyles.Clear();
                paragraphsStyles = null;
                charactersStyles.Clear();
                charactersStyles = null;
                tablesStyles.Clear();
                tablesStyles = null;
                cellsStyles.Clear();
                cellsStyles = null;
            }
            catch (Exception ex)
            {
                _log.ErrorException("Error while mergin the style", ex);
                // A bare throw rethrows the original exception with its stack trace after it is
                // logged.
                throw;
            }
        }
    }
}
