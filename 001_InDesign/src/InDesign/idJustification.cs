namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// idCenterAlign shares its value with idVerticalJustification.idCenterAlign. The binding-side
	/// options depend on which side the spread binds.
	/// </summary>
	[TypeIdentifierAttribute("f4b43528-68ea-4c29-8a18-6fbd8e3c24c4", "InDesign.idJustification")]
	public enum idJustification {
		
		idLeftAlign = 1818584692,
		
		idCenterAlign = 1667591796,
		
		idRightAlign = 1919379572,
		
		idLeftJustified = 1818915700,
		
		idRightJustified = 1919578996,
		
		idCenterJustified = 1667920756,
		
		idFullyJustified = 1718971500,
		
		idToBindingSide = 1630691955,
		
		idAwayFromBindingSide = 1633772147,
	}
}
