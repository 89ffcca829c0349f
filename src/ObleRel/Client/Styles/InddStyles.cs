namespace ObleRel.Client.Styles {
    using System.Diagnostics.CodeAnalysis;
    using NLog;

    public static partial class InddStyles {
        /// <summary>
        /// This attribute is the only way to properly associate the Logger with this particular class for all loggers
        /// </summary>
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// This method is used to determine whether a given object is a default property
        /// </summary>
        /// <param name="property">The object to check</param>
        /// <returns>Whether the given object is a default property</returns>
        private static bool IsDefaultProperty(dynamic property) {
            // The property is dynamic, so ToString binds at run time; comparing strings lets any
            // marker object whose text equals NameTable.Default count as default. A null property
            // throws instead of returning false.
            return property.ToString() == NameTable.Default;
        }
    }
}
