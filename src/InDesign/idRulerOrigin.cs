/*
 * Ruler origin choices; idSpreadOrigin and idSpineOrigin differ by only one in value.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idRulerOrigin {
		
		idSpreadOrigin = 1380143983,
		
		idPageOrigin = 1380143215,
		
		idSpineOrigin = 1380143984,
	}
}
