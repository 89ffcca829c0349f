namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// idNone means no text wrap. The other values are wrap modes in their own right, not flags to
	/// combine.
	/// </summary>
	[TypeIdentifierAttribute("f4b43528-68ea-4c29-8a18-6fbd8e3c24c4", "InDesign.idTextWrapModes")]
	public enum idTextWrapModes {
		
		idNone = 1852796517,
		
		idJumpObjectTextWrap = 1650552420,
		
		idNextColumnTextWrap = 1853384306,
		
		idBoundingBoxTextWrap = 1651729523,
		
		idContour = 1835233134,
	}
}
