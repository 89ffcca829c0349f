/*
 * Plain data holder for one text font's attributes, set through its public properties after
 * construction; the constructor starts every string at empty rather than null, size at 10, tint at
 * 100, and leaves strike and underline off.
 */
namespace ObleRel.Client.Structure
{
    public class CFont
    {
        #region Var

        private string styleName;

        #endregion

        #region Constructor

        public CFont()
        {
            Position = string.Empty;
            Strike = 0;
            Underline = false;
            Name = string.Empty;
            Style = string.Empty;
            Capitalization = string.Empty;
            Justification = string.Empty;
            Size = 10;
            Color = string.Empty;
            ColorValue = string.Empty;
            // The tint starts at 100 even though Color is empty, so a font that never gets a color
            // still carries this tint.
            ColorTint = 100;
        }

        #endregion

        #region Properties

        public string Position { get; set; }
        public double Strike { get; set; }
        public bool Underline { get; set; }
        public string Name { get; set; }
        public string Style { get; set; }
        public string Capitalization { get; set; }
        public string Justification { get; set; }
        public double Size { get; set; }
        public string Color { get; set; }
        public string ColorValue { get; set; }
        public double ColorTint { get; set; }

        #endregion
    }
}
