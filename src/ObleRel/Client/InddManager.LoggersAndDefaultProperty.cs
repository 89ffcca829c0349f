/*
 * Supplies NLog loggers for the class and a check of whether a dynamic property's text equals the
 * default name in Styles.NameTable.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
using InDesign;
using NLog;

namespace ObleRel.Client
{
    public static partial class InddManager
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        private static Logger _log = LogManager.GetCurrentClassLogger();
        private static bool IsDefaultProperty(dynamic property)
        {
            // A null property throws at runtime here, because ToString is bound dynamically.
            return property.ToString() == Styles.NameTable.Default;
        }

    }
}
