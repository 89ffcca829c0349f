namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// Horizontal watermark position. The values must stay as the application defines them.
	/// </summary>
	[TypeIdentifierAttribute("f4b43528-68ea-4c29-8a18-6fbd8e3c24c4", "InDesign.idWatermarkHorizontalPositionEnum")]
	public enum idWatermarkHorizontalPositionEnum {
		
		idWatermarkHLeft = 1883787372,
		
		idWatermarkHCenter = 1883787363,
		
		idWatermarkHRight = 1883787378,
	}
}
