namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// Used by _Application.Quit, where the default is idAsk.
	/// </summary>
	[TypeIdentifierAttribute("f4b43528-68ea-4c29-8a18-6fbd8e3c24c4", "InDesign.idSaveOptions")]
	public enum idSaveOptions {
		
		idNo = 1852776480,
		
		idAsk = 1634954016,
		
		idYes = 2036691744,
	}
}
