/*
 * Color space codes; idRGB and idCMYK equal those in idBlendingSpace and idJpegColorSpaceEnum.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idColorSpace {
		
		idRGB = 1666336578,
		
		idCMYK = 1129142603,
		
		idLAB = 1665941826,
		
		idMixedInk = 1666009432,
	}
}
