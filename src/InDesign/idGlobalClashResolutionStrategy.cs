/*
 * Choices for loading styles that clash with existing ones, given as integer codes.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idGlobalClashResolutionStrategy {
		
		idLoadAllWithOverwrite = 1279350607,
		
		idLoadAllWithRename = 1279350610,
		
		idDoNotLoadTheStyle = 1147495276,
	}
}
