/*
 * Plain data holder for placing one page in a multi-page export: its page number, four margins,
 * left and top offsets, and a grouping flag.
 */
using InDesign;
using NLog;
using System;

namespace ObleRel.Server
{
    class ExportMultiPage
    {
        public int PageNumber { get; set; }
        public Double MarginTop { get; set; }
        public Double MarginLeft { get; set; }
        public Double MarginBottom { get; set; }
        public Double MarginRight { get; set; }
        public Double MoveFromLeft { get; set; }
        public Double MoveFromTop { get; set; }
        public bool Grouped { get; set; }
    }
}
