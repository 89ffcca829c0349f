/*
 * Drives an InDesign application through COM: opens and closes documents and temporarily changes
 * their measurement settings. The application is created lazily when CurrentApplication is first
 * read, from a ProgID built from the "versionInDesign" app setting. Loading also switches
 * scripting to never interact while remembering the previous level. UnloadApplication puts that
 * level back and releases the COM object; the finalizer calls it too. SetPreferences returns a
 * snapshot that RollBackPreferences writes back, so the two are meant to bracket work on a
 * document.
 */
using NLog;
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using InDesign;
using System.Threading;
using System.Globalization;

namespace ObleRel.Client
{
	public class InddConnector
	{
		private Logger _log;
		private object _comObject;

		public Document CurrentDocument { get; set; }

		private idUserInteractionLevels _appUserInteract = idUserInteractionLevels.idNeverInteract;

		/// <summary>
		/// Client path configuration gived by the server application where the user is connected
		/// </summary>
		private string _inddConfiguration;

		/// <summary>
		/// Constructor for the InddConnector
		/// </summary>
		/// <param name="inddConfiguration">given by the server application</param>
		/// <param name="logger">the logger given to the dll</param>
		public InddConnector(string inddConfiguration, Logger logger)
		{
			// Sets the culture of the calling thread only, making number and date formatting on
			// that thread culture-independent.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			_log = logger ?? LogManager.GetLogger("Melody.InddConnector");

			// A null or empty configuration falls back to the fixed name "configuration_noport".
			if (string.IsNullOrEmpty(inddConfiguration))
			{
				_inddConfiguration = "configuration_noport";
			}
			else
			{
				_inddConfiguration = inddConfiguration;
			}
		}

		~InddConnector()
		{
			UnloadApplication();
		}

		#region ! GenerationInDesign !

		public const string NO_INSTANCE = "NO_INSTANCE";

		public const string NO_INSTANCE_CS6 = "NO_INSTANCE_CS6";

		public const string NO_INSTANCE_CC_2015 = "NO_INSTANCE_CC_2015";

		/// <summary>
		/// The application object used to do some interaction with InDesign
		/// </summary>
		public Application CurrentApplication
		{
			get
			{
				// Lazy creation; the result can still be null when the ProgID is not registered.
				if (_application == null)
				{
					LoadApplication();
				}
				return _application;
			}
			set { _application = value; }
		}

		private Application _application;

		public bool IsApplicationSet
		{
			get
			{
				return _application != null;
			}
		}

		public void LoadApplication()
		{
			// The version defaults to CS5; for example, a "versionInDesign" setting of "CS6" gives
			// the ProgID "InDesign.Application.CS6". Only the first value of that key is used.
			string version = "CS5";

			NameValueCollection appConfigurations = ConfigurationManager.AppSettings;
			string[] keys = appConfigurations.GetValues("versionInDesign");
			if (keys != null && keys.Length > 0 && !string.IsNullOrEmpty(keys[0]))
			{
				version = keys[0];
			}

			Type type = Type.GetTypeFromProgID("InDesign.Application." + version);
			if (type != null)
			{
				_comObject = Activator.CreateInstance(type);
				CurrentApplication = (Application) _comObject;
			}
			// No COM type was found, so nothing is loaded and the caller gets no error.
			if (_application == null)
			{
				return;
			}
			// idNeverInteract serves as the "not yet captured" marker, so only the first load
			// records the level. A later load would otherwise record the never-interact level this
			// method sets.
			if (_appUserInteract == idUserInteractionLevels.idNeverInteract)
			{
				_appUserInteract = this.CurrentApplication.ScriptPreferences.UserInteractionLevel;
			}
			this.CurrentApplication.ScriptPreferences.UserInteractionLevel = idUserInteractionLevels.idNeverInteract;

			type = null;
		}

		public void UnloadApplication(bool closeAllDocument = false)
		{
			if (closeAllDocument)
			{
				// Reading CurrentApplication here loads an application if none is set.
				if (CurrentApplication != null)
				{
					Documents docs = CurrentApplication.Documents;
					// Walks from the last index down to 1 so that closing a document does not
					// shift the indexes still to be visited.
					for (int i = docs.Count; i > 0; i--)
					{
						Document doc = docs[i];
						doc.Close(idSaveOptions.idNo);
					}

					docs = null;
				}
			}

			// Only an application still set gets its interaction level back; reading
			// CurrentApplication here would load a new one (as the finalizer did after an unload).
			if (IsApplicationSet)
				CurrentApplication.ScriptPreferences.UserInteractionLevel = _appUserInteract;
			CurrentApplication = null;
			if (_comObject != null)
			{
				// Releases every runtime reference to the COM object at once; the wrapper cannot
				// be used afterwards.
				Marshal.FinalReleaseComObject(_comObject);
				_comObject = null;
			}
		}

