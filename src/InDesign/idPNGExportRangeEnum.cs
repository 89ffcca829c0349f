/*
 * PNG export range; same values as idExportRangeOrAllPages, so a cast maps each member to its
 * namesake.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idPNGExportRangeEnum {
		
		idExportRange = 1785742674,
		
		idExportAll = 1785742657,
	}
}
