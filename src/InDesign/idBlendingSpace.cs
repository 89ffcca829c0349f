/*
 * Blending space choices; idRGB, idCMYK and idDefault reuse values found in other enums here.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idBlendingSpace {
		
		idDefault = 1147563124,
		
		idRGB = 1666336578,
		
		idCMYK = 1129142603,
	}
}
