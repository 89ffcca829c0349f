namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// Shares idCenterAlign's value with idJustification.idCenterAlign.
	/// </summary>
	[TypeIdentifierAttribute("f4b43528-68ea-4c29-8a18-6fbd8e3c24c4", "InDesign.idVerticalJustification")]
	public enum idVerticalJustification {
		
		idTopAlign = 1953460256,
		
		idCenterAlign = 1667591796,
		
		idBottomAlign = 1651471469,
		
		idJustifyAlign = 1785951334,
	}
}
