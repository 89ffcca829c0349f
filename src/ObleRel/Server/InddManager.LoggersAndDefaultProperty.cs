/*
 * Adds to InddManager a test that matches a dynamic value's text against a fixed number, plus two
 * class loggers.
 */
using InDesign;
using System.Xml.XPath;
using System.Xml.Schema;
using System.IO.Compression;

namespace ObleRel.Server
{
    public static partial class InddManager
    {
        private static bool IsDefaultProperty(dynamic property)
        {
            // Compares as text, so any value whose ToString yields these digits counts as a match.
            return property.ToString() == 1851876449.ToString();
        }

        private static readonly NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();
        private static NLog.Logger _log = NLog.LogManager.GetCurrentClassLogger();

    }


}
