namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// idUnknown is a separate value, not a default.
	/// </summary>
	[TypeIdentifierAttribute("f4b43528-68ea-4c29-8a18-6fbd8e3c24c4", "InDesign.idLocationOptions")]
	public enum idLocationOptions {
		
		idBefore = 1650812527,
		
		idAfter = 1634104421,
		
		idAtEnd = 1701733408,
		
		idAtBeginning = 1650945639,
		
		idUnknown = 1433299822,
	}
}
