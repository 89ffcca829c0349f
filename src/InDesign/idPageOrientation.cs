/*
 * Two page orientations, both nonzero, so default(idPageOrientation) matches neither.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idPageOrientation {
		
		idLandscape = 2003395685,
		
		idPortrait = 1751738216,
	}
}
