/*
 * Declares a late-bound COM interface to the application object; each property getter and method
 * is reached through IDispatch by the DispId above it, so those numbers, not member names or
 * order, pick the server member that runs. Collections and preference objects come back as COM
 * interface pointers wrapped for .NET. Open and Quit take enums from this namespace, whose integer
 * values are passed to the server unchanged.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// The GUID names the COM interface this type binds to, and ComImport means .NET supplies no
	/// body, so instances must come from the COM server.
	/// </summary>
	[GuidAttribute("ABD4CBB2-0CFE-11D1-801D-0060B03C02E4")]
	[ComImportAttribute()]
	[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
	[System.Reflection.DefaultMemberAttribute("Name")]
	public interface _Application {
		/// <summary>
		/// From is marshaled as a BSTR, and the loaded profile comes back as an interface pointer
		/// wrapped in a runtime callable wrapper.
		/// </summary>
		[DispIdAttribute(1818513488)]
		[return: MarshalAsAttribute(UnmanagedType.Interface)]
		[MethodImplAttribute(MethodImplOptions.PreserveSig)]
		PreflightProfile LoadPreflightProfile([In] [MarshalAs(UnmanagedType.BStr)] string From);
		
		[DispIdAttribute(1886023760)]
		JPEGExportPreference JPEGExportPreferences {
			[MethodImplAttribute(MethodImplOptions.PreserveSig)]
			[return: MarshalAsAttribute(UnmanagedType.Interface)]
			get;
		}
		
		[DispIdAttribute(1886416464)]
		PNGExportPreference PNGExportPreferences {
			[MethodImplAttribute(MethodImplOptions.PreserveSig)]
			[return: MarshalAsAttribute(UnmanagedType.Interface)]
			get;
		}
		
		[DispIdAttribute(1145466982)]
		PDFExportPreference PDFExportPreferences {
			[MethodImplAttribute(MethodImplOptions.PreserveSig)]
			[return: MarshalAsAttribute(UnmanagedType.Interface)]
			get;
		}
		
		[DispIdAttribute(1347178579)]
		PreflightProfiles PreflightProfiles {
			[MethodImplAttribute(MethodImplOptions.PreserveSig)]
			[return: MarshalAsAttribute(UnmanagedType.Interface)]
			get;
		}
		
		[DispIdAttribute(1349668947)]
		PreflightProcesses PreflightProcesses {
			[MethodImplAttribute(MethodImplOptions.PreserveSig)]
			[return: MarshalAsAttribute(UnmanagedType.Interface)]
			get;
		}
		
		[DispIdAttribute(1665426291)]
		DocumentPresets DocumentPresets {
			[MethodImplAttribute(MethodImplOptions.PreserveSig)]
			[return: MarshalAsAttribute(UnmanagedType.Interface)]
			get;
		}
		
		[DispIdAttribute(1346794355)]
		PDFExportPresets PDFExportPresets {
			[MethodImplAttribute(MethodImplOptions.PreserveSig)]
			[return: MarshalAsAttribute(UnmanagedType.Interface)]
			get;
		}
		
		/// <summary>
		/// From and the result both travel as VARIANTs, so either may hold any type the server
		/// accepts; callers that leave out ShowingWindow or OpenOption get true and idDefault
		/// compiled into their own call.
		/// </summary>
		[DispIdAttribute(1868853091)]
		[return: MarshalAsAttribute(UnmanagedType.Struct)]
		[MethodImplAttribute(MethodImplOptions.PreserveSig)]
		object Open([In] [MarshalAs(UnmanagedType.Struct)] object From, [In] bool ShowingWindow = true, [In] idOpenOptions OpenOption = InDesign.idOpenOptions.idDefault);
		
		[DispIdAttribute(1685021555)]
		Documents Documents {
			[MethodImplAttribute(MethodImplOptions.PreserveSig)]
			[return: MarshalAsAttribute(UnmanagedType.Interface)]
			get;
		}
		
		/// <summary>
		/// A caller that leaves out Saving gets idAsk compiled into its call.
		/// </summary>
		[DispIdAttribute(1903520116)]
		[MethodImplAttribute(MethodImplOptions.PreserveSig)]
		void Quit([In] idSaveOptions Saving = InDesign.idSaveOptions.idAsk);
		
		[DispIdAttribute(1884513138)]
		ScriptPreference ScriptPreferences {
			[MethodImplAttribute(MethodImplOptions.PreserveSig)]
			[return: MarshalAsAttribute(UnmanagedType.Interface)]
			get;
		}
		
		[DispIdAttribute(1181635699)]
		Fonts Fonts {
			[MethodImplAttribute(MethodImplOptions.PreserveSig)]
			[return: MarshalAsAttribute(UnmanagedType.Interface)]
			get;
		}
	}
}
