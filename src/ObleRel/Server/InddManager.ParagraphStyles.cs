/*
 * Manages styles in InDesign documents over COM and keeps an XML tree's paragraph style names in
 * step with them. UpdateStyles imports paragraph, character, table and cell styles from a referent
 * file. The two ReplaceParagraphStyle overloads find styles whose names contain an old fragment
 * and switch them to a name built by substituting a new fragment, one in the document and one only
 * in XML. The GetParagraphStyles overloads do the lookups for both. InstantiateColor runs swatch
 * and paragraph-style renames on a saved temporary copy and imports the results back. COM
 * references that are not returned are released with FinalReleaseComObject, so returned ones are
 * the caller's to release.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;
using XML = ObleRel.Client.XML;

namespace ObleRel.Server
{
  public static partial class InddManager
  {
    #region Change Storys Style
    /// <summary>
    /// Fails early with a logged exception when the referent file is missing, so no import runs
    /// against a bad path; every failure is logged again in the catch and rethrown to the caller.
    /// </summary>
    public static void UpdateStyles(InDesign.Application application, InDesign.Document document, string referentFileName, bool forceOverride = false)
    {
      try
      {
        if (!File.Exists(referentFileName))
        {
          string message = string.Format("The referent '{0}' does not exist", referentFileName);
          _log.Error(message);
          throw new Exception(message);
        }

        // With forceOverride the referent's definitions overwrite same-named styles already in the
        // document; otherwise clashing names keep the document's version and only styles the
        // document lacks are added.
        if (forceOverride == true) //Si c'est le modèle standard qui est utilisé, on veut être certains d'avoir la dernière version
        {
          document.ImportStyles(InDesign.idImportFormat.idParagraphStylesFormat, referentFileName, InDesign.idGlobalClashResolutionStrategy.idLoadAllWithOverwrite);
          document.ImportStyles(InDesign.idImportFormat.idCharacterStylesFormat, referentFileName, InDesign.idGlobalClashResolutionStrategy.idLoadAllWithOverwrite);
          document.ImportStyles(InDesign.idImportFormat.idTableStylesFormat, referentFileName, InDesign.idGlobalClashResolutionStrategy.idLoadAllWithOverwrite);
          document.ImportStyles(InDesign.idImportFormat.idCellStylesFormat, referentFileName, InDesign.idGlobalClashResolutionStrategy.idLoadAllWithOverwrite);
        }
        else
        {
          document.ImportStyles(InDesign.idImportFormat.idParagraphStylesFormat, referentFileName, InDesign.idGlobalClashResolutionStrategy.idDoNotLoadTheStyle);
          document.ImportStyles(InDesign.idImportFormat.idCharacterStylesFormat, referentFileName, InDesign.idGlobalClashResolutionStrategy.idDoNotLoadTheStyle);
          document.ImportStyles(InDesign.idImportFormat.idTableStylesFormat, referentFileName, InDesign.idGlobalClashResolutionStrategy.idDoNotLoadTheStyle);
          document.ImportStyles(InDesign.idImportFormat.idCellStylesFormat, referentFileName, InDesign.idGlobalClashResolutionStrategy.idDoNotLoadTheStyle);
        }
      }
      catch(Exception ex)
      {
        _log.ErrorException("Error while mergin the style", ex);
        throw;
      }
    }

    /// <summary>
    /// Styles are matched on any name containing oldName, not on the exact name. For oldName "Blue"
    /// and newName "Red", a style "Title Blue" becomes "Title Red". When "Title Red" already
    /// exists, "Title Blue" is deleted and its text is reassigned to the existing style, which
    /// merges the two. Errors are logged and swallowed, so earlier renames stay in effect.
    /// </summary>
    public static void ReplaceParagraphStyle(InDesign.Document document, string oldName, string newName, XmlNode xmlNode)
    {
      try
      {
        var paragraphStyles = InddManager.GetParagraphStyles(document, oldName, false);

        if(paragraphStyles.Count == 0)
        {
          _log.Warn("Unable to change the paragraph style as the old paragraph style {0} is not found", oldName);
          return;
        }

        foreach (var paragraphStyle in paragraphStyles)
        {
          var oldParagraphStyleName = paragraphStyle.Name;
          // A style that already holds newName is a target of this rename, not a source.
          if (oldParagraphStyleName.Contains(newName, true, false))
            continue;
          // The new name comes from the full old style name with the fragment substituted, so
          // prefixes and suffixes around oldName are kept.
          var newParagraphStyleName = oldParagraphStyleName.Replace(oldName, newName, true, false);
          // This lookup uses an exact match so that only a style with exactly the computed name
          // counts as an existing target.
          var paragraphStylesNew = InddManager.GetParagraphStyles(document, newParagraphStyleName, true);

          if(paragraphStylesNew.Count == 0)
          {
            paragraphStyle.Name = newParagraphStyleName;
            _log.Trace("ParagraphStyle '{0}' has been renamed to '{1}'", oldParagraphStyleName, newParagraphStyleName);
          }
          else
          {
            // InDesign's Delete takes the style that replaces the deleted one, so paragraphs
            // formatted with the old style keep a style after the merge.
            paragraphStyle.Delete(paragraphStylesNew[0]);
            _log.Trace("ParagraphStyle '{0}' has been replaced by '{1}'", oldParagraphStyleName, newParagraphStyleName);
          }

          // InstantiateColor passes null here, which skips the XML step and only changes the
          // document.
          if(xmlNode != null)
          {
            foreach (XmlNode pNode in xmlNode.SelectNodes("//p[@style]"))
            {
              // Only p elements whose style attribute equals the full old name are rewritten,
              // matching what was renamed or merged in the document.
              if (pNode.Attributes["style"].Value == oldParagraphStyleName)
              {
                pNode.Attributes["style"].Value = newParagraphStyleName;
              }
            }
          }

          // Styles found here are only read by name or passed to Delete, so each COM reference is
          // released inside the loop rather than held until the end, unless it is also one of
          // paragraphStyles, released with them below.
          paragraphStylesNew.ForEach(p => { if (!paragraphStyles.Contains(p)) Marshal.FinalReleaseComObject(p); });
          paragraphStylesNew.Clear();
          paragraphStylesNew = null;
        }

        // The matched styles stay alive through the loop because each iteration reads and renames
        // or deletes them, so they are only released once the loop has finished.
        paragraphStyles.ForEach(p => Marshal.FinalReleaseComObject(p));
        paragraphStyles.Clear();
        paragraphStyles = null;
      }
      catch (Exception ex) 
      {
        _log.ErrorException(String.Format("Could not replace the paragraph {0} by {1}", oldName, newName), ex);
      }
    }

    /// <summary>
    /// Renames style attributes only in XML. A new name is applied only when some paragraph element
    /// already declares it, which keeps p elements from pointing at a style that is not defined.
    /// For oldName "Blue", a p with style "Note Blue" becomes "Note Red" only if a paragraph
    /// element has style "Note Red".
    /// </summary>
    public static void ReplaceParagraphStyle(XmlNode xmlNode, string oldName, string newName)
    {
      if (xmlNode == null)
      {
        _log.Warn("Unable to change the paragraph style as the xmlNode is null");
        return;
      }

      try
      {
        // Non-exact search over p elements returns each distinct style value containing oldName
        // once, so every loop pass handles one name.
        var paragraphStyles = InddManager.GetParagraphStyles(xmlNode, oldName, "p", false);

        if (paragraphStyles.Count == 0)
        {
          _log.Warn("Unable to change the paragraph style as the old paragraph style {0} is not found", oldName);
          return;
        }

        foreach (var paragraphStyle in paragraphStyles)
        {
          var newParagraphStyleName = paragraphStyle.Replace(oldName, newName, true, false);
          // Checks against the paragraph elements, not the p elements, to confirm the target style
          // is declared.
          var paragraphStylesNew = InddManager.GetParagraphStyles(xmlNode, newParagraphStyleName, "paragraph", true);
          
          if (paragraphStylesNew.Count == 0)
          {
            _log.Warn("Unable to rename the paragraphStyle '{0}' in XML as '{1}' is not found", paragraphStyle, newParagraphStyleName);
          }
          else
          {
            foreach (XmlNode pNode in xmlNode.SelectNodes("//p[@style]"))
            {
              if (pNode.Attributes["style"].Value == paragraphStyle)
              {
                pNode.Attributes["style"].Value = newParagraphStyleName;
              }
            }
            _log.Trace("ParagraphStyle '{0}' has been reanamed by '{1}'", paragraphStyle, newParagraphStyleName);
          }

          paragraphStylesNew.Clear();
          paragraphStylesNew = null;
        }

        paragraphStyles.Clear();
        paragraphStyles = null;
      }
      catch (Exception ex) 
      {
        _log.ErrorException(String.Format("Could not replace the paragraph {0} by {1}", oldName, newName), ex);
      }
    }

    /// <summary>
    /// Empty or whitespace names return an empty list without touching the document. The collection
    /// is indexed from 1 to Count, as InDesign collections are. Styles that do not match are
    /// released at once, and matches go back as live COM objects.
    /// </summary>
    public static List<InDesign.ParagraphStyle> GetParagraphStyles(InDesign.Document document, string styleName, bool matchExact = true)
    {
      var paragraphStyleResult = new List<InDesign.ParagraphStyle>();

      if (string.IsNullOrWhiteSpace(styleName))
      {
        return paragraphStyleResult;
      }

      var count = document.ParagraphStyles.Count;
      for (var i = 1; i <= count; i++)
      {
        InDesign.ParagraphStyle paragraphStyle = document.ParagraphStyles[i];
        bool isMatch = false;
        if(matchExact)
        {
          isMatch = paragraphStyle.Name.Equals(styleName);
        }
        else
        {
          isMatch = paragraphStyle.Name.Contains(styleName, true, false);
        }
      
        if (isMatch)
        {
          _log.Trace(string.Format("ParagraphStyle '{0}' found.", paragraphStyle.Name));
          paragraphStyleResult.Add(paragraphStyle);
          continue;
        }

        Marshal.FinalReleaseComObject(paragraphStyle);
      }

      return paragraphStyleResult;
    }

    /// <summary>
    /// Returns the first exact match, or null when the name is empty or not found.
    /// </summary>
    public static InDesign.ParagraphStyle GetParagraphStyle(InDesign.Document document, string styleName)
    {
      var exactParagraphStyles = InddManager.GetParagraphStyles(document, styleName, true);
      InDesign.ParagraphStyle paragraphStyleResult = null;

      if(exactParagraphStyles.Count > 0)
      {
        paragraphStyleResult = exactParagraphStyles.First();
      }

      return paragraphStyleResult;
    }

    /// <summary>
    /// Reads the style attribute of each element named nodeName anywhere in the tree and collects
    /// distinct matching values. In exact mode the search stops at the first hit, so the list holds
    /// at most one name.
    /// </summary>
    public static List<string> GetParagraphStyles(XmlNode xmlNode, string styleName, string nodeName, bool matchExact = true)
    {
      var paragraphStyleResult = new List<string>();

      if (string.IsNullOrWhiteSpace(styleName))
      {
        return paragraphStyleResult;
      }

      foreach(XmlNode node in xmlNode.SelectNodes(string.Format("//{0}", nodeName)))
      {
        var isMatch = false;
        var paragraphStyleName = XML.GetAttribute("style", node);

        if(matchExact)
        {
          isMatch = paragraphStyleName.Equals(styleName);
        }
        else
        {
          isMatch = paragraphStyleName.Contains(styleName, true, false);
        }


        if (isMatch && !paragraphStyleResult.Contains(paragraphStyleName))
        {
          _log.Trace(string.Format("ParagraphStyle '{0}' found.", paragraphStyleName));
          paragraphStyleResult.Add(paragraphStyleName);

          if(matchExact)
          {
            break;
          }
        }
      }

      return paragraphStyleResult;
    }
    #endregion

    #region Graphic

    /// <summary>
    /// Returns object because entries of the stroke style collection are not all typed as
    /// StrokeStyle. The matching entry is returned unreleased, and each non-matching entry is
    /// released as the loop moves on.
    /// </summary>
    public static object GetStrokeStyle(InDesign.Document document, string strokeStyleName)
    {
      if (string.IsNullOrEmpty(strokeStyleName))
      {
        return null;
      }

      var strokeStyles = document.StrokeStyles;
      var count = strokeStyles.Count;

      for (var i = 1; i <= count; i++)
      {
        var strokeStyle = strokeStyles[i];
        var currentStrokeStyleName = default(string);
        // Entries that are not StrokeStyle compare as an empty name. Because an empty search name
        // returns null earlier, these entries can never match.
        if (strokeStyle is InDesign.StrokeStyle)
        {
          currentStrokeStyleName = (strokeStyle as InDesign.StrokeStyle).Name;
        }
        else
        {
          currentStrokeStyleName = string.Empty;
        }

        if (string.Equals(currentStrokeStyleName, strokeStyleName))
        {
          return strokeStyle;
        }

        Marshal.FinalReleaseComObject(strokeStyle);
        strokeStyle = null;
      }

      // The collection itself is released here, on the no-match path.
      Marshal.FinalReleaseComObject(strokeStyles);

      return null;
    }

    #endregion

    #region Table

    /// <summary>
    /// Maps an InDesign justification to a label by direction: aligned and justified variants of
    /// the same side share a label, so idCenterJustified gives "Center".
    /// </summary>
    public static string GetJustification(InDesign.idJustification justification)
    {
      string inDesignResult;
      switch (justification)
      {
        case InDesign.idJustification.idCenterAlign:
        case InDesign.idJustification.idCenterJustified:
          inDesignResult = "Center";
          break;
        case InDesign.idJustification.idLeftAlign:
        case InDesign.idJustification.idLeftJustified:
          inDesignResult = "Left";
          break;
        case InDesign.idJustification.idRightAlign:
        case InDesign.idJustification.idRightJustified:
          inDesignResult = "Right";
          break;
        // Only fully justified text yields "Justified"; every value not listed, such as
        // spine-relative alignment, falls to "Left".
        case InDesign.idJustification.idFullyJustified:
          inDesignResult = "Justified";
          break;
        default:
          inDesignResult = "Left";
          break;
      }

      return inDesignResult;
    }

    #endregion

    #region Masters

    /// <summary>
    /// Each tuple pairs a fragment to replace (Item1) with its replacement (Item2). The work runs
    /// on a copy so the open document never holds half-finished renames. Errors are logged and
    /// swallowed, and the temporary document is closed either way.
    /// </summary>
    public static void InstantiateColor(InDesign.Application application, InDesign.Document document, string currentFileName, string refrentFileName, List<Tuple<string, string>> colors)
    {
      if (colors == null)
      {
        _log.Warn("Unable to instantiate the colors, the colors variable is null");
        return;
      }

      if (colors.Count > 0)
      {
        InDesign.Document tempDocument = null;

        try
        {
          // The suffix is appended to the full file name, so "book.indd" gives
          // "book.indd_temp.indd". An existing copy is overwritten.
          var tempFileName = string.Format("{0}_temp.indd", currentFileName);
          File.Copy(currentFileName, tempFileName, true);
          tempDocument = application.Open(tempFileName, true, InDesign.idOpenOptions.idOpenOriginal);

          foreach (Tuple<string, string> color in colors)
          {
            if (colors.FindAll(c => c.Item2 == color.Item2).Count > 0)
            {
              //On va importer les styles et remplacer les noms de PS et Swatchs grâce au document temporaire.
              //On met le fichier original en cour de route pour pouvoir les rapatrier
              tempDocument.ImportStyles(InDesign.idImportFormat.idParagraphStylesFormat, currentFileName, InDesign.idGlobalClashResolutionStrategy.idDoNotLoadTheStyle);
              // Swatches are renamed before paragraph styles, so the styles are renamed after the
              // swatch change has been made.
              InddManager.ReplaceSwatch(tempDocument, color.Item1, color.Item2);
              InddManager.ReplaceParagraphStyle(tempDocument, color.Item1, color.Item2, null);

              //Et on importe les nouveaux styles dans le document principal, depuis le fichier enregistré.
              tempDocument.Save(tempFileName);
              // Since clashing names are not loaded, only newly named styles reach the main
              // document; existing ones keep their current definitions.
              document.ImportStyles(InDesign.idImportFormat.idParagraphStylesFormat, tempFileName, InDesign.idGlobalClashResolutionStrategy.idDoNotLoadTheStyle);
            }
          }
        }
        catch (Exception exception)
        {
          _log.ErrorException("Unable to instantiate the colors", exception);
        }
        finally
        {
          if (tempDocument != null)
          {
            // Closed with idNo, as the rename work was saved before each import; the finally block
            // runs even after the catch has logged an error.
            tempDocument.Close(InDesign.idSaveOptions.idNo, Missing.Value, Missing.Value, false);
            Marshal.FinalReleaseComObject(tempDocument);
          }
        }
      }
    }

    #endregion
  }
}
