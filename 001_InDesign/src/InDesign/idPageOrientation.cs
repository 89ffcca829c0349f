namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// Page orientation passed through to the application.
	/// </summary>
	[TypeIdentifierAttribute("f4b43528-68ea-4c29-8a18-6fbd8e3c24c4", "InDesign.idPageOrientation")]
	public enum idPageOrientation {
		
		idLandscape = 2003395685,
		
		idPortrait = 1751738216,
	}
}
