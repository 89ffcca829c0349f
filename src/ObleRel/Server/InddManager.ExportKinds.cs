/*
 * Defines export kinds as bit flags, so several can be combined, e.g. idPDF | idPNG gives 9.
 */
using System;


using ObleRel.Server.Structure;

using NLog;


using InDesign;

namespace ObleRel.Server
{
    static public partial class InddManager
    {
        #region nested
        [Flags]
        public enum idExport
        {
            idPDF = 0x1,
            idJPG = 0x2,
            idIDMS = 0x4,
            idPNG = 0x8
        }
        #endregion nested
    }
}
