/*
 * Link states; idNormal has the same value as in idCapitalization and idPosition.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idLinkStatus {
		
		idNormal = 1852797549,
		
		idLinkOutOfDate = 1819242340,
		
		idLinkMissing = 1819109747,
		
		idLinkEmbedded = 1282237028,
		
		idLinkInaccessible = 1818848865,
	}
}
