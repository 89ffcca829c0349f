namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// The scope GUID and name in TypeIdentifier decide type equivalence, so they must not be
	/// edited.
	/// </summary>
	[TypeIdentifierAttribute("f4b43528-68ea-4c29-8a18-6fbd8e3c24c4", "InDesign.idBaselineGridRelativeOption")]
	public enum idBaselineGridRelativeOption {
		
		idTopOfPageOfBaselineGridRelativeOption = 1162766196,
		
		idTopOfMarginOfBaselineGridRelativeOption = 1162766189,
	}
}
