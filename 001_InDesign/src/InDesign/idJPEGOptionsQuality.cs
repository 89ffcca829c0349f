namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// Same values as idPNGQualityEnum; keep the two in step.
	/// </summary>
	[TypeIdentifierAttribute("f4b43528-68ea-4c29-8a18-6fbd8e3c24c4", "InDesign.idJPEGOptionsQuality")]
	public enum idJPEGOptionsQuality {
		
		idLow = 1701727351,
		
		idMedium = 1701727588,
		
		idHigh = 1701726313,
		
		idMaximum = 1701727608,
	}
}
