namespace ObleRel.Client
{
 using InDesign;
 using System;
 using System.Linq;
 using System.Runtime.InteropServices;
 using System.Reflection;
 using ObleRel;
 /// <summary>
 /// Compilation de méthode à utiliser pour InDesign
 /// </summary>
 public static partial class InddManager
 {
  #region Preflight

  /// <summary>
  /// Appliquer un preflight à un document
  /// </summary>
  /// <param name="application">Une application</param>
  /// <param name="document">Le document sur lequel appliquer</param>
  /// <param name="preflightName">Le nom du preflight.</param>
  /// <returns>Le résultat du preflight</returns>
  public static string CheckPreflight(Application application, Document document, string preflightName)
  {
   // Every failure is caught and returned as a message string rather than thrown, so callers
   // cannot tell an error text from real findings except by comparing strings.
   try
   {
    string result;
    try
    {
     _log.Info("using preflightProfile: '{0}'", preflightName);
     // Setting the working profile first means a bad profile name fails here with its own message,
     // before any preflight process is created.
     document.PreflightOptions.PreflightWorkingProfile = preflightName;
    }
    catch (Exception ex)
    {
     _log.ErrorException("Impossible de charger le preflight", ex);
     return "Impossible de charger le preflight";
    }

    PreflightProcesses preflightProcesses = application.PreflightProcesses;
    PreflightProcess preflightProcess = null;

    int count = preflightProcesses.Count;
    // InDesign COM collections are 1-based, so the loop runs from 1 to Count inclusive.
    for (int i = 1; i <= count; i++)
    {
     // An existing process for this document is reused; it checks against the working profile set
     // above, and its results are read once it has finished.
     if (preflightProcesses[i].TargetObject.Index == document.Index)
     {
      preflightProcess = preflightProcesses[i];

      break;
     }

     // Each non-matching item is released as soon as it is tested; the matched one is kept and
     // released after its results are read.
     Marshal.FinalReleaseComObject(preflightProcesses[i]);
    }

    if (preflightProcess == null)
    {
     // If no profile carries the name, null is passed as the profile.
     preflightProcess = preflightProcesses.Add(document, GetPreflightProfile(application, preflightName), Missing.Value);
     // Results are read only after the process has finished, otherwise ProcessResults may be
     // incomplete.
     preflightProcess.WaitForProcess(Missing.Value);
     result = preflightProcess.ProcessResults;
    }
    else
    {
     preflightProcess.WaitForProcess(Missing.Value);
     result = preflightProcess.ProcessResults;
    }

    Marshal.FinalReleaseComObject(preflightProcess);
    Marshal.FinalReleaseComObject(preflightProcesses);

    // InDesign reports a clean document as "None" with line breaks; this is mapped to an empty
    // string, so empty means no findings.
    if (result.Trim('\r', '\n').Equals("None"))
    {
     result = string.Empty;
    }

    return result;
   }
   catch (Exception ex)
   {
    _log.ErrorException("Impossible de processer le document en preflight", ex);
    return "Impossible de processer le document en preflight";
   }
  }


  /// <summary>
  /// Récupération d'un profil
  /// </summary>
  /// <param name="application">le logiciel InDesign</param>
  /// <param name="profileName">le nom du profil à récupérer</param>
  /// <returns>L'objet correspondant au profile lorsqu'il existe, null sinon.</returns>
  public static PreflightProfile GetPreflightProfile(Application application, string profileName)
  {
   // Returns null when the name is not found or when any COM call throws; the caller then owns the
   // returned object and must release it.
   PreflightProfile result = null;
   try
   {
    PreflightProfiles preflightProfiles = application.PreflightProfiles;
    int count = preflightProfiles.Count;
    for (int i = 1; i <= count; i++)
    {
     if (preflightProfiles[i].Name.Equals(profileName))
     {
      result = preflightProfiles[i];

      break;
     }

     Marshal.FinalReleaseComObject(preflightProfiles[i]);
    }
    Marshal.FinalReleaseComObject(preflightProfiles);
   }
   catch (Exception ex)
   {
    _log.WarnException("Unable to get the preflight profile", ex);
   }

   return result;
  }


  /// <summary>
  /// Insertion d'un fichier de profile de vérification de documents
  /// InDesign.
  /// </summary>
  /// <param name="application">le logiciel InDesign</param>
  /// <param name="profilePath">le chemin absolu du fichier do profil</param>
  /// <param name="profileName">le nom du profil</param>
  public static void InsertPreflightProfile(Application application, string profilePath, string profileName)
  {
   PreflightProfiles preflightProfiles = application.PreflightProfiles;

   PreflightProfile copyProfile = null;
   int count = preflightProfiles.Count;
   for (int i = 1; i <= count; i++)
   {
    if (preflightProfiles[i].Name.Equals(profileName))
    {
     copyProfile = preflightProfiles[i];
     break;
    }
    Marshal.FinalReleaseComObject(preflightProfiles[i]);
   }

   Marshal.FinalReleaseComObject(preflightProfiles);

   if (copyProfile != null)
   {
    // When the name already exists, the loaded file updates the existing profile in place, and the
    // temporary loaded copy is then deleted so only one profile keeps that name.
    PreflightProfile profile = application.LoadPreflightProfile(profilePath);
    copyProfile.Update(profile);
    copyProfile.Name = profileName;
    profile.Delete();
   }
   else
   {
    // For a new name, the loaded profile is renamed so later lookups by name find it.
    copyProfile = application.LoadPreflightProfile(profilePath);
    copyProfile.Name = profileName;
   }

   Marshal.FinalReleaseComObject(copyProfile);
  }

  /// <summary>
  /// Extraction du fichier de profile de vérification de documents
  /// InDesign
  /// </summary>
  /// <param name="application">le logiciel InDesign</param>
  /// <param name="profilePath">le chemin où fichier doit être extrait</param>
  /// <param name="profileName">le nom du profil devant être employé en vérification</param>
  public static void ExtractPreflightProfile(Application application, string profilePath, string profileName)
  {
   PreflightProfiles preflightProfiles = application.PreflightProfiles;

   int count = preflightProfiles.Count;
   for (int i = 1; i <= count; i++)
   {
    PreflightProfile preflightProfile = preflightProfiles[i];
    if (preflightProfile.Name.Equals(profileName))
    {
     // The target folder is created first because Save fails when the directory does not exist.
     IO.CreateDirectoryFromPathFile(profilePath);
     preflightProfile.Save(profilePath);
     Marshal.FinalReleaseComObject(preflightProfile);
     Marshal.FinalReleaseComObject(preflightProfiles);
     return;
    }

    Marshal.FinalReleaseComObject(preflightProfile);
   }

   Marshal.FinalReleaseComObject(preflightProfiles);

   _log.Warn("Unable to export the profile {0} as it not found", profileName);
  }

  #endregion

  /// <summary>
  /// Compare deux ensembles de Géometric Bounds.
  /// </summary>
  /// <param name="first">Le premier tableau</param>
  /// <param name="second">Le second tableau</param>
  /// <returns>True lorsque les valeurs des deux tableaux sont identiques.</returns>
  public static bool CompareGeometricBounds(object[] first, object[] second)
  {
   if (first.Length != second.Length)
   {
    return false;
   }

   for (int i = 0; i < first.Length; i++)
   {
    // Each element is unboxed as double, so any element that is not a boxed double throws
    // InvalidCastException; comparison is exact, with no tolerance.
    if ((double)first[i] != (double)second[i])
    {
     return false;
    }
   }

   return true;
  }
 }
}
