namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// Choice between all pages and the selected items only.
	/// </summary>
	[TypeIdentifierAttribute("f4b43528-68ea-4c29-8a18-6fbd8e3c24c4", "InDesign.idPageRange")]
	public enum idPageRange {
		
		idAllPages = 1886547553,
		
		idSelectedItems = 1886547571,
	}
}
