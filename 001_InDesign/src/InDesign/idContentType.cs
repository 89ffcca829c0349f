namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// idTextType has the same value as idExportFormat.idTextType.
	/// </summary>
	[TypeIdentifierAttribute("f4b43528-68ea-4c29-8a18-6fbd8e3c24c4", "InDesign.idContentType")]
	public enum idContentType {
		
		idUnassigned = 1970168179,
		
		idGraphicType = 1735553140,
		
		idTextType = 1952412773,
	}
}
