/*
 * Purpose: Allow to manage the .indd with InDesign in COM
 **/

using System;
using InDesign;
using NLog;

namespace ObleRel.Client
{
    public static partial class InddManager
    {
        /// <summary>
        /// Flags values are powers of two, so several export kinds can be combined in one value and
        /// tested bitwise.
        /// </summary>
        [Flags]
        public enum idExport
        {
            idPDF = 1,
            idJPG = 2,
            idIDMS = 4,
            idPNG = 8
        }
    }
}
