namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// Has no LAB member, unlike idColorSpace.
	/// </summary>
	[TypeIdentifierAttribute("f4b43528-68ea-4c29-8a18-6fbd8e3c24c4", "InDesign.idJpegColorSpaceEnum")]
	public enum idJpegColorSpaceEnum {
		
		idRGB = 1666336578,
		
		idCMYK = 1129142603,
		
		idGray = 1766290041,
	}
}
