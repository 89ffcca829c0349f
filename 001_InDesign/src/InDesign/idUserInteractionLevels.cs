namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// Set through ScriptPreferences. idNeverInteract suppresses dialogs during automated runs.
	/// </summary>
	[TypeIdentifierAttribute("f4b43528-68ea-4c29-8a18-6fbd8e3c24c4", "InDesign.idUserInteractionLevels")]
	public enum idUserInteractionLevels {
		
		idNeverInteract = 1699640946,
		
		idInteractWithAll = 1699311169,
		
		idInteractWithAlerts = 1699311170,
	}
}
