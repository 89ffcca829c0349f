namespace ObleRel.Client.Styles {
    /// <summary>
    /// Text of the value the application reports for a property left at its default.
    /// </summary>
    internal static class NameTable {
        public static readonly string Default = 1851876449.ToString();
    }
}
