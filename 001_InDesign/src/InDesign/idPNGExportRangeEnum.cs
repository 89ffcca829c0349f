namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// Same values as idExportRangeOrAllPages.
	/// </summary>
	[TypeIdentifierAttribute("f4b43528-68ea-4c29-8a18-6fbd8e3c24c4", "InDesign.idPNGExportRangeEnum")]
	public enum idPNGExportRangeEnum {
		
		idExportRange = 1785742674,
		
		idExportAll = 1785742657,
	}
}
