/*
 * Export range choice; its two values are the same as in idPNGExportRangeEnum.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idExportRangeOrAllPages {
		
		idExportRange = 1785742674,
		
		idExportAll = 1785742657,
	}
}
