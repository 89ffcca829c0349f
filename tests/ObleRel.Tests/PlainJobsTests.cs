/*
 * Exercises helpers that need no host application: unit conversion in both InddManagers, the XML
 * class with its sortable TAXmlDocument and attribute readers, StringExtension comparison and
 * rounding, InddDouble, the XML and JSON serializers, EnumUtil, and IO copying. Most checks call
 * the Client and Server versions with the same input and expect the same result. Items parses a
 * string into a TAXmlDocument. Order lists the children's "k" attributes, so a sort's result reads
 * as a string such as "2,1,3".
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using ObleRel.Client;
using Xunit;
using ClientManager = ObleRel.Client.InddManager;
using ServerManager = ObleRel.Server.InddManager;

namespace ObleRel.Tests
{
    /// <summary>Jobs that need no application: units, XML, strings, JSON and files.</summary>
    public class PlainJobsTests
    {
        [Theory]
        [InlineData("12", 22)]
        [InlineData("12mm", 22)]
        [InlineData("1.5cm", 25)]
        [InlineData("50%", 105)]
        [InlineData("72pt", 35.4)]
        [InlineData("96px", 35.4)]
        [InlineData("1in", 35.4)]
        [InlineData("1ag", 11.8143)]
        [InlineData("1p6", 16.35)]
        [InlineData("1c2", 15.2176)]
        [InlineData("0.5p", 12.1167)]
        [InlineData("2c", 19.024)]
        public void ConvertUnitGivesMillimetresFromThePageEdge(string position, double expected)
        {
            // Each absolute length comes back as millimetres plus 10. For example, 1.5cm gives 15
            // + 10 = 25, 72pt and 1in both give 25.4 + 10 = 35.4, and 1p6 is 18 points, so 6.35 +
            // 10 = 16.35. A bare "12" is read as millimetres, and 50% gives 105. Results are
            // compared to three decimals.
            Assert.Equal(expected, ClientManager.ConvertUnit(position, 210, 10, 10), 3);
            Assert.Equal(expected, ServerManager.ConvertUnit(position, 210, 10, 10), 3);
        }

        [Fact]
        public void ConvertUnitOfNothingIsZeroAndConvertsToPointsOrPixels()
        {
            // Empty and null positions both give 0 rather than throwing.
            Assert.Equal(0, ClientManager.ConvertUnit("", 210, 10, 10));
            Assert.Equal(0, ServerManager.ConvertUnit(null, 210, 10, 10));
            // The two-argument overload converts to the named unit, so one inch is 72 points. With
            // "px" the third argument sets the pixels per inch, so 1in at 300 gives 300, and 300px
            // stays 300.
            Assert.Equal(72, ClientManager.ConvertUnit("1in", "pt"), 6);
            Assert.Equal(72, ServerManager.ConvertUnit("1in", "pt"), 6);
            Assert.Equal(300, ClientManager.ConvertUnit("1in", "px", 300), 6);
            Assert.Equal(300, ServerManager.ConvertUnit("1in", "px", 300), 6);
            Assert.Equal(300, ClientManager.ConvertUnit("300px", "px", 300), 6);
            Assert.Equal(300, ServerManager.ConvertUnit("300px", "px", 300), 6);
            Assert.Equal(25.4, ClientManager.ConvertUnit("1in", "cm"), 6);
            // The result is written as the number, a space and the unit. For "px" the Client
            // version returns an empty string.
            Assert.Equal("12 mm", ClientManager.ConvertUnitWithUnit("1.2cm", "mm"));
            Assert.Equal("12 mm", ServerManager.ConvertUnitWithUnit("1.2cm", "mm"));
            Assert.Equal("", ClientManager.ConvertUnitWithUnit("1.2cm", "px"));
        }

        [Fact]
        public void ConvertUnitReadsTheDecimalPointUnderAnyCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as its decimal separator, so these checks pass only if the dot in
            // "1.5cm" is parsed independently of the culture. The finally block restores the
            // culture so later tests are unaffected.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(15, ClientManager.ConvertUnit("1.5cm"), 6);
                Assert.Equal(15, ServerManager.ConvertUnit("1.5cm"), 6);
                Assert.Equal(16.35, ServerManager.ConvertUnit("1p6.0", 0, 10), 3);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        private static XML.TAXmlDocument Items(string xml)
        {
            var document = new XML.TAXmlDocument();
            document.LoadXml(xml);
            return document;
        }

        private static string Order(XmlNode parent)
        {
            return string.Join(",", parent.ChildNodes.Cast<XmlNode>().Select(n => XML.GetAttribute("k", n)));
        }

        [Fact]
        public void SortOrdersChildrenWithEachSorter()
        {
            // Each child has a different name, attribute count, child count and text, so each
            // sorter below gives a visible order.
            var document = Items("<r><b k='1' n='10'>z</b><a k='2' n='9' x='1'><c/><c/></a><c k='3' n='x'>y<d/></c></r>");
            var root = document.DocumentElement;
            document.Sort(root, new XML.TAXmlDocument.TAXSNodeName());
            Assert.Equal("2,1,3", Order(root));
            // Attribute n sorted as int, descending: 10 then 9, and the non-numeric "x" goes last.
            document.Sort(root, new XML.TAXmlDocument.TAXSNodeAttribute<int>("n", XML.TAXmlDocument.SortType.Descending));
            Assert.Equal("1,2,3", Order(root));
            document.Sort(root, new XML.TAXmlDocument.TAXSChildCount(XML.TAXmlDocument.SortType.Descending));
            Assert.Equal("2,3,1", Order(root));
            // Sorting by attribute count, ascending: c and b have two attributes each and keep
            // their previous relative order 3 then 1, and a with three comes last. Ties therefore
            // keep the order left by the previous sort.
            document.Sort(root, new XML.TAXmlDocument.TAXSAttributeCount());
            Assert.Equal("3,1,2", Order(root));
            document.Sort(root, new XML.TAXmlDocument.TAXSInnerText());
            Assert.Equal("2,3,1", Order(root));
            document.Sort(root, new XML.TAXmlDocument.TAXSInnerValue<int>(XML.TAXmlDocument.SortType.Descending));
            Assert.Equal("2,3,1", Order(root));
            // Sorting by child count first, then by name descending, gives b, c, a.
            document.Sort(root, new XML.TAXmlDocument.TAXSMulti(new XML.TAXmlDocument.TAXSChildCount(), new XML.TAXmlDocument.TAXSNodeName(XML.TAXmlDocument.SortType.Descending)));
            Assert.Equal("1,3,2", Order(root));
            // Sorting a root with no children throws.
            Assert.Throws<Exception>(() => document.Sort(Items("<r/>").DocumentElement, new XML.TAXmlDocument.TAXSNodeName()));
        }

        [Fact]
        public void SortOfANodeListMovesTheirParents()
        {
            var document = Items("<r><h k='0'/><p k='1'><v>2</v></p><p k='2'><v>1</v></p></r>");
            // Sorting the v nodes moves their p parents: values 1 then 2 put k=2 before k=1, and
            // the h element stays first.
            document.Sort(document.SelectNodes("/r/p/v"), new XML.TAXmlDocument.TAXSInnerValue<int>());
            Assert.Equal("0,2,1", Order(document.DocumentElement));
        }

        [Fact]
        public void AttributeReadersFallBackToTheirDefault()
        {
            var node = Items("<n i='4' d='2.46' b='True' bad='x' e=''/>").DocumentElement;
            Assert.Equal("4", XML.GetAttribute("i", node));
            // A null node gives an empty string instead of an error.
            Assert.Equal("", XML.GetAttribute("i", null));
            Assert.Equal(new[] { "2.46" }, XML.GetAttributes("d", node));
            Assert.Equal(4, XML.GetAttributeToInt("i", node));
            // A non-numeric value or an empty value falls back to the given default, 7.
            Assert.Equal(7, XML.GetAttributeToInt("bad", node, 7));
            Assert.Equal(7, XML.GetAttributeToInt("e", node, 7));
            Assert.Null(XML.GetAttributeToIntNullable("missing", node));
            Assert.Equal(4, XML.GetAttributeToIntNullable("i", node));
            // The double reader rounds to one decimal, so 2.46 reads as 2.5.
            Assert.Equal(2.5, XML.GetAttributeToDouble("d", node));
            Assert.Equal(2.5, XML.GetAttributeToDoubleNullable("d", node));
            Assert.Null(XML.GetAttributeToDoubleNullable("bad", node));
            Assert.True(XML.GetAttributeToBool("b", node));
            Assert.True(XML.GetAttributeToBool("bad", node, true));
            Assert.Null(XML.GetAttributeToBoolNullable("bad", node));
        }

        [Fact]
        public void AlignmentsAndExportSettingsAreReadIgnoringCase()
        {
            // Enum values are matched ignoring case, e.g. "BOTTOM" and "cmyk".
            var node = Items("<n verticalAlignment='BOTTOM' horizontalAlignment='Right' alignment='auto' exportQuality='Low' jpgExportColor='cmyk' pngExportQuality='maximum' pngExportColor='gray'/>").DocumentElement;
            Assert.Equal(XML.VerticalAlignment.Bottom, XML.GetVerticalAlignment(node));
            Assert.Equal(XML.HorizontalAlignment.Right, XML.GetHorizontalAlignment(node));
            Assert.Equal(XML.ColumnsAlignment.Auto, XML.GetColumnsAlignment(node));
            // A missing attribute name returns the supplied default, and a null node gives High
            // for export quality.
            Assert.Equal(XML.VerticalAlignment.Top, XML.GetVerticalAlignment(node, "other", XML.VerticalAlignment.Top));
            Assert.Equal(Export.ExportQualities.Low, XML.GetExportQuality(node));
            Assert.Equal(Export.ExportColors.CMYK, XML.GetExportColor(node));
            Assert.Equal(Export.PngExportQualities.Maximum, XML.GetPngExportQuality(node));
            Assert.Equal(Export.PngExportColors.Gray, XML.GetPngExportColor(node));
            Assert.Equal(Export.ExportQualities.High, XML.GetExportQuality(null));
        }

        [Theory]
        [InlineData("image;TextFrame", XML.RemoveEmptyElement.Image | XML.RemoveEmptyElement.TextFrame)]
        [InlineData("true;page", XML.RemoveEmptyElement.Image | XML.RemoveEmptyElement.TextFrame | XML.RemoveEmptyElement.Page)]
        [InlineData("story;none;page", XML.RemoveEmptyElement.None)]
        [InlineData("story;unknown", XML.RemoveEmptyElement.None)]
        public void RemoveEmptyElementsAreReadFromTheList(string value, XML.RemoveEmptyElement expected)
        {
            var node = Items("<n/>").DocumentElement;
            XML.AddAttribute(node, "removeemptyelements", value);
            Assert.Equal(expected, XML.GetRemoveEmptyElement(node));
        }

        [Fact]
        public void NodesAreClonedAndBuilt()
        {
            var source = Items("<a x='1'><b y='2'>text</b><c/><![CDATA[1<2]]><!--n--></a>");
            var target = Items("<t z='0'/>");
            // CloneNode appends a deep copy of the source under the target, keeping its text,
            // CDATA and comment nodes as they are.
            XML.CloneNode(source.DocumentElement, target.DocumentElement);
            Assert.Equal("<t z=\"0\"><a x=\"1\"><b y=\"2\">text</b><c /><![CDATA[1<2]]><!--n--></a></t>", target.OuterXml);
            // With false, the target keeps its own z attribute and gains x. A null source makes
            // the call return false.
            Assert.True(XML.CloneAttributes(source.DocumentElement, target.DocumentElement, false));
            Assert.Equal("0", XML.GetAttribute("z", target.DocumentElement));
            Assert.Equal("1", XML.GetAttribute("x", target.DocumentElement));
            Assert.False(XML.CloneAttributes(null, target.DocumentElement));
            XML.AddNodeText(XML.AddNodeElement(target.DocumentElement, "d"), "more");
            Assert.Equal("more", target.DocumentElement.LastChild.InnerText);
            var b = source.DocumentElement.FirstChild;
            // Only siblings count: b sees c but not itself.
            Assert.True(XML.HasSiblingNode(b, "c"));
            Assert.False(XML.HasSiblingNode(b, "b"));
        }

        [Fact]
        public void ParametersAreSplitFromText()
        {
            // The attribute is split on ';' and then ':', with spaces trimmed. The first "w" (10)
            // wins over the later 3, and "bad", which has no ':', is dropped, leaving two entries.
            var node = Items("<n p='w: 10;h:5;w:3;bad'>a:1;b</n>").DocumentElement;
            var table = XML.GetParameters("p", node);
            Assert.Equal(2, table.Count);
            Assert.Equal("10", table["w"]);
            Assert.Equal("5", table["h"]);
            // The node overload splits the inner text into arrays instead, so "b" with no ':'
            // becomes a one-element array.
            var list = XML.GetParameters(node);
            Assert.Equal(new[] { "a", "1" }, list[0]);
            Assert.Equal(new[] { "b" }, list[1]);
            Assert.Equal(new[] { "k", "v" }, XML.GetParameters("k:v").Single());
        }

        /// <summary>
        /// Public with a parameterless constructor and public settable properties, which
        /// XmlSerializer needs.
        /// </summary>
        public class Settings
        {
            public string Name { get; set; }
            public int Count { get; set; }
        }

        [Fact]
        public void XmlSerializerRoundTrips()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            // The accented name checks that non-ASCII text survives the file round trip.
            XmlHelper.XmlSerializer(new Settings { Name = "Été", Count = 3 }, file);
            var back = XmlHelper.XmlDeserialize<Settings>(file);
            File.Delete(file);
            Assert.Equal("Été", back.Name);
            Assert.Equal(3, back.Count);
        }

        [Fact]
        public void StringsCompareAndReplaceIgnoringCaseAndAccents()
        {
            // A single true ignores both case and accents, so "THEA" is found in "Théâtre". With
            // false, the same search fails.
            Assert.True(Client.StringExtension.Contains("Théâtre", "THEA", true));
            Assert.True(Server.StringExtension.Contains("Théâtre", "THEA", true));
            Assert.False(Client.StringExtension.Contains("Théâtre", "THEA", false));
            Assert.True(Client.StringExtension.Contains("", "", false));
            Assert.False(Server.StringExtension.Contains("", "a", true));
            Assert.True(Client.StringExtension.Equals("Été", "ete", true, true));
            Assert.True(Server.StringExtension.Equals("Été", "ete", true, true));
            Assert.False(Client.StringExtension.Equals("Été", "etes", true, true));
            // A null compared with "a" is false rather than throwing.
            Assert.False(Server.StringExtension.Equals("a", null, true, true));
            // With both flags true, "cövèr1" matches "COVER1" and is replaced, while "Story." is
            // kept as written.
            Assert.Equal("Story.USA.Cover1", Client.StringExtension.Replace("Story.cövèr1", "COVER1", "USA.Cover1", true, true));
            Assert.Equal("Story.USA.Cover1", Server.StringExtension.Replace("Story.cövèr1", "COVER1", "USA.Cover1", true, true));
            Assert.Equal("abc", Client.StringExtension.Replace("abc", "B", "x", false, false));
            Assert.Equal("abc", Server.StringExtension.Replace("abc", "B", "x", false, false));
            foreach (var replace in new Func<string, string, string, bool, bool, string>[] { Client.StringExtension.Replace, Server.StringExtension.Replace })
            {
                // Ignoring case alone does not match "Café" against "cafe", because the accent
                // still counts.
                Assert.Equal("Le Café", replace("Le Café", "cafe", "x", true, false));
                Assert.Equal("Le Thé noir", replace("Le Cafe\u0301 noir", "CAFE", "Thé", true, true));
                // The hyphen in "co-vèr" does not stop the match with "cover".
                Assert.Equal("Story.Y.x", replace("Story.co-vèr.x", "cover", "Y", true, true));
            }
            Assert.False(Client.StringExtension.Contains("Théâtre", "Theatre", false, false));
            Assert.False(Server.StringExtension.Contains("Théâtre", "Theatre", true, false));
            Assert.False(Client.StringExtension.Equals("Été", "Ete", false, false));
            Assert.False(Server.StringExtension.Equals("Été", "ete", true, false));
            Assert.Equal("Ecole", Client.StringExtension.ReplaceAccent("École"));
            Assert.Equal("Ecole", Server.StringExtension.ReplaceAccent("École"));
        }

        [Fact]
        public void DoublesAreRoundedToOneDecimalByDefault()
        {
            // Values round to one decimal by default, 2.46 to 2.5, or to the requested number of
            // digits, 2.456 to 2.46. The object and string overloads behave the same way.
            Assert.Equal(2.5, Client.StringExtension.ToDouble(2.46));
            Assert.Equal(2.46, Server.StringExtension.ToDouble(2.456, 2));
            Assert.Equal(2.5, Client.StringExtension.ToDouble((object)2.46));
            Assert.Equal(2.5, Server.StringExtension.ToDouble("2.46"));
            Assert.Equal(2.5.ToString(), Client.StringExtension.ToString(2.46));
            Assert.Equal(76.4, (double)(InddDouble)76.4350001);
            // 0.25 comes back as 0.2, so this tie does not round up.
            Assert.Equal(0.2, (double)(Server.InddDouble)0.25);
        }

        [Fact]
        public void NodeListsGiveTheirInnerXmlAndAreRemoved()
        {
            var document = Items("<r><a><b/></a><a>t</a><c/></r>");
            // The inner XML of each listed node is joined: "<b />" from the first a and "t" from
            // the second.
            Assert.Equal("<b />t", Client.StringExtension.InnerXml(document.SelectNodes("/r/a")));
            // Remove detaches every listed node, leaving only c under the root.
            Server.StringExtension.Remove(document.SelectNodes("/r/a"));
            Assert.Equal("<r><c /></r>", document.OuterXml);
        }

        [Fact]
        public void JsonRoundTripsAndEnumValuesAreListed()
        {
            var json = JsonHelper.JsonSerializer(new EmbededInformation { ObjectId = 12, ObjectName = "Main" });
            Assert.Equal(12, JsonHelper.JsonDeserialize<EmbededInformation>(json).ObjectId);
            var server = Server.JsonHelper.JsonDeserialize<Server.EmbededInformation>(Server.JsonHelper.JsonSerializer(new Server.EmbededInformation { ObjectName = "Main" }));
            Assert.Equal("Main", server.ObjectName);
            // Empty JSON gives null, and serializing null gives an empty string.
            Assert.Null(JsonHelper.JsonDeserialize<EmbededInformation>(""));
            Assert.Equal("", Server.JsonHelper.JsonSerializer<Server.EmbededInformation>(null));
            // The enum's values are expected in exactly this order.
            Assert.Equal(new[] { ClientManager.idExport.idPDF, ClientManager.idExport.idJPG, ClientManager.idExport.idIDMS, ClientManager.idExport.idPNG }, EnumUtil.GetValues<ClientManager.idExport>());
            Assert.Equal(4, Server.EnumUtil.GetValues<ServerManager.idExport>().Count());
        }

        [Fact]
        public void FilesAreCopiedRecursivelySkippingExcludedExtensions()
        {
            var root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // Only the directories in/sub are created; file.txt itself is not, which is why it is
            // absent from the copies.
            Client.IO.CreateDirectoryFromPathFile(Path.Combine(root, "in", "sub", "file.txt"));
            foreach (var name in new[] { "a.indd", "a.idlk", "b.log", "sub/c.indd", "sub/d.indb" })
                File.WriteAllText(Path.Combine(root, "in", name), name);
            // Only the .indd files end up copied: .log is excluded by the argument, and neither
            // .idlk nor .indb appears in the copy.
            Client.IO.CopyFiles(Path.Combine(root, "in"), Path.Combine(root, "client"), new[] { ".log" });
            Server.IO.CopyFiles(Path.Combine(root, "in"), Path.Combine(root, "server"), new[] { ".log" });
            foreach (var copy in new[] { "client", "server" })
            {
                // Removing the root, the copy folder name and two separators leaves each path
                // relative to the copy folder.
                var files = Directory.GetFiles(Path.Combine(root, copy), "*", SearchOption.AllDirectories).Select(f => f.Substring(root.Length + copy.Length + 2)).OrderBy(f => f);
                Assert.Equal(new[] { "a.indd", Path.Combine("sub", "c.indd") }, files);
            }
            // CopyFile creates the missing target directories, here one/two and three.
            Client.IO.CopyFile(Path.Combine(root, "in", "b.log"), Path.Combine(root, "one", "two", "b.log"));
            Server.IO.CopyFile(Path.Combine(root, "in", "b.log"), Path.Combine(root, "three", "b.log"));
            Assert.Equal("b.log", File.ReadAllText(Path.Combine(root, "one", "two", "b.log")));
            Assert.True(File.Exists(Path.Combine(root, "three", "b.log")));
            // A missing source file raises FileNotFoundException in both libraries.
            Assert.Throws<FileNotFoundException>(() => Client.IO.CopyFile(Path.Combine(root, "missing"), Path.Combine(root, "x"), 2));
            Assert.Throws<FileNotFoundException>(() => Server.IO.CopyFile(Path.Combine(root, "missing"), Path.Combine(root, "x"), 2));
            Directory.Delete(root, true);
        }
    }
}
