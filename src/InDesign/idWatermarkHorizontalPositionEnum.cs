/*
 * Horizontal watermark positions; the three values lie within fifteen of one another.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idWatermarkHorizontalPositionEnum {
		
		idWatermarkHLeft = 1883787372,
		
		idWatermarkHCenter = 1883787363,
		
		idWatermarkHRight = 1883787378,
	}
}
