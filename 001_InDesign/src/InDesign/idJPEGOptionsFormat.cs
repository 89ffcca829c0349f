namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// JPEG encoding mode, either baseline or progressive.
	/// </summary>
	[TypeIdentifierAttribute("f4b43528-68ea-4c29-8a18-6fbd8e3c24c4", "InDesign.idJPEGOptionsFormat")]
	public enum idJPEGOptionsFormat {
		
		idBaselineEncoding = 1785751394,
		
		idProgressiveEncoding = 1785751408,
	}
}
