namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// Same values as idJPEGOptionsQuality.
	/// </summary>
	[TypeIdentifierAttribute("f4b43528-68ea-4c29-8a18-6fbd8e3c24c4", "InDesign.idPNGQualityEnum")]
	public enum idPNGQualityEnum {
		
		idLow = 1701727351,
		
		idMedium = 1701727588,
		
		idHigh = 1701726313,
		
		idMaximum = 1701727608,
	}
}
