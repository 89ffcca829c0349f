/*
 * Two orientation values; neither is zero, so default(idHorizontalOrVertical) names neither.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idHorizontalOrVertical {
		
		idHorizontal = 1752134266,
		
		idVertical = 1986359924,
	}
}
