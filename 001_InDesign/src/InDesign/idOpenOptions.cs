namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// Used by _Application.Open, where idDefault is the default argument.
	/// </summary>
	[TypeIdentifierAttribute("f4b43528-68ea-4c29-8a18-6fbd8e3c24c4", "InDesign.idOpenOptions")]
	public enum idOpenOptions {
		
		idDefault = 1147563124,
		
		idOpenOriginal = 1332760434,
		
		idOpenCopy = 1332757360,
	}
}
