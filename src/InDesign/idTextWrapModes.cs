/*
 * Text wrap modes; idNone is a named nonzero value, distinct from default(idTextWrapModes), which
 * is zero.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idTextWrapModes {
		
		idNone = 1852796517,
		
		idJumpObjectTextWrap = 1650552420,
		
		idNextColumnTextWrap = 1853384306,
		
		idBoundingBoxTextWrap = 1651729523,
		
		idContour = 1835233134,
	}
}
