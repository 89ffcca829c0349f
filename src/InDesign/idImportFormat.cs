/*
 * Kinds of style sets for import, one per style family plus combined text and table-and-cell sets;
 * the type has no Flags attribute, so each member is a single choice.
 */
namespace InDesign {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	public enum idImportFormat {
		
		idCharacterStylesFormat = 1131565940,
		
		idParagraphStylesFormat = 1885885300,
		
		idTextStylesFormat = 1668305780,
		
		idTOCStylesFormat = 1415795572,
		
		idObjectStylesFormat = 1332368244,
		
		idStrokeStylesFormat = 1817408620,
		
		idTableStylesFormat = 1700033396,
		
		idCellStylesFormat = 1698919284,
		
		idTableAndCellStylesFormat = 1700021107,
	}
}
