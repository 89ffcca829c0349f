/*
 * Merges a referent InDesign file's styles into an open document through COM. The document's
 * paragraph, character, table and cell style groups are deleted first. When removeUnused is set,
 * the names of the styles left in each of those four collections are recorded before UpdateStyles
 * runs against the referent. With updateReferent, a copy of the referent is opened and receives
 * styles from fileName for each kind whose count differs from the document's; it is then saved
 * with an XML dump beside it. Finally, with removeUnused, styles whose names were not recorded are
 * deleted, and any exception is logged and rethrown to the caller.
 */
using System;
using System.IO;
using System.Reflection;
using NLog;
using InDesign;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace ObleRel.Client
{
	public static partial class InddManager
	{
		public static void MergeStyle(Document document, string referentFileName, Application application, bool updateReferent = false, string fileName = null, bool removeUnused = false)
		{
			try
			{
				// The missing-referent check runs before anything is deleted, so a bad path leaves
				// the document's styles untouched.
				if (!File.Exists(referentFileName))
				{
					var message = string.Format("The referent '{0}' does not exist", referentFileName);
					_log.Error(message);
					throw new Exception(message);
				}
				//Unload all styles
				var paragraphStyleGroups = document.ParagraphStyleGroups;
				// InDesign collections are 1-based and shrink on each Delete, so counting down
				// from Count to 1 deletes every group without skipping any.
				for (int i = paragraphStyleGroups.Count; i > 0; i--)
				{
					paragraphStyleGroups[i].Delete();
				}
				// Releasing the runtime wrapper drops its COM reference at once rather than at
				// garbage collection; the variable must not be used after this.
				Marshal.FinalReleaseComObject(paragraphStyleGroups);
				var characterStyleGroups = document.CharacterStyleGroups;
				for (int i = characterStyleGroups.Count; i > 0; i--)
				{
					characterStyleGroups[i].Delete();
				}
				Marshal.FinalReleaseComObject(characterStyleGroups);
				var tableStyleGroups = document.TableStyleGroups;
				for (int i = tableStyleGroups.Count; i > 0; i--)
				{
					tableStyleGroups[i].Delete();
				}
				Marshal.FinalReleaseComObject(tableStyleGroups);
				var cellStyleGroups = document.CellStyleGroups;
				for (int i = cellStyleGroups.Count; i > 0; i--)
				{
					cellStyleGroups[i].Delete();
				}
				Marshal.FinalReleaseComObject(cellStyleGroups);
				List<string> usedParagraphs = new List<string>();
				List<string> usedCharacters = new List<string>();
				List<string> usedTables = new List<string>();
				List<string> usedCells = new List<string>();
				//keep used if needed
				if (removeUnused)
				{
					var paragraphStyles = document.ParagraphStyles;
					var paragraphCount = paragraphStyles.Count;
					for (var i = 1; i <= paragraphCount; i++)
					{
						usedParagraphs.Add(paragraphStyles[i].Name);
					}
					Marshal.FinalReleaseComObject(paragraphStyles);
					var characterStyles = document.CharacterStyles;
					var characterCount = characterStyles.Count;
					for (var i = 1; i <= characterCount; i++)
					{
						usedCharacters.Add(characterStyles[i].Name);
					}
					Marshal.FinalReleaseComObject(characterStyles);
					var tableStyles = document.TableStyles;
					var tableCount = tableStyles.Count;
					for (var i = 1; i <= tableCount; i++)
					{
						usedTables.Add(tableStyles[i].Name);
					}
					Marshal.FinalReleaseComObject(tableStyles);
					var cellStyles = document.CellStyles;
					var cellCount = cellStyles.Count;
					for (var i = 1; i <= cellCount; i++)
					{
						usedCells.Add(cellStyles[i].Name);
					}
					Marshal.FinalReleaseComObject(cellStyles);
				}
				//Import all styles
				UpdateStyles(application, document, referentFileName, true);
				//check out the referent file
				if (updateReferent && File.Exists(fileName))
				{
					// idOpenCopy opens an untitled copy, which is why the later Close passes
					// referentFileName to save it back over the referent.
					Document referent = application.Open(referentFileName, true, idOpenOptions.idOpenCopy);
					//if some styles are missing, we update the referent
					if (document.ParagraphStyles.Count != referent.ParagraphStyles.Count ||
						document.CharacterStyles.Count != referent.CharacterStyles.Count ||
						document.TableStyles.Count != referent.TableStyles.Count ||
						document.CellStyles.Count != referent.CellStyles.Count)
					{
						if (document.ParagraphStyles.Count != referent.ParagraphStyles.Count)
						{
							// idDoNotLoadTheStyle keeps the referent's own style on a name clash,
							// so only names new to the referent are added from fileName.
							referent.ImportStyles(idImportFormat.idParagraphStylesFormat, fileName, idGlobalClashResolutionStrategy.idDoNotLoadTheStyle);
						}
						if (document.CharacterStyles.Count != referent.CharacterStyles.Count)
						{
							referent.ImportStyles(idImportFormat.idCharacterStylesFormat, fileName, idGlobalClashResolutionStrategy.idDoNotLoadTheStyle);
						}
						if (document.TableStyles.Count != referent.TableStyles.Count)
						{
							referent.ImportStyles(idImportFormat.idTableStylesFormat, fileName, idGlobalClashResolutionStrategy.idDoNotLoadTheStyle);
						}
						if (document.CellStyles.Count != referent.CellStyles.Count)
						{
							referent.ImportStyles(idImportFormat.idCellStylesFormat, fileName, idGlobalClashResolutionStrategy.idDoNotLoadTheStyle);
						}
						// The XML sits beside the referent with its extension swapped; for
						// example, styles/base.indd gives styles/base.xml.
						ExtractStyle(referent, Path.ChangeExtension(referentFileName, ".xml")); //record the xml file
						referent.Close(idSaveOptions.idYes, referentFileName, Missing.Value, true);
					}
					else
					{
						// When all four counts match, the referent is closed unsaved, and the XML
						// is written only if none exists yet.
						if (!File.Exists(Path.ChangeExtension(referentFileName, ".xml")))
						{
							ExtractStyle(referent, Path.ChangeExtension(referentFileName, ".xml")); //add the xml file
						}
						referent.Close(idSaveOptions.idNo);
					}
					Marshal.FinalReleaseComObject(referent);
				}
				
				// keep only used styles
				if (removeUnused)
				{
					var paragraphStyles = document.ParagraphStyles;
					var paragraphCount = paragraphStyles.Count;
					// Deleting from the end keeps the indices not yet visited stable. For example,
					// if the recorded names are {Body} and the collection now holds Body and Head,
					// Head is deleted and Body is kept.
					for (var i = paragraphCount; i > 0; i--)
					{
						if (!usedParagraphs.Contains(paragraphStyles[i].Name))
						{
							paragraphStyles[i].Delete();
						}
					}
					Marshal.FinalReleaseComObject(paragraphStyles);
					var tableStyles = document.TableStyles;
					var tableCount = tableStyles.Count;
					for (var i = tableCount; i > 0; i--)
					{
						if (!usedTables.Contains(tableStyles[i].Name))
						{
							tableStyles[i].Delete();
						}
					}
					Marshal.FinalReleaseComObject(tableStyles);
					var characterStyles = document.CharacterStyles;
					for (var i = characterStyles.Count; i > 0; i--)
					{
						if (!usedCharacters.Contains(characterStyles[i].Name))
						{
							characterStyles[i].Delete();
						}
					}
					Marshal.FinalReleaseComObject(characterStyles);
					var cellStyles = document.CellStyles;
					for (var i = cellStyles.Count; i > 0; i--)
					{
						if (!usedCells.Contains(cellStyles[i].Name))
						{
							cellStyles[i].Delete();
						}
					}
					Marshal.FinalReleaseComObject(cellStyles);
				}
				usedParagraphs.Clear();
				usedParagraphs = null;
				usedCharacters.Clear();
				usedCharacters = null;
				usedTables.Clear();
				usedTables = null;
				usedCells.Clear();
				usedCells = null;
			}
			catch (Exception ex)
			{
				_log.ErrorException("Error while mergin the style", ex);
				// A bare throw keeps the original stack trace for the caller.
				throw;
			}
		}
	}
}
