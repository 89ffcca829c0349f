/*
 * Vertical alignment choices; idCenterAlign has the same value as idJustification.idCenterAlign.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idVerticalJustification {
		
		idTopAlign = 1953460256,
		
		idCenterAlign = 1667591796,
		
		idBottomAlign = 1651471469,
		
		idJustifyAlign = 1785951334,
	}
}
