/*
 * Options for placing the first baseline; every value is nonzero, so an unset field of this type
 * matches none of them.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idFirstBaseline {
		
		idAscentOffset = 1296135023,
		
		idCapHeight = 1296255087,
		
		idLeadingOffset = 1296852079,
		
		idEmboxHeight = 1296386159,
		
		idXHeight = 1299728495,
		
		idFixedHeight = 1313228911,
	}
}
