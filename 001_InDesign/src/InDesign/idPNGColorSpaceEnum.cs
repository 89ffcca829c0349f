namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// Has RGB and gray but no CMYK, unlike idJpegColorSpaceEnum.
	/// </summary>
	[TypeIdentifierAttribute("f4b43528-68ea-4c29-8a18-6fbd8e3c24c4", "InDesign.idPNGColorSpaceEnum")]
	public enum idPNGColorSpaceEnum {
		
		idRGB = 1666336578,
		
		idGray = 1766290041,
	}
}
