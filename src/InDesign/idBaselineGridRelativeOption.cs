/*
 * Lists the two reference points for a baseline grid as integer codes.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idBaselineGridRelativeOption {
		
		idTopOfPageOfBaselineGridRelativeOption = 1162766196,
		
		idTopOfMarginOfBaselineGridRelativeOption = 1162766189,
	}
}
