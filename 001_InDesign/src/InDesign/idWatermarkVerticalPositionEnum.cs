namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// Vertical watermark position. The values must stay as the application defines them.
	/// </summary>
	[TypeIdentifierAttribute("f4b43528-68ea-4c29-8a18-6fbd8e3c24c4", "InDesign.idWatermarkVerticalPositionEnum")]
	public enum idWatermarkVerticalPositionEnum {
		
		idWatermarkVTop = 1884704884,
		
		idWatermarkVCenter = 1884704867,
		
		idWatermarkVBottom = 1884704866,
	}
}
