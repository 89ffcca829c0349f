/*
 * Static helpers for reading XML attributes as typed values and enum choices, for building and
 * copying nodes, and for reordering nodes inside a document. The attribute readers share one
 * pattern: a null node, a missing attribute or an unparsable value gives the caller's default
 * instead of an exception. The node-building helpers catch their own errors and write them to the
 * shared NLog logger, so a failed step leaves a partial result rather than stopping the caller.
 * Sorting goes through TAXmlDocument: Sort first calls the sorter's InitArray on the whole node
 * array, then Array.Sort calls the comparison that the sorter chose when it was constructed.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Collections;
using System.ComponentModel;
using System.Resources;

using NLog;

namespace ObleRel.Client
{
    public static class XML
    {
        /// <summary>
        /// Shared by every helper here that catches and logs instead of throwing:
        /// Sort(XmlNodeList), CloneNode, AddAttribute, AddNodeElement and AddNodeText.
        /// </summary>
        private static Logger _log = LogManager.GetLogger("XML");

        public enum VerticalAlignment
        {
            None = 0,
            Top,
            Bottom
        }

        /// <summary>
        /// Force is the numeric zero value, but GetColumnsAlignment falls back to None, so
        /// default(ColumnsAlignment) is not what an unset attribute produces.
        /// </summary>
        public enum ColumnsAlignment
        {
            Force = 0,
            Auto,
            None
        }

        public enum HorizontalAlignment
        {
            None = 0,
            Left,
            Right
        }

        /// <summary>
        /// None is 1 rather than 0, so it is a real bit. GetRemoveEmptyElement tests that bit to
        /// see that "none" was requested, and then returns None alone. Image|TextFrame is 6;
        /// Image|None is 3.
        /// </summary>
        [Flags]
        public enum RemoveEmptyElement
        {
            None = 1,
            Image = 2,
            TextFrame = 4,
            Story = 8,
            Page = 16

        }
        #region Extended XML Document Class
        /// <summary>
        /// An XmlDocument that can reorder nodes in place. The constructors pass straight through
        /// to the base constructors.
        /// </summary>
        public class TAXmlDocument : XmlDocument
        {
            #region Constructors
            public TAXmlDocument()
                : base()
            {
            }
            public TAXmlDocument(XmlImplementation imp)
                : base(imp)
            {
            }
            public TAXmlDocument(XmlNameTable nt)
                : base(nt)
            {
            }
            #endregion //Constructors

            #region Sorter Interface
            public enum SortType { Ascending, Descending }

            /// <summary>
            /// Each subclass supplies an ascending and a descending comparison, plus optional
            /// per-array precomputation. The constructor picks one comparison, so a sorter's
            /// direction is fixed for its whole lifetime.
            /// </summary>
            public abstract class TAXmlSorter : IComparer<XmlNode>
            {
                Comparison<XmlNode> comparisonDelegate;

                #region Abstract Members
                protected abstract int CompareAsc(XmlNode x, XmlNode y);
                protected abstract int CompareDesc(XmlNode x, XmlNode y);
                /// <summary>
                /// Both Sort methods call this with the full node array before Array.Sort. Sorters
                /// that cache keys build their lookup here, so comparing a node that was not in
                /// that array fails the dictionary lookup.
                /// </summary>
                public abstract void InitArray(XmlNode[] array);
                #endregion //Abstract Members

                protected TAXmlSorter(SortType st)
                {
                    // SortType has only two members, so one of the two branches always assigns the
                    // delegate.
                    switch (st)
                    {
                        case SortType.Ascending:
                            comparisonDelegate = CompareAsc;
                            break;
                        case SortType.Descending:
                            comparisonDelegate = CompareDesc;
                            break;
                    }
                }
                #region IComparer<XmlNode> Members

                /// <summary>
                /// Explicit implementation: Array.Sort reaches it through IComparer&lt;XmlNode&gt;,
                /// and TAXSMulti casts to the interface for the same reason.
                /// </summary>
                int IComparer<XmlNode>.Compare(XmlNode x, XmlNode y)
                {
                    return comparisonDelegate(x, y);
                }
                #endregion
            }
            #endregion //Sorter Interface
            #region Standard Sorters
            /// <summary>
            /// Orders by qualified node name with string.CompareTo, which compares using the
            /// current culture rather than ordinally.
            /// </summary>
            public sealed class TAXSNodeName : TAXmlSorter
            {
                public TAXSNodeName(SortType st) : base(st) { }
                public TAXSNodeName() : base(SortType.Ascending) { }
                protected override int CompareAsc(XmlNode x, XmlNode y)
                {
                    return x.Name.CompareTo(y.Name);
                }
                protected override int CompareDesc(XmlNode x, XmlNode y)
                {
                    return y.Name.CompareTo(x.Name);
                }
                public override void InitArray(XmlNode[] array)
                {
                }
            }
            /// <summary>
            /// Orders by one attribute converted to AttributeType. Conversion happens once per node
            /// in InitArray, not at every comparison.
            /// </summary>
            public sealed class TAXSNodeAttribute<AttributeType> : TAXmlSorter
                where AttributeType : IComparable, IConvertible
            {
                string attName;
                Dictionary<XmlNode, AttributeType> values;

                public TAXSNodeAttribute(string AttributeName)
                    : this(AttributeName, SortType.Ascending)
                {
                }
                public TAXSNodeAttribute(string AttributeName, SortType st)
                    : base(st)
                {
                    // An empty name is rejected in the same way as null, both as
                    // ArgumentNullException.
                    if (string.IsNullOrEmpty(AttributeName))
                        throw new ArgumentNullException("AttributeName");
                    attName = AttributeName;
                }

                public override void InitArray(XmlNode[] array)
                {
                    values = new Dictionary<XmlNode, AttributeType>();
                    // The converter for the target type parses the attribute text; for int, "12"
                    // becomes 12.
                    TypeConverter conv = TypeDescriptor.GetConverter(typeof(AttributeType));
                    XmlAttribute attr;
                    foreach (XmlNode n in array)
                    {
                        attr = n.Attributes[attName];
                        if (attr != null)
                        {
                            try
                            {
                                values.Add(n, (AttributeType)conv.ConvertFrom(attr.Value));
                            }
                            catch
                            {
                                // A value that fails to convert sorts as the type's default. With
                                // int, "abc" and a missing attribute both become 0 and tie with a
                                // real "0".
                                values.Add(n, default(AttributeType));
                            }
                        }
                        else
                            values.Add(n, default(AttributeType));
                    }
                }
                protected override int CompareAsc(XmlNode x, XmlNode y)
                {
                    // values stays null until InitArray runs, so comparisons only work after it.
                    return values[x].CompareTo(values[y]);
                }
                protected override int CompareDesc(XmlNode x, XmlNode y)
                {
                    return values[y].CompareTo(values[x]);
                }
            }
            /// <summary>
            /// Counts every child node, text and comment nodes included, so
            /// &lt;a&gt;x&lt;b/&gt;&lt;/a&gt; counts 2.
            /// </summary>
            public sealed class TAXSChildCount : TAXmlSorter
            {
                public TAXSChildCount()
                    : base(SortType.Ascending)
                {
                }
                public TAXSChildCount(SortType st)
                    : base(st)
                {
                }
                protected override int CompareAsc(XmlNode x, XmlNode y)
                {
                    return x.ChildNodes.Count.CompareTo(y.ChildNodes.Count);
                }
                protected override int CompareDesc(XmlNode x, XmlNode y)
                {
                    return y.ChildNodes.Count.CompareTo(x.ChildNodes.Count);
                }
                public override void InitArray(XmlNode[] array)
                {
                }
            }
            /// <summary>
            /// Orders by how many attributes each node carries.
            /// </summary>
            public sealed class TAXSAttributeCount : TAXmlSorter
            {
                public TAXSAttributeCount()
                    : base(SortType.Ascending)
                {
                }
                public TAXSAttributeCount(SortType st)
                    : base(st)
                {
                }
                protected override int CompareAsc(XmlNode x, XmlNode y)
                {
                    return x.Attributes.Count.CompareTo(y.Attributes.Count);
                }
                protected override int CompareDesc(XmlNode x, XmlNode y)
                {
                    return y.Attributes.Count.CompareTo(x.Attributes.Count);
                }
                public override void InitArray(XmlNode[] array)
                {
                }
            }
            /// <summary>
            /// Orders by the concatenated text of all descendants as strings, so "10" sorts before
            /// "9".
            /// </summary>
            public sealed class TAXSInnerText : TAXmlSorter
            {
                public TAXSInnerText()
                    : base(SortType.Ascending)
                {
                }
                public TAXSInnerText(SortType st)
                    : base(st)
                {
                }
                protected override int CompareAsc(XmlNode x, XmlNode y)
                {
                    return x.InnerText.CompareTo(y.InnerText);
                }
                protected override int CompareDesc(XmlNode x, XmlNode y)
                {
                    return y.InnerText.CompareTo(x.InnerText);
                }
                public override void InitArray(XmlNode[] array)
                {
                }
            }
            /// <summary>
            /// Like TAXSNodeAttribute but converts InnerText instead of an attribute.
            /// TAXSInnerValue&lt;int&gt; puts "9" before "10".
            /// </summary>
            public sealed class TAXSInnerValue<ValueType> : TAXmlSorter
                where ValueType : IComparable, IConvertible
            {
                Dictionary<XmlNode, ValueType> values;

                public TAXSInnerValue() : this(SortType.Ascending) { }

                public TAXSInnerValue(SortType st)
                    : base(st)
                {
                }
                public override void InitArray(XmlNode[] array)
                {
                    values = new Dictionary<XmlNode, ValueType>();
                    TypeConverter conv = TypeDescriptor.GetConverter(typeof(ValueType));
                    foreach (XmlNode n in array)
                    {
                        try
                        {
                            values.Add(n, (ValueType)conv.ConvertFrom(n.InnerText));
                        }
                        catch
                        {
                            // Text that fails to convert sorts as default(ValueType), for example
                            // 0 for int.
                            values.Add(n, default(ValueType));
                        }
                    }
                }
                protected override int CompareAsc(XmlNode x, XmlNode y)
                {
                    return values[x].CompareTo(values[y]);
                }
                protected override int CompareDesc(XmlNode x, XmlNode y)
                {
                    return values[y].CompareTo(values[x]);
                }
            }
            /// <summary>
            /// Chains sorters: the first non-zero result wins, and each inner sorter keeps its own
            /// direction. new TAXSMulti(new TAXSNodeName(), new TAXSInnerText(SortType.Descending))
            /// sorts by name, then by descending text among equal names.
            /// </summary>
            public sealed class TAXSMulti : TAXmlSorter
            {
                TAXmlSorter[] sorters;

                public TAXSMulti(params TAXmlSorter[] _s)
                    : base(SortType.Ascending)
                {
                    // At least one inner sorter is required; null and empty arrays both throw.
                    if (_s == null || _s.Length == 0)
                        throw new ArgumentNullException("_s");
                    sorters = _s;
                }

                /// <summary>
                /// This is always the comparison selected, because the base is constructed
                /// Ascending.
                /// </summary>
                protected override int CompareAsc(XmlNode x, XmlNode y)
                {
                    int temp;
                    foreach (TAXmlSorter srt in sorters)
                    {
                        temp = ((IComparer<XmlNode>)srt).Compare(x, y);
                        if (temp != 0)
                            return temp;
                    }
                    return 0;
                }
                /// <summary>
                /// Never selected by the delegate, since the constructor always passes Ascending.
                /// </summary>
                protected override int CompareDesc(XmlNode x, XmlNode y)
                {
                    return 0;
                }
                /// <summary>
                /// Forwards the array so that cache-based inner sorters build their lookups before
                /// any comparison.
                /// </summary>
                public override void InitArray(XmlNode[] array)
                {
                    foreach (TAXmlSorter srt in sorters)
                        srt.InitArray(array);
                }
            }
            #endregion //Standard Sorters
            /// <summary>
            /// Reorders parentNode's children in place according to the sorter.
            /// </summary>
            public void Sort(XmlNode parentNode, TAXmlSorter sorter)
            {
                if (parentNode == null)
                    throw new ArgumentNullException("parentNode");
                if (sorter == null)
                    throw new ArgumentNullException("sorter");
                // AppendChild refuses nodes that belong to another document, so such input is
                // rejected before anything is removed.
                if (parentNode.OwnerDocument != this)
                    throw new System.Exception("parentNode value is not child of this document");
                // With zero or one child there is nothing to reorder, and InitArray is not called.
                if (parentNode.ChildNodes.Count < 2)
                    return;
                // The children are copied first because ChildNodes is a live list and would empty
                // when the content is cleared below.
                XmlNode[] tempArray = new XmlNode[parentNode.ChildNodes.Count];
                for (int i = 0; i < tempArray.Length; i++)
                    tempArray[i] = parentNode.ChildNodes[i];
                sorter.InitArray(tempArray);
                // Array.Sort is not stable, so nodes that compare equal may not keep their
                // original relative order.
                Array.Sort(tempArray, sorter);
                // Clearing detaches every child, but the array still holds them, and appending
                // puts them back in sorted order. Text and whitespace nodes are children too, so
                // they are sorted along with the elements.
                parentNode.InnerXml = "";
                for (int i = 0; i < tempArray.Length; i++)
                    parentNode.AppendChild(tempArray[i]);
            }

            /// <summary>
            /// Failures are logged, not thrown, so the caller cannot tell whether the sort
            /// happened.
            /// </summary>
            public void Sort(XmlNodeList nodelist, TAXmlSorter sorter)
            {
                try
                {
                    if (nodelist == null)
                        throw new ArgumentNullException("nodelist");
                    // An empty list is reported as an ArgumentNullException with this message,
                    // then caught and logged like every other failure.
                    if (nodelist.Count == 0)
                        throw new ArgumentNullException("nodelist empty");
                    if (sorter == null)
                        throw new ArgumentNullException("sorter");
                    // Only the first node's document is checked.
                    if (nodelist[0].OwnerDocument != this)
                        throw new System.Exception("nodelist is not child of this document");
                    // Count is at least 1 here, so this only returns early for a single node,
                    // without moving anything.
                    if (nodelist.Count < 2)
                        return;
                    XmlNode[] tempArray = new XmlNode[nodelist.Count];
                    for (int i = 0; i < tempArray.Length; i++)
                        tempArray[i] = nodelist[i];
                    sorter.InitArray(tempArray);
                    Array.Sort(tempArray, sorter);
                    // This step sorts by the listed nodes but moves their parents, under the
                    // grandparent of the first node. Every listed node is assumed to have a parent
                    // element with a common grandparent. Appending a parent moves it to the end in
                    // sorted order; the grandparent's other children stay before them.
                    XmlNode parentNode = nodelist[0].ParentNode.ParentNode;
                    for (int i = 0; i < tempArray.Length; i++)
                        parentNode.AppendChild(tempArray[i].ParentNode);
                }
                catch (Exception ex)
                {
                    // Every exception in the block ends here, including null parents or
                    // grandparents met while moving nodes.
                    _log.ErrorException("Could not sort the node list", ex);
                }
            }
        }
        #endregion //Extended XML Document Class



        /// <summary>
        /// Returns an empty string for a null node or a missing attribute, so a missing attribute
        /// and an empty value look the same to callers.
        /// </summary>
        public static string GetAttribute(string attributeName, XmlNode node)
        {
            if (node == null)
                return string.Empty;

            XmlAttribute attr = node.Attributes[attributeName];
            if (attr == null)
                return string.Empty;

            return attr.Value;
        }

        /// <summary>
        /// Split keeps empty entries and does no trimming: "image;;page" gives three items with an
        /// empty middle one, and "image; page" gives " page" with its space.
        /// </summary>
        public static string[] GetAttributes(string attributeName, XmlNode node, char splitCharacter = ';')
        {
            if (node == null)
                return new string[] { };

            XmlAttribute attr = node.Attributes[attributeName];
            if (attr == null)
                return new string[] { };

            return attr.Value.Split(splitCharacter);
        }

        /// <summary>
        /// Falls back to defaultValue for a null node, a missing or empty attribute, or any
        /// TryParse failure: non-numeric text, decimals such as "1.5", or overflow such as
        /// "3000000000". "12" gives 12; "abc" with defaultValue 5 gives 5.
        /// </summary>
        public static int GetAttributeToInt(string attributeName, XmlNode node, int defaultValue = 0)
        {
            if (node == null)
                return defaultValue;

            XmlAttribute attr = node.Attributes[attributeName];
            if (attr == null)
                return defaultValue;

            if (string.IsNullOrEmpty(attr.Value))
                return defaultValue;

            int value;
            if (!int.TryParse(attr.Value, out value))
                value = defaultValue;
            
            return value;
        }

        /// <summary>
        /// Same rules as GetAttributeToInt, but the default is null, so callers can tell an absent
        /// or unparsable value from a real 0.
        /// </summary>
        public static int? GetAttributeToIntNullable(string attributeName, XmlNode node, int? defaultValue=null)
        {
            if (node == null)
                return defaultValue;

            XmlAttribute attr = node.Attributes[attributeName];
            if (attr == null)
                return defaultValue;

            if (string.IsNullOrEmpty(attr.Value))
                return defaultValue;

            int value;
            int? returnValue;
            if (!int.TryParse(attr.Value, out value))
                returnValue = defaultValue;
            else
                returnValue = value;

            return returnValue;
        }

        public static double GetAttributeToDouble(string attributeName, XmlNode node, double defaultValue = 0)
        {
            if (node == null)
                return defaultValue;

            XmlAttribute attr = node.Attributes[attributeName];
            if (attr == null)
                return defaultValue;

            if (string.IsNullOrEmpty(attr.Value))
                return defaultValue;

            double value;
            if (!double.TryParse(attr.Value, out value))
                value = defaultValue;

            return value.ToDouble(-1);
        }

        public static double? GetAttributeToDoubleNullable(string attributeName, XmlNode node, double? defaultValue = null)
        {
            if (node == null)
                return defaultValue;

            XmlAttribute attr = node.Attributes[attributeName];
            if (attr == null)
                return defaultValue;

            if (string.IsNullOrEmpty(attr.Value))
                return defaultValue;

            double value;
            double? returnValue;
            if (!double.TryParse(attr.Value, out value))
                returnValue = defaultValue;
            else
                returnValue = value;

            return returnValue.HasValue ? returnValue.Value.ToDouble(-1) : returnValue;
        }

        /// <summary>
        /// No empty-string check is needed: bool.TryParse fails on "" and the default is used. It
        /// accepts "true" or "false" in any case, with surrounding whitespace; "1" and "yes" give
        /// the default.
        /// </summary>
        public static bool GetAttributeToBool(string attributeName, XmlNode node, bool defaultValue = false)
        {
            if (node == null)
                return defaultValue;

            XmlAttribute attr = node.Attributes[attributeName];
            if (attr == null)
                return defaultValue;

            bool value;
            if (!bool.TryParse(attr.Value, out value))
                value = defaultValue;

            return value;
        }

        /// <summary>
        /// Nullable form; a null default lets callers tell an absent or invalid flag from an
        /// explicit false.
        /// </summary>
        public static bool? GetAttributeToBoolNullable(string attributeName, XmlNode node, bool? defaultValue = null)
        {
            if (node == null)
                return defaultValue;

            XmlAttribute attr = node.Attributes[attributeName];
            if (attr == null)
                return defaultValue;

            bool value;
            bool? returnValue;
            if (!bool.TryParse(attr.Value, out value))
                returnValue = defaultValue;
            else
                returnValue = value;

            return returnValue;
        }

        /// <summary>
        /// Matching ignores case. A missing attribute yields "", which lands on the default. "none"
        /// returns None even when the default differs: with defaultValue Top, "none" gives None and
        /// an absent attribute gives Top.
        /// </summary>
        public static VerticalAlignment GetVerticalAlignment(XmlNode node, string attributeName = "verticalAlignment", VerticalAlignment defaultValue = VerticalAlignment.None)
        {
            string verticalAlignment = GetAttribute(attributeName, node);
            switch (verticalAlignment.ToLower())
            {
                case "top":
                    return VerticalAlignment.Top;
                case "bottom":
                    return VerticalAlignment.Bottom;
                case "none":
                    return VerticalAlignment.None;
                default:
                    return defaultValue;
            }
        }

        /// <summary>
        /// Same pattern as GetVerticalAlignment. The fallback here is None, not Force, even though
        /// Force is the enum's zero value.
        /// </summary>
        public static ColumnsAlignment GetColumnsAlignment(XmlNode node, string attributeName = "alignment", ColumnsAlignment defaultValue = ColumnsAlignment.None)
        {
            string alignment = GetAttribute(attributeName, node);
            switch (alignment.ToLower())
            {
                case "auto":
                    return ColumnsAlignment.Auto;
                case "force":
                    return ColumnsAlignment.Force;
                case "none":
                    return ColumnsAlignment.None;
                default:
                    return defaultValue;
            }
        }

        /// <summary>
        /// Same pattern: only "left", "right" and "none" are recognised; anything else gives the
        /// default.
        /// </summary>
        public static HorizontalAlignment GetHorizontalAlignment(XmlNode node, string attributeName = "horizontalAlignment", HorizontalAlignment defaultValue = HorizontalAlignment.None)
        {
            string horizontalAlignment = GetAttribute(attributeName, node);
            switch (horizontalAlignment.ToLower())
            {
                case "left":
                    return HorizontalAlignment.Left;
                case "right":
                    return HorizontalAlignment.Right;
                case "none":
                    return HorizontalAlignment.None;
                default:
                    return defaultValue;
            }
        }

        /// <summary>
        /// Recognises four quality names, in any case; unrecognised or missing text gives the
        /// default, High unless the caller passes another.
        /// </summary>
        public static Export.ExportQualities GetExportQuality(XmlNode node, string attributeName = "exportQuality", Export.ExportQualities defaultValue = Export.ExportQualities.High)
        {
            string exportQuality = GetAttribute(attributeName, node);
            switch (exportQuality.ToLower())
            {
                case "low":
                    return Export.ExportQualities.Low;
                case "medium":
                    return Export.ExportQualities.Medium;
                case "high":
                    return Export.ExportQualities.High;
                case "maximum":
                    return Export.ExportQualities.Maximum;
                default:
                    return defaultValue;
            }
        }
        /// <summary>
        /// The JPEG colour setting recognises rgb, cmyk and gray.
        /// </summary>
        public static Export.ExportColors GetExportColor(XmlNode node, string attributeName = "jpgExportColor", Export.ExportColors defaultValue = Export.ExportColors.RGB)
        {
            string exportColor = GetAttribute(attributeName, node);
            switch (exportColor.ToLower())
            {
                case "rgb":
                    return Export.ExportColors.RGB;
                case "cmyk":
                    return Export.ExportColors.CMYK;
                case "gray":
                    return Export.ExportColors.Gray;
                default:
                    return defaultValue;
            }
        }
        /// <summary>
        /// The PNG quality uses the same four names as GetExportQuality, but with the PNG enum.
        /// </summary>
        public static Export.PngExportQualities GetPngExportQuality(XmlNode node, string attributeName = "pngExportQuality", Export.PngExportQualities defaultValue = Export.PngExportQualities.High)
        {
            string exportQuality = GetAttribute(attributeName, node);
            switch (exportQuality.ToLower())
            {
                case "low":
                    return Export.PngExportQualities.Low;
                case "medium":
                    return Export.PngExportQualities.Medium;
                case "high":
                    return Export.PngExportQualities.High;
                case "maximum":
                    return Export.PngExportQualities.Maximum;
                default:
                    return defaultValue;
            }
        }
        /// <summary>
        /// Only rgb and gray are recognised for PNG, so "cmyk" falls to the default, RGB.
        /// </summary>
        public static Export.PngExportColors GetPngExportColor(XmlNode node, string attributeName = "pngExportColor", Export.PngExportColors defaultValue = Export.PngExportColors.RGB)
        {
            string exportColor = GetAttribute(attributeName, node);
            switch (exportColor.ToLower())
            {
                case "rgb":
                    return Export.PngExportColors.RGB;
                case "gray":
                    return Export.PngExportColors.Gray;
                default:
                    return defaultValue;
            }
        }

        /// <summary>
        /// Reads the position attribute of each horizontalGuides/guide child and converts it
        /// through InddManager.ConvertUnit with the same fixed arguments as GetColumnPosition. The
        /// HashSet drops duplicate converted values, so two guides at one position give one entry.
        /// HashSet does not promise any order, so the array is not guaranteed sorted. A null node
        /// gives an empty array.
        /// </summary>
        public static double[] GetRowPosition(XmlNode nodeGuides)
        {
            HashSet<double> uniqueList = new HashSet<double>();

            //Récupération des positions des lignes
            if (nodeGuides != null)
            {
                foreach (XmlNode subNode in nodeGuides.SelectNodes("horizontalGuides/guide"))
                {
                    uniqueList.Add(InddManager.ConvertUnit(GetAttribute("position", subNode), 0.0, 0.0, 0.0, 96.0));
                }
            }

            double[] positions = new double[uniqueList.Count];
            uniqueList.CopyTo(positions);

            return positions;
        }

        /// <summary>
        /// Counterpart of GetRowPosition for verticalGuides/guide, with the same conversion,
        /// de-duplication and lack of ordering.
        /// </summary>
        public static double[] GetColumnPosition(XmlNode nodeGuides)
        {

            HashSet<double> uniqueList = new HashSet<double>();
            //Récupération des positions des lignes
            if (nodeGuides != null)
            {
                foreach (XmlNode subNode in nodeGuides.SelectNodes("verticalGuides/guide"))
                {
                    uniqueList.Add(InddManager.ConvertUnit(GetAttribute("position", subNode), 0.0, 0.0, 0.0, 96.0));
                }
            }

            double[] positions = new double[uniqueList.Count];
            uniqueList.CopyTo(positions);
            return positions;
        }

        /// <summary>
        /// Turns a semicolon list into flags. "image;textframe" gives 6, "true" gives 6,
        /// "page;image" gives 18, and "image;none;page" gives None.
        /// </summary>
        public static RemoveEmptyElement GetRemoveEmptyElement(XmlNode node, string attributeName = "removeemptyelements", RemoveEmptyElement defaultValue = RemoveEmptyElement.None)
        {
            string[] removeEmptyElement = GetAttributes(attributeName, node);
            // Starts as None, which is bit 1. This is why the first token assigns rather than ORs:
            // OR-ing into 1 would set the None bit, and the check below would end the loop.
            RemoveEmptyElement element = RemoveEmptyElement.None;
            // A missing attribute or null node gives an empty array and returns defaultValue
            // directly, without the None check. An empty attribute value splits into one empty
            // token instead.
            if (removeEmptyElement.Length == 0)
                element = defaultValue;
            else
            {
                for (int i = 0; i < removeEmptyElement.Length; i++)
                {
                    #region Element setting
                    string value = removeEmptyElement[i];
                    switch (value.ToLower())
                    {
                        case "none":
                            if (i.Equals(0))
                                element = RemoveEmptyElement.None;
                            else
                                element |= RemoveEmptyElement.None;
                            break;
                        case "image":
                            if (i.Equals(0))
                                element = RemoveEmptyElement.Image;
                            else
                                element |= RemoveEmptyElement.Image;
                            break;
                        case "textframe":
                            if (i.Equals(0))
                                element = RemoveEmptyElement.TextFrame;
                            else
                                element |= RemoveEmptyElement.TextFrame;
                            break;
                        case "story":
                            if (i.Equals(0))
                                element = RemoveEmptyElement.Story;
                            else
                                element |= RemoveEmptyElement.Story;
                            break;
                        case "page":
                            if (i.Equals(0))
                                element = RemoveEmptyElement.Page;
                            else
                                element |= RemoveEmptyElement.Page;
                            break;
                        // "true" stands for Image|TextFrame, which is 6.
                        case "true":
                            if (i.Equals(0))
                                element = RemoveEmptyElement.Image | RemoveEmptyElement.TextFrame;
                            else
                                element |= RemoveEmptyElement.Image | RemoveEmptyElement.TextFrame;
                            break;
                        case "false":
                            if (i.Equals(0))
                                element = RemoveEmptyElement.None;
                            else
                                element |= RemoveEmptyElement.None;
                            break;
                        // An unknown token, including an empty one from ";;" or a padded " page",
                        // adds defaultValue. With the default None, that sets the None bit and the
                        // check below returns None.
                        default:
                            if (i.Equals(0))
                                element = defaultValue;
                            else
                                element |= defaultValue;
                            break;
                    }
                    #endregion
                    // Si on à un élement à None, on sort de la boucle
                    if ((element & RemoveEmptyElement.None) == RemoveEmptyElement.None)
                    {
                        element = RemoveEmptyElement.None;
                        break;
                    }
                }
            }
            return element;
        }

        /// <summary>
        /// Looks only at siblings after startNode, one step per recursive call. Earlier siblings
        /// and startNode itself are never compared. The name match is case-sensitive and ordinal,
        /// and recursion depth grows with the number of following siblings.
        /// </summary>
        public static bool HasSiblingNode(XmlNode startNode, string nodeName)
        {
            if (startNode == null)
                return false;
            if (startNode.NextSibling == null)
                return false;
            XmlNode siblingNode = startNode.NextSibling;
            if (string.Equals(siblingNode.Name, nodeName))
                return true;
            return HasSiblingNode(siblingNode, nodeName);
        }

        /// <summary>
        /// This makes a deep copy into nodeOut's document. Text nodes and elements are rebuilt;
        /// comments, CDATA and white space are imported as they are. Any failure is logged and the
        /// partial copy is left in place.
        /// </summary>
        public static void CloneNode(XmlNode nodeIn, XmlNode nodeOut)
        {
            try
            {
                // Text is rebuilt as a new text node in nodeOut's document.
                if (nodeIn.NodeType.Equals(XmlNodeType.Text))
                {
                    AddNodeText(nodeOut, nodeIn.Value);
                    return;
                }
                if (!(nodeIn is XmlElement))
                {
                    // OwnerDocument is null when nodeOut is itself an XmlDocument, so nodeOut is
                    // then used as the document. ImportNode with true copies the node deeply.
                    nodeOut.AppendChild((nodeOut.OwnerDocument ?? (XmlDocument)nodeOut).ImportNode(nodeIn, true));
                    return;
                }
                // The element is created from its Name in nodeOut's document. If this fails,
                // AddNodeElement logs and returns null; CloneAttributes then returns false and the
                // child calls receive a null target.
                XmlElement element = XML.AddNodeElement(nodeOut, nodeIn.Name);
                CloneAttributes(nodeIn, element);
                foreach (XmlNode child in nodeIn.ChildNodes)
                {
                    CloneNode(child, element);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorException("Could not clone the node", ex);
            }
        }

        /// <summary>
        /// Returns false for null arguments or any exception; attributes copied before an exception
        /// stay on the target. XmlAttributeCollection.Append replaces a same-name attribute, so
        /// with force the source value wins, and without force only missing attributes are added.
        /// With source a=1 and target a=2: force gives a=1, no force keeps a=2.
        /// </summary>
        public static bool CloneAttributes(XmlNode source, XmlNode target, bool force = true)
        {
            try
            {
                if (source == null ||
                    target == null)
                    return false;
                XmlDocument document = target.OwnerDocument;
                foreach (XmlAttribute att in source.Attributes)
                {
                    if (force ||
                        !HasAttribute(att.Name, target))
                    {
                        XmlAttribute newAtt = document.CreateAttribute(att.Name);
                        newAtt.Value = att.Value;
                        target.Attributes.Append(newAtt);
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Append replaces an existing attribute of the same name, so this works as a set.
        /// Failures, for example a node with no OwnerDocument such as an XmlDocument, are only
        /// logged.
        /// </summary>
        public static void AddAttribute(XmlNode node, string name, string value)
        {
            try
            {
                XmlAttribute newAtt = node.OwnerDocument.CreateAttribute(name);
                newAtt.Value = value;
                node.Attributes.Append(newAtt);
            }
            catch (Exception ex)
            {
                _log.ErrorException(string.Format("Could not add Attribut '{0}' with value '{1}'", name, value), ex);
            }
        }

        /// <summary>
        /// Casts to XmlElement; for a non-element node the cast throws, the exception is swallowed,
        /// and the result is false.
        /// </summary>
        public static bool HasAttribute(string attributeName, XmlNode node)
        {
            if (node == null)
                return false;
            bool hasAttribute = false;
            try
            {
                hasAttribute = ((XmlElement)node).HasAttribute(attributeName);
            }
            catch
            {
            }
            return hasAttribute;
        }

        /// <summary>
        /// Appends a new empty element as the last child. Returns null on failure, so callers must
        /// check the result before using it.
        /// </summary>
        public static XmlElement AddNodeElement(XmlNode node, string name)
        {
            try
            {
                XmlElement element = node.OwnerDocument.CreateElement(name);
                node.AppendChild(element);
                return element;
            }
            catch (Exception ex)
            {
                _log.ErrorException(string.Format("Could not add an element '{0}'", name), ex);
                return null;
            }
        }

        /// <summary>
        /// The text node is appended last; it is not merged with an adjacent text node.
        /// </summary>
        public static void AddNodeText(XmlNode node, string text)
        {
            try
            {
                XmlText newText = node.OwnerDocument.CreateTextNode(text);
                node.AppendChild(newText);
            }
            catch (Exception ex)
            {
                _log.ErrorException(string.Format("Could not add Text '{0}'", text), ex);
            }
        }

        /// <summary>
        /// Get parameters values from an XmlNode attrtibutes, in a Hashtable
        /// </summary>
        /// <param name="attributeName"></param>
        /// <param name="node"></param>
        /// <param name="firstSplitCharacter"></param>
        /// <param name="secondSplitCharacter"></param>
        /// <returns></returns>
        public static Hashtable GetParameters(string attributeName, XmlNode node, char firstSplitCharacter = ';', char secondSplitCharacter = ':')
        {
            // "a:1; b:2; a:3; c; t:1:2" gives {a:"1", b:"2"}. Keys and values are trimmed, the
            // first occurrence of a key wins, and pieces that do not split into exactly two parts
            // are dropped.
            Hashtable retValues = new Hashtable();
            string attrValue = GetAttribute(attributeName, node);
            if (string.IsNullOrEmpty(attrValue))
                return retValues;
            string[] attrValues = attrValue.Split(firstSplitCharacter);
            foreach (string att in attrValues)
            {
                string[] attr = att.Split(secondSplitCharacter);
                if (attr.Length == 2 && 
                    !retValues.ContainsKey(attr[0].Trim()))
                    retValues.Add(attr[0].Trim(), attr[1].Trim());
            }
            return retValues;
        }
           
        /// <summary>
        /// Get parameters values from an XmlNode.innerText, in a List<string[]>
        /// </summary>
        /// <param name="node"></param>
        /// <param name="firstSplitCharacter"></param>
        /// <param name="secondSplitCharacter"></param>
        /// <returns></returns>
        public static List<string[]> GetParameters(XmlNode node, char firstSplitCharacter = ';', char secondSplitCharacter = ':')
        {
            // Unlike the attribute overload, pieces are neither trimmed nor filtered: "a:1;b;"
            // gives ["a","1"], ["b"] and [""]. InnerText joins the text of all descendants.
            List<string[]> retValues = new List<string[]>();
            if (node != null)
            {
                string innerText = node.InnerText;
                if (!string.IsNullOrEmpty(innerText))
                {
                    string[] attrValues = innerText.Split(firstSplitCharacter);
                    foreach (string att in attrValues)
                    {
                        string[] attr = att.Split(secondSplitCharacter);
                        retValues.Add(attr);
                    }
                }
            }
            return retValues;
        }

        /// <summary>
        /// Get parameters values from a string value passed, in a List<string[]>
        /// </summary>
        /// <param name="value"></param>
        /// <param name="firstSplitCharacter"></param>
        /// <param name="secondSplitCharacter"></param>
        /// <returns></returns>
        public static List<string[]> GetParameters(string value, char firstSplitCharacter = ';', char secondSplitCharacter = ':')
        {
            // Same splitting as the InnerText overload, applied to a plain string; null or empty
            // input gives an empty list.
            List<string[]> retValues = new List<string[]>();
            if (!string.IsNullOrEmpty(value))
            {
                string[] attrValues = value.Split(firstSplitCharacter);
                foreach (string att in attrValues)
                {
                    string[] attr = att.Split(secondSplitCharacter);
                    retValues.Add(attr);
                }
            }
            return retValues;
        }
    }
}
