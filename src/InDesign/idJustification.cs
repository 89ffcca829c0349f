/*
 * Paragraph alignment codes; idCenterAlign shares its value with
 * idVerticalJustification.idCenterAlign, and the numbers are unordered, so compare members by
 * equality only.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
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
