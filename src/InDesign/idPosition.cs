/*
 * Character positions; the four OT members lie within seventeen of each other, and idNormal equals
 * the idCapitalization and idLinkStatus value.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idPosition {
		
		idNormal = 1852797549,
		
		idSuperscript = 1936749411,
		
		idSubscript = 1935831907,
		
		idOTSuperscript = 1884247155,
		
		idOTSubscript = 1884247138,
		
		idOTNumerator = 1884247150,
		
		idOTDenominator = 1884247140,
	}
}
