/*
 * JPEG quality levels, sharing values with idPNGQualityEnum; idHigh is numerically below idLow.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idJPEGOptionsQuality {
		
		idLow = 1701727351,
		
		idMedium = 1701727588,
		
		idHigh = 1701726313,
		
		idMaximum = 1701727608,
	}
}
