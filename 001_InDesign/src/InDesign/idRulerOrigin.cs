namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// idSpineOrigin is a third origin, distinct from the spread and page origins.
	/// </summary>
	[TypeIdentifierAttribute("f4b43528-68ea-4c29-8a18-6fbd8e3c24c4", "InDesign.idRulerOrigin")]
	public enum idRulerOrigin {
		
		idSpreadOrigin = 1380143983,
		
		idPageOrigin = 1380143215,
		
		idSpineOrigin = 1380143984,
	}
}
