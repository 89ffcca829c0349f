namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// Orientation value passed straight through to the application.
	/// </summary>
	[TypeIdentifierAttribute("f4b43528-68ea-4c29-8a18-6fbd8e3c24c4", "InDesign.idHorizontalOrVertical")]
	public enum idHorizontalOrVertical {
		
		idHorizontal = 1752134266,
		
		idVertical = 1986359924,
	}
}
