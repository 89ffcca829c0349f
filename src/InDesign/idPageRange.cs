/*
 * Choice between all pages and only the selected items.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idPageRange {
		
		idAllPages = 1886547553,
		
		idSelectedItems = 1886547571,
	}
}
