/*
 * JPEG color spaces; idRGB and idGray match idPNGColorSpaceEnum's values.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idJpegColorSpaceEnum {
		
		idRGB = 1666336578,
		
		idCMYK = 1129142603,
		
		idGray = 1766290041,
	}
}
