/*
 * Vertical watermark positions; values lie within eighteen of each other, with idWatermarkVTop
 * highest.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idWatermarkVerticalPositionEnum {
		
		idWatermarkVTop = 1884704884,
		
		idWatermarkVCenter = 1884704867,
		
		idWatermarkVBottom = 1884704866,
	}
}
