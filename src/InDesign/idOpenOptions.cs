/*
 * Open modes; idDefault is the default OpenOption used by _Application.Open.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idOpenOptions {
		
		idDefault = 1147563124,
		
		idOpenOriginal = 1332760434,
		
		idOpenCopy = 1332757360,
	}
}
