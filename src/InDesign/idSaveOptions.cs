/*
 * Save choices; idAsk is the default Saving argument of _Application.Quit.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idSaveOptions {
		
		idNo = 1852776480,
		
		idAsk = 1634954016,
		
		idYes = 2036691744,
	}
}