		public void CloseApplication(bool saveOnQuit = false)
		{
			if (saveOnQuit)
			{
				_log.Trace("Close Application by saving");
				CurrentApplication.Quit(idSaveOptions.idYes);
				CurrentApplication = null;
				return;
			}
			_log.Trace("Close Application without saving");
			CurrentApplication.Quit(idSaveOptions.idNo);
			// The application has quit, so neither a later call nor the finalizer may use it.
			CurrentApplication = null;
		}

		/// <summary>
		/// Used to load the document given in parameters in the application
		/// </summary>
		/// <param name="fileName">the path of the template</param>
		/// <returns>the Document object loaded</returns>
		public Document LoadDocument(string fileName, bool openCopy = false)
		{
			// With openCopy, InDesign opens a copy of the file, so the file on disk stays as it
			// was.
			Document doc;
			if (openCopy)
			{
				doc = CurrentApplication.Open(fileName, true, idOpenOptions.idOpenCopy);
			}
			else
			{
				doc = CurrentApplication.Open(fileName, true, idOpenOptions.idOpenOriginal);
			}

			return doc;
		}

		/// <summary>
		/// Used to close a document
		/// </summary>
		/// <param name="document">the Document object to close</param>
		/// <param name="saveOnClose"></param>
		/// <param name="fileName"></param>
		public void CloseDocument(Document document, bool saveOnClose = false, string fileName = null)
		{
			_log.Trace(string.Format("Close a document, saving : '{0}' with name : '{1}'", saveOnClose.ToString(), fileName));
			if (document != null)
			{
				if (saveOnClose)
				{
					if (!string.IsNullOrEmpty(fileName))
					{
						// Creates a missing target folder so the save has a directory to write
						// into; a bare file name has no directory part and skips this.
						string path = Path.GetDirectoryName(fileName);
						if (!string.IsNullOrEmpty(path) && !Directory.Exists(path))
						{
							Directory.CreateDirectory(path);
						}

						document.Close(idSaveOptions.idYes, fileName, Type.Missing, true);
					}
					else
					{
						// With no target name, a document whose Saved flag is set is saved over
						// its own FullName; any other document is closed and its changes are
						// dropped.
						if (document.Saved)
						{
							document.Close(idSaveOptions.idYes, document.FullName, Type.Missing, true);
						}
						else
						{
							document.Close(idSaveOptions.idNo);
						}
					}
				}
				else
				{
					document.Close(idSaveOptions.idNo, Missing.Value, Missing.Value, false);
				}

				// Releases the COM wrapper; the caller must not use document after this call.
				Marshal.FinalReleaseComObject(document);
			}
			else
			{
				_log.Trace("Document object is null");
			}
		}

		/// <summary>
		/// Snapshot of exactly the settings that SetPreferences overrides, in the form
		/// RollBackPreferences expects.
		/// </summary>
		public struct PreferencesDocument
		{
			public idMeasurementUnits DocHorizontalUnits;
			public idMeasurementUnits DocVerticalUnits;
			public idRulerOrigin DocRulerOrigine;
			public object ZeroPoint;
			public bool IsGuidesLocked;
		}

		/// <summary>
		/// Records the current units, ruler origin, zero point and guide lock, then forces
		/// millimetres, spread origin, zero point (0, 0) and unlocked guides. A null document
		/// changes nothing and gets a default snapshot.
		/// </summary>
		public PreferencesDocument SetPreferences(Document document)
		{
			PreferencesDocument backup = new PreferencesDocument();

			if (document != null)
			{
				backup.DocHorizontalUnits = document.ViewPreferences.HorizontalMeasurementUnits;
				backup.DocVerticalUnits = document.ViewPreferences.VerticalMeasurementUnits;
				backup.DocRulerOrigine = document.ViewPreferences.RulerOrigin;
				backup.ZeroPoint = document.ZeroPoint;
				backup.IsGuidesLocked = document.GuidePreferences.GuidesLocked;

				document.ViewPreferences.HorizontalMeasurementUnits = idMeasurementUnits.idMillimeters;
				document.ViewPreferences.VerticalMeasurementUnits = idMeasurementUnits.idMillimeters;
				document.ViewPreferences.RulerOrigin = idRulerOrigin.idSpreadOrigin;
				document.ZeroPoint = new Object[2] { 0, 0 };
				document.GuidePreferences.GuidesLocked = false;
			}

			return backup;
		}

		/// <summary>
		/// Writes each snapshot field back; a default snapshot from a null document would write
		/// default values.
		/// </summary>
		public void RollBackPreferences(Document document, PreferencesDocument preferences)
		{
			if (document != null)
			{
				document.ViewPreferences.HorizontalMeasurementUnits = preferences.DocHorizontalUnits;
				document.ViewPreferences.VerticalMeasurementUnits = preferences.DocVerticalUnits;
				document.ViewPreferences.RulerOrigin = preferences.DocRulerOrigine;
				document.ZeroPoint = preferences.ZeroPoint;
				document.GuidePreferences.GuidesLocked = preferences.IsGuidesLocked;
			}
		}

		private idMeasurementUnits _docHorizontalUnits;
		private idMeasurementUnits _docVerticalUnits;
		private idRulerOrigin _docRulerOrigine;
		private object _zeroPoint;

		#endregion
	}
}
