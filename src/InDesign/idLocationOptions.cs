/*
 * Placement relative to a reference; idUnknown is a named nonzero member, distinct from default,
 * which is zero.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idLocationOptions {
		
		idBefore = 1650812527,
		
		idAfter = 1634104421,
		
		idAtEnd = 1701733408,
		
		idAtBeginning = 1650945639,
		
		idUnknown = 1433299822,
	}
}
