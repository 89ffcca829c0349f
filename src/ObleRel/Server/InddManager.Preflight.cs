/*
 * Runs InDesign preflight checks through its COM object model. Profiles are found by name in the
 * application's profile collection, and can be loaded from or saved to files. CheckPreflight sets
 * the document's working profile, then reuses a preflight process already targeting the document
 * or starts one with the profile found by GetPreflightProfile. It waits for that process and
 * returns its result text. The lookups release the COM wrappers of entries that do not match the
 * name or document.
 */
using System;
using System.Linq;
using System.Reflection;

using ObleRel.Server;

using InDesign;

namespace ObleRel.Server {
	public static partial class InddManager {


		/// <summary>
		/// Returns the preflight result text, which is empty when InDesign reports "None". If
		/// setting the working profile or running the check throws, it returns a French error
		/// message instead.
		/// </summary>
		public static string CheckPreflight(Application application, Document document, string preflightName) {
			try {

				try {
					_log.Info("using preflightProfile: '{0}'", preflightName);
					document.PreflightOptions.PreflightWorkingProfile = preflightName;
				} catch (Exception ex) {
					_log.ErrorException("Impossible de charger le preflight", ex);
					return "Impossible de charger le preflight";
				}

				PreflightProcesses preflightProcesses = application.PreflightProcesses;
				PreflightProcess preflightProcess = null;
				int preflightProcessCount = preflightProcesses.Count;

				// The COM collections here are indexed from 1, so the loop runs from 1 to Count. A
				// process is matched to the document by comparing its target object's Index with
				// the document's Index.
				for (int i = 1; i <= preflightProcessCount; i++) {
					PreflightProcess currentProcess = preflightProcesses[i];
					if (currentProcess.TargetObject.Index == document.Index) {
						preflightProcess = currentProcess;
						break;
					}
					// Wrappers that do not match are released at once; the matched one is kept
					// until its results have been read.
					Marshal.FinalReleaseComObject(currentProcess);
				}

				string processResult;

				if (preflightProcess == null) {
					// GetPreflightProfile returns null when no profile has that name or its lookup
					// throws, and that value is passed to Add as it is.
					preflightProcess = preflightProcesses.Add(document, GetPreflightProfile(application, preflightName), Type.Missing);
					preflightProcess.WaitForProcess(Type.Missing);
					processResult = preflightProcess.ProcessResults;
				} else {
					// The existing process checks against the working profile set above; its
					// results are read once it has finished.
					preflightProcess.WaitForProcess(Type.Missing);
					processResult = preflightProcess.ProcessResults;
				}


				Marshal.FinalReleaseComObject(preflightProcess);
				Marshal.FinalReleaseComObject(preflightProcesses);
				// Example: a result of "None\r\n" trims to "None" and becomes an empty string, so
				// callers get nothing to report.
				if (processResult.Trim(new char[] { '\r', '\n' }).Equals("None")) {
					processResult = string.Empty;

				}
				return processResult;
			} catch (Exception ex) {

				_log.ErrorException("Impossible de processer le document en preflight", ex);
				return "Impossible de processer le document en preflight";
			}

		}

		/// <summary>
		/// The name match is exact and case-sensitive. It returns null when nothing matches or when
		/// COM access throws, logging only a warning in that case.
		/// </summary>
		public static PreflightProfile GetPreflightProfile(Application application, string profileName) {
			PreflightProfile preflightProfile = null;

			try {
				PreflightProfiles preflightProfiles = application.PreflightProfiles;
				int preflightProfileCount = preflightProfiles.Count;

				for (int j = 1; j <= preflightProfileCount; j++) {
					PreflightProfile currentProfile = preflightProfiles[j];
					if (currentProfile.Name.Equals(profileName)) {
						preflightProfile = currentProfile;
						break;
					}
					Marshal.FinalReleaseComObject(currentProfile);
				}
				Marshal.FinalReleaseComObject(preflightProfiles);
			} catch (Exception ex) {
				_log.WarnException("Unable to get the preflight profile", ex);
			}

			return preflightProfile;
		}
		public static void InsertPreflightProfile(Application application, string profilePath, string profileName) {

			PreflightProfiles preflightProfiles = application.PreflightProfiles;
			PreflightProfile preflightProfile = null;
			int preflightProfileCount = preflightProfiles.Count;

			for (int i = 1; i <= preflightProfileCount; i++) {
				PreflightProfile currentProfile = preflightProfiles[i];
				if (currentProfile.Name.Equals(profileName)) {
					preflightProfile = currentProfile;
					break;
				}
				Marshal.FinalReleaseComObject(currentProfile);
			}
			Marshal.FinalReleaseComObject(preflightProfiles);

			// When the name already exists, that profile takes its settings from the file and the
			// loaded copy is deleted afterwards, so the existing profile object is the one that
			// remains.
			if (preflightProfile != null) {
				PreflightProfile preflight = application.LoadPreflightProfile(profilePath);
				preflightProfile.Update(preflight);
				preflightProfile.Name = profileName;


				preflight.Delete();
			} else {
				// Otherwise the profile loaded from the file is simply renamed to profileName.
				preflightProfile = application.LoadPreflightProfile(profilePath);
				preflightProfile.Name = profileName;
			}

			Marshal.FinalReleaseComObject(preflightProfile);

		}

		/// <summary>
		/// Saves the first profile whose name matches to profilePath, creating the file's directory
		/// first. If no profile matches, it only logs a warning.
		/// </summary>
		public static void ExtractPreflightProfile(Application application, string profilePath, string profileName) {
			PreflightProfiles preflightProfiles = application.PreflightProfiles;
			int preflightProfileCount = preflightProfiles.Count;

			for (int j = 1; j <= preflightProfileCount; j++) {
				PreflightProfile preflightProfile = preflightProfiles[j];
				if (preflightProfile.Name.Equals(profileName)) {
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
		/// <summary>
		/// Compares the two arrays position by position with exact double equality, unboxing each
		/// element as double. Example: {0, 0, 10, 20} against {0, 0, 10, 20.0000001} returns false.
		/// </summary>
		public static bool CompareGeometricBounds(object[] first, object[] second) {

			if (first.Length != second.Length)
				return false;

			for (int i = 0; i < first.Length; i++) {
				if ((double)first[i] != (double)second[i])
					return false;
			}

			return true;
		}
	}
}
