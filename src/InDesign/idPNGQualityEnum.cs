/*
 * PNG quality levels sharing values with idJPEGOptionsQuality; their numeric order differs from
 * quality order.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idPNGQualityEnum {
		
		idLow = 1701727351,
		
		idMedium = 1701727588,
		
		idHigh = 1701726313,
		
		idMaximum = 1701727608,
	}
}
