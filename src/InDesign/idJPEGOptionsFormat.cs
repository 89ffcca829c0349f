/*
 * JPEG encoding choice, baseline or progressive, as integer codes.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idJPEGOptionsFormat {
		
		idBaselineEncoding = 1785751394,
		
		idProgressiveEncoding = 1785751408,
	}
}
