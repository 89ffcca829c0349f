/*
 * Interaction levels; idInteractWithAll and idInteractWithAlerts differ by only one in value.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idUserInteractionLevels {
		
		idNeverInteract = 1699640946,
		
		idInteractWithAll = 1699311169,
		
		idInteractWithAlerts = 1699311170,
	}
}
