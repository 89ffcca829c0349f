/*
 * PNG color spaces; values equal the matching members of idJpegColorSpaceEnum.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idPNGColorSpaceEnum {
		
		idRGB = 1666336578,
		
		idGray = 1766290041,
	}
}
