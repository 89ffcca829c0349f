namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// Carries the same values as idPNGExportRangeEnum.
	/// </summary>
	[TypeIdentifierAttribute("f4b43528-68ea-4c29-8a18-6fbd8e3c24c4", "InDesign.idExportRangeOrAllPages")]
	public enum idExportRangeOrAllPages {
		
		idExportRange = 1785742674,
		
		idExportAll = 1785742657,
	}
}
