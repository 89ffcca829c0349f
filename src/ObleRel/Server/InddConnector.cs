/*
 * Manages a COM connection to an InDesign Server application together with document open, close
 * and preference handling. The CurrentApplication getter connects lazily through LoadApplication.
 * That method creates the application from a ProgID for the three NO_INSTANCE names, or binds any
 * other configuration string as a moniker, then applies millimetre units, spread origin, unlocked
 * guides and link checks to the application. SetPreferences and RollBackPreferences are meant to
 * be used as a pair around work on one document. They capture its view settings, force the
 * defaults, and later restore what was captured. UnloadApplication drops the application and
 * releases any moniker-bound object, and the finalizer calls it.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using InDesign;
using NLog;
using System.Threading;
using System.Globalization;

namespace ObleRel.Server
{
    public class InddConnector
  	{
        #region Constants
  	    /// <summary>
  	    /// These names select the ProgID path in LoadApplication. Every other configuration string
  	    /// is treated as a moniker.
  	    /// </summary>
  	    public const string NO_INSTANCE = "NO_INSTANCE";
        public const string NO_INSTANCE_CS6 = "NO_INSTANCE_CS6";
        public const string NO_INSTANCE_CC_2015 = "NO_INSTANCE_CC_2015";
        #endregion

        #region Private Attributes
        private Logger       _log;
        /// <summary>
        /// Set only on the moniker path, so only that object is released by UnloadApplication.
        /// </summary>
        private object       _comObject; 
        private string       _inddConfiguration;
        private InDesign.Application        _application;
        private idMeasurementUnits       _docHorizontalUnits;
        private idMeasurementUnits       _docVerticalUnits;
        private idRulerOrigin            _docRulerOrigine;
        private object                   _zeroPoint;
        #endregion

        #region Public Properties
        public Document CurrentDocument
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// A null or empty configuration falls back to "configuration_noport", which is not one of
        /// the constants and so is bound as a moniker.
        /// </summary>
        public InddConnector(string inddConfiguration, Logger logger)
		{
            // Changes the culture of the whole calling thread, not just this object, and the
            // change persists after construction.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            _log = logger ?? LogManager.GetLogger("Melody.InddConnector");
            if (string.IsNullOrEmpty(inddConfiguration))
                _inddConfiguration = "configuration_noport";
            else _inddConfiguration = inddConfiguration;
		}

        /// <summary>
        /// Calls UnloadApplication with closeAllDocument false, so open documents are left as they
        /// are and the lazy getter is not evaluated.
        /// </summary>
        ~InddConnector()
        {
            UnloadApplication();
        }

		#region Public Methods
        
        /// <summary>
        /// The getter connects on first use. If loading throws, the field stays null, so the next
        /// access tries again. The setter assigns the field without connecting.
        /// </summary>
        public InDesign.Application CurrentApplication
        {
            get
            {
                if (_application == null)
                {
                    LoadApplication();
                }
                return _application;
            }
            set { _application = value; }
        }

        /// <summary>
        /// Reads the field directly, so checking this never starts a connection.
        /// </summary>
        public bool IsApplicationSet
        {
            get
            {
                return !(_application == null);
            }
        }

	    /// <summary>
	    /// Maps the configuration to a ProgID: NO_INSTANCE_CC_2015 gives
	    /// "InDesignServer.Application.CC.2015", and NO_INSTANCE or NO_INSTANCE_CS6 gives
	    /// "InDesignServer.Application.CS6". On any failure the application is cleared, the error
	    /// is logged and the exception is rethrown, so the preference setup below runs only after a
	    /// successful connection.
	    /// </summary>
	    public void LoadApplication()
        {
            try
            {
                _log.Trace(string.Format("Loading InDesign Server with config : {0}", _inddConfiguration));
                var version = string.Empty;
                switch (_inddConfiguration)
                {
                    case NO_INSTANCE_CC_2015:
	                    version = "CC.2015";
	                    break;
                    case NO_INSTANCE:
                    case NO_INSTANCE_CS6:
	                    version = "CS6";
	                    break;
                }

                if (!string.IsNullOrEmpty(version))
                {
                	var nameProg = "InDesignServer" + ".Application." + version;
                	_log.Trace(string.Format("Loading InDesign application '{0}'", nameProg));
                	Type type = Type.GetTypeFromProgID(nameProg);
					if (type != null)
					{
						CurrentApplication = (InDesign.Application)Activator.CreateInstance(type);
					}
					else
					{
						// An unregistered ProgID is a failed connection too; left unset, the
						// getter below would load again without end.
						throw new COMException(string.Format("'{0}' is not registered", nameProg));
					}
                }
                else
                {                
                    // The bound object is also kept in _comObject so that UnloadApplication can
                    // release it.
                    _comObject = Marshal.BindToMoniker(_inddConfiguration);
                    CurrentApplication = (InDesign.Application)_comObject;
                }
            }
            catch (COMException comException)
            {
                _log.Error("Could not connect to InDesign Server configuration: " + _inddConfiguration);
                _log.Error("Exception: " + comException.ErrorCode + " : " + comException.ToString());
                CurrentApplication = null;
                throw;
            }
            catch (Exception generalException)
            {
                _log.Error("Exception: " + generalException.ToString());
                CurrentApplication = null;
                throw;
            }

            // set preferences configuration
            CurrentApplication.ViewPreferences.HorizontalMeasurementUnits = idMeasurementUnits.idMillimeters;
            // These application-wide defaults match the ones SetPreferences later forces on each
            // document.
            CurrentApplication.ViewPreferences.VerticalMeasurementUnits = idMeasurementUnits.idMillimeters;
            CurrentApplication.ViewPreferences.RulerOrigin = idRulerOrigin.idSpreadOrigin;
            CurrentApplication.GuidePreferences.GuidesLocked = false;

            CurrentApplication.LinkingPreferences.CheckLinksAtOpen = true;
            CurrentApplication.LinkingPreferences.FindMissingLinksAtOpen = true;
        }

        public void UnloadApplication(bool closeAllDocument = false)
        {
            // With closeAllDocument true and no application loaded, evaluating CurrentApplication
            // first loads one.
            if (closeAllDocument && CurrentApplication != null)
            {
                var documents = CurrentApplication.Documents;
                // Closes without saving, from the last index down to 1: the collection is 1-based,
                // and counting down keeps the remaining indexes valid as documents are removed.
                for (var i = documents.Count; i > 0; i--) ((Document)documents[i]).Close(idSaveOptions.idNo);

                documents = null;
            }

        	// Only clears the reference. Only the moniker-bound object is explicitly released
        	// below.
        	CurrentApplication = null;
            if (_comObject != null)
            {
                Marshal.FinalReleaseComObject(_comObject);
                _comObject = null;
            }
        }

	    /// <summary>
	    /// Goes through the lazy getter, so with no application loaded one is connected first and
	    /// then quit. _application is not cleared afterwards.
	    /// </summary>
	    public void CloseApplication(bool saveOnQuit = false)
        {
            if (saveOnQuit)
            {
                _log.Trace("Close Application by saving");
                CurrentApplication.Quit(idSaveOptions.idYes);
            }
            else
            {
                _log.Trace("Close Application without saving");
                CurrentApplication.Quit(idSaveOptions.idNo);
            }
        }

        /// <summary>
        /// openCopy selects idOpenCopy instead of idOpenOriginal. The opened document is returned
        /// but not stored in CurrentDocument.
        /// </summary>
        public Document LoadDocument(string fileName, bool openCopy = false)
        {
            Document currentDocument;
            if (openCopy)
                currentDocument = (Document)CurrentApplication.Open(fileName, true, idOpenOptions.idOpenCopy);
            else
                currentDocument = (Document)CurrentApplication.Open(fileName, true, idOpenOptions.idOpenOriginal);
            return currentDocument;
        }

        /// <summary>
        /// With saveOnClose and a file name, the document is saved under that name, after its
        /// folder is created. With saveOnClose and no name, it is saved to its own FullName only
        /// when Saved is true, and otherwise closed unsaved. Without saveOnClose it is always
        /// closed unsaved. A null document is only logged.
        /// </summary>
        public void CloseDocument(Document document, bool saveOnClose = false, string fileName = null)
        {
            _log.Trace(string.Format("Close a document, saving : '{0}' with name : '{1}'", saveOnClose.ToString(), fileName));
            if (document != null)
            {
                if (saveOnClose)
                {
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        var folderPath = System.IO.Path.GetDirectoryName(fileName);
                        // Saving under a new name needs the folder to exist; a bare file name has
                        // none to create.
                        if (!string.IsNullOrEmpty(folderPath) && !Directory.Exists(folderPath))
                            Directory.CreateDirectory(folderPath);
                        document.Close(idSaveOptions.idYes, fileName);
                    }
                    else
                    {
                        if (document.Saved)
                            document.Close(idSaveOptions.idYes, document.FullName);
                        else
                            document.Close(idSaveOptions.idNo);
                    }
                }
                else
                    document.Close(idSaveOptions.idNo);

                // Releases every runtime reference to the COM document, so no other variable
                // holding it can be used afterwards.
                Marshal.FinalReleaseComObject(document);
            }
            else
                _log.Trace("Document object is null");
        }

        /// <summary>
        /// Return active document configuration parameters and apply the default setup
        /// </summary>
        public PreferencesDocument SetPreferences(Document document)
        {
            // For a null document the returned struct keeps default values, with a null ZeroPoint,
            // and nothing is changed.
            var prefDoc = new PreferencesDocument();
            if (document != null)
            {
                prefDoc.DocHorizontalUnits = document.ViewPreferences.HorizontalMeasurementUnits;
                prefDoc.DocVerticalUnits = document.ViewPreferences.VerticalMeasurementUnits;
                prefDoc.DocRulerOrigine = document.ViewPreferences.RulerOrigin;
                prefDoc.ZeroPoint = document.ZeroPoint;
                prefDoc.IsGuidesLocked = document.GuidePreferences.GuidesLocked;

                // set preferences configuration
                document.ViewPreferences.HorizontalMeasurementUnits = idMeasurementUnits.idMillimeters;
                document.ViewPreferences.VerticalMeasurementUnits = idMeasurementUnits.idMillimeters;
                document.ViewPreferences.RulerOrigin = idRulerOrigin.idSpreadOrigin;
                // Moves the document's zero point to the origin; the previous point was saved in
                // prefDoc above.
                document.ZeroPoint = new object[] { 0, 0 };
                document.GuidePreferences.GuidesLocked = false;
            }
            return prefDoc;
        }

        /// <summary>
        /// Expects preferences captured by SetPreferences on this same document. A null document
        /// makes this do nothing.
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
        #endregion

        /// <summary>
        /// Snapshot of the per-document settings that SetPreferences overrides and
        /// RollBackPreferences restores.
        /// </summary>
        public struct PreferencesDocument
        {
            public idMeasurementUnits   DocHorizontalUnits;
            public idMeasurementUnits   DocVerticalUnits;
            public idRulerOrigin        DocRulerOrigine;
            public object               ZeroPoint;
            public bool                 IsGuidesLocked;
        }
    }
}
