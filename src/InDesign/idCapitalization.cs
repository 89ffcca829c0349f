/*
 * Capitalization modes, all nonzero, so default(idCapitalization), which is zero, matches no named
 * member.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idCapitalization {
		
		idNormal = 1852797549,
		
		idSmallCaps = 1936548720,
		
		idAllCaps = 1634493296,
		
		idCapToSmallCap = 1664250723,
	}
}
