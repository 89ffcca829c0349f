/*
 * Content kinds; idTextType has the same value as idExportFormat.idTextType.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idContentType {
		
		idUnassigned = 1970168179,
		
		idGraphicType = 1735553140,
		
		idTextType = 1952412773,
	}
}
