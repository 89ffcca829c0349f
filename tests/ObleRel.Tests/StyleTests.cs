/*
 * Checks the client and server InddManager style and preflight helpers on the same documents:
 * extraction to XML, merging and updating from a referent file, renaming and replacing paragraph
 * styles in both the document and its XML, lookup by name, colour instantiation and preflight
 * profiles. Styled builds a document with paragraph styles Body.Cover1 and Title and character
 * style Bold, and most Theories start from it. Import effects are simulated by handlers registered
 * under a method name in StandIn.Of(...).Answers, and recorded calls with their arguments are what
 * the assertions read back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using InDesignStandIn;
using Xunit;
using ClientManager = ObleRel.Client.InddManager;
using ServerManager = ObleRel.Server.InddManager;

namespace ObleRel.Tests
{
    /// <summary>Styles (extract, merge, update, replace) and preflight profiles.</summary>
    public class StyleTests
    {
        /// <summary>
        /// Shared with ConnectorTests so every Theory here runs for the same set of library names.
        /// </summary>
        public static readonly object[][] Libraries = ConnectorTests.Libraries;

        /// <summary>A style in 9.5 pt Minion, black, left aligned.</summary>
        private static dynamic Style(dynamic collection, string kind, string name)
        {
            dynamic style = Application.Put(collection, kind);
            style.Name = name;
            style.AppliedFont = "Minion";
            style.FontStyle = "Regular";
            style.FillColor = null;
            style.Capitalization = 1852797549;
            style.PointSize = 9.5;
            style.Skew = 0.0;
            style.Underline = false;
            style.Position = 1852797549;
            style.Justification = 1818584692;
            return style;
        }

        private static dynamic Styled(string library, string path = "/tmp/styled.indd")
        {
            dynamic document = Application.Document(library, path);
            Style(document.ParagraphStyles, "ParagraphStyle", "Body.Cover1");
            Style(document.ParagraphStyles, "ParagraphStyle", "Title");
            Style(document.CharacterStyles, "CharacterStyle", "Bold");
            return document;
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void StylesAreExtractedToXml(string library)
        {
            // Paragraph styles become paragraph elements in document order and the character style
            // becomes a character element carrying size, font, style, justification and
            // capitalization.
            dynamic document = Styled(library);
            XmlDocument xml = library == "client" ? ClientManager.ExtractStyle(document) : ServerManager.ExtractStyle(document);
            Assert.Equal("Body.Cover1,Title", string.Join(",", xml.SelectNodes("/document/paragraphs/paragraph/@style").Cast<XmlNode>().Select(n => n.Value)));
            var bold = xml.SelectSingleNode("/document/characters/character");
            Assert.Equal(new[] { "Bold", "9.5", "Minion", "Regular", "Left", "idNormal" }, new[] { "style", "fontSize", "fontFamily", "fontStyle", "fontJustification", "fontCapitalization" }.Select(a => bold.Attributes[a].Value));
            var file = Application.Temp() + ".xml";
            // The overload with a file name also writes the XML to that file.
            if (library == "client") ClientManager.ExtractStyle(document, file); else ServerManager.ExtractStyle(document, file);
            Assert.Contains("paragraphs", File.ReadAllText(file));
        }

        /// <summary>Importing paragraph or character styles into the document adds one named "Imported".</summary>
        private static void ImportAddsAStyle(dynamic document)
        {
            // The handler receives the ImportStyles arguments; the first one is the format, and
            // only the paragraph and character formats add a style.
            StandIn.Of(document).Answers["ImportStyles"] = (Func<object[], object>)(args =>
            {
                if (args[0].ToString() == "idParagraphStylesFormat")
                    Style(document.ParagraphStyles, "ParagraphStyle", "Imported");
                if (args[0].ToString() == "idCharacterStylesFormat")
                    Style(document.CharacterStyles, "CharacterStyle", "Imported");
                return null;
            });
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void MergeImportsTheReferentStylesAndRemovesUnusedOnes(string library)
        {
            var referent = Application.Temp() + ".indd";
            // The referent must exist as a file; the last assertion shows that a missing one
            // throws.
            File.WriteAllText(referent, "");
            dynamic document = Styled(library);
            Application.Put(document.ParagraphStyleGroups, "ParagraphStyle");
            Application.Put(document.CellStyleGroups, "CellStyle");
            ImportAddsAStyle(document);
            dynamic application = document.Parent;
            // Every import uses overwrite-all loading and reads from the referent file.
            if (library == "client") ClientManager.MergeStyle(document, referent, application, false, null, true);
            else ServerManager.MergeStyle(document, referent, application, false, null, true);
            // Paragraph and cell style groups are emptied by the merge.
            Assert.Equal(0, document.ParagraphStyleGroups.Count + document.CellStyleGroups.Count);
            Assert.Equal(new[] { "idLoadAllWithOverwrite" }, StandIn.CallsOf((object)document, "ImportStyles").Select(c => c[2].ToString()).Distinct());
            Assert.Equal(referent, Application.LastCall(document, "ImportStyles")[1]);
            // Each import adds an "Imported" style, giving 3 and 2; ending at 2 and 1 shows that
            // unused styles were removed afterwards.
            Assert.Equal(new[] { 2, 1 }, new int[] { document.ParagraphStyles.Count, document.CharacterStyles.Count });
            Assert.Throws<Exception>(() => { if (library == "client") ClientManager.MergeStyle(document, referent + ".missing", application); else ServerManager.MergeStyle(document, referent + ".missing", application); });
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void MergeUpdatesTheReferentAndWritesItsStyles(string library)
        {
            var referentFile = Application.Temp() + ".indd";
            var current = Application.Temp() + ".indd";
            File.WriteAllText(referentFile, "");
            File.WriteAllText(current, "");
            dynamic document = Styled(library);
            dynamic application = document.Parent;
            // Opens the referent so the styles written from it can be checked.
            dynamic referent = application.Open(referentFile);
            Style(referent.ParagraphStyles, "ParagraphStyle", "Title");
            // With the update flag and the current file, the referent imports paragraph styles and
            // then character styles from the current file without overwriting its own, is closed
            // with saving, and its styles are written to an XML file of the same name.
            if (library == "client") ClientManager.MergeStyle(document, referentFile, application, true, current);
            else ServerManager.MergeStyle(document, referentFile, application, true, current);
            Assert.Equal(new[] { "idParagraphStylesFormat " + current + " idDoNotLoadTheStyle", "idCharacterStylesFormat " + current + " idDoNotLoadTheStyle" }, StandIn.CallsOf((object)referent, "ImportStyles").Select(c => string.Join(" ", c)));
            Assert.Equal("idYes", Application.LastCall(referent, "Close")[0].ToString());
            Assert.Contains("Title", File.ReadAllText(Path.ChangeExtension(referentFile, ".xml")));

            // UpdateStyles ends with an import of cell styles into the document, again without
            // overwriting.
            if (library == "client") ClientManager.UpdateStyles(application, document, referentFile);
            else ServerManager.UpdateStyles(application, document, referentFile);
            Assert.Equal("idDoNotLoadTheStyle", Application.LastCall(document, "ImportStyles")[2].ToString());
            Assert.Equal("idCellStylesFormat", Application.LastCall(document, "ImportStyles")[0].ToString());
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void ParagraphStylesAreRenamedOrReplacedInTheDocumentAndItsXml(string library)
        {
            dynamic document = Styled(library);
            dynamic cover = document.ParagraphStyles[1];
            dynamic head = Style(document.ParagraphStyles, "ParagraphStyle", "Head");
            dynamic title = document.ParagraphStyles[2];
            var xml = new XmlDocument();
            xml.LoadXml("<a><p style='Body.Cover1'/><p style='Title'/><p style='Other'/></a>");
            // The lower-case "cover1" still matches Body.Cover1, which is renamed with its "Body."
            // prefix kept; Title is deleted with Head given as its replacement.
            if (library == "client") { ClientManager.ReplaceParagraphStyle(document, "cover1", "USA.Cover1", xml); ClientManager.ReplaceParagraphStyle(document, "Title", "Head", xml); }
            else { ServerManager.ReplaceParagraphStyle(document, "cover1", "USA.Cover1", xml); ServerManager.ReplaceParagraphStyle(document, "Title", "Head", xml); }
            Assert.Equal("Body.USA.Cover1", cover.Name);
            Assert.Same(head, Application.LastCall(title, "Delete")[0]);
            // The XML follows the same renames, and a style not involved is left alone.
            Assert.Equal("Body.USA.Cover1,Head,Other", string.Join(",", xml.SelectNodes("//p/@style").Cast<XmlNode>().Select(n => n.Value)));

            document = Styled(library);
            cover = document.ParagraphStyles[1];
            // When the new name already exists, the matching style is deleted and replaced by the
            // existing one instead of being renamed; a null XML is accepted.
            dynamic target = Style(document.ParagraphStyles, "ParagraphStyle", "Body.USA.Cover1");
            if (library == "client") ClientManager.ReplaceParagraphStyle(document, "cover1", "USA.Cover1", null);
            else ServerManager.ReplaceParagraphStyle(document, "cover1", "USA.Cover1", null);
            Assert.Equal("Body.USA.Cover1", target.Name);
            Assert.Same(target, Application.LastCall(cover, "Delete")[0]);
        }

        [Fact]
        public void ParagraphStylesAreRenamedInXmlOnlyToAStyleItLists()
        {
            var xml = new XmlDocument();
            xml.LoadXml("<a><paragraphs><paragraph style='Body.USA'/></paragraphs><p style='Body'/><p style='Title'/></a>");
            // Case-insensitive on every element: "body" finds both the listed style and the one
            // used in a p element.
            Assert.Equal(new[] { "Body.USA", "Body" }, ClientManager.GetParagraphStyles((dynamic)xml, "body", "*", false));
            // With the p element name and true, only the style used in p elements is returned.
            Assert.Equal(new[] { "Body" }, ServerManager.GetParagraphStyles(xml, "Body", "p", true));
            // Body is renamed because Body.USA is listed under paragraphs; Title.USA is not
            // listed, so Title stays, and a null XML does not throw.
            ClientManager.ReplaceParagraphStyle(xml, "body", "Body.USA");
            ServerManager.ReplaceParagraphStyle(xml, "Title", "Title.USA");
            ServerManager.ReplaceParagraphStyle(null, "Title", "Title.USA");
            Assert.Equal("Body.USA,Title", string.Join(",", xml.SelectNodes("//p/@style").Cast<XmlNode>().Select(n => n.Value)));
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void ParagraphAndStrokeStylesAreFoundByName(string library)
        {
            dynamic document = Styled(library);
            Application.Put(document.StrokeStyles, "StrokeStyle").Name = "Dotted";
            Application.Put(document.StrokeStyles, "StrokeStyle").Name = "Continu";
            var client = library == "client";
            // Reflection picks the overload whose first parameter is a Document, since the XML
            // overload has the same name.
            var find = (client ? typeof(ClientManager) : typeof(ServerManager)).GetMethods().Single(m => m.Name == "GetParagraphStyles" && m.GetParameters()[0].ParameterType.Name == "Document");
            // With false, "E" matches Body.Cover1 and Title regardless of case; the character
            // style Bold is not counted.
            Assert.Equal(2, ((System.Collections.ICollection)find.Invoke(null, new object[] { document, "E", false })).Count);
            // With true, lower-case "title" finds nothing although Title exists.
            Assert.Empty((System.Collections.ICollection)find.Invoke(null, new object[] { document, "title", true }));
            Assert.Same(document.ParagraphStyles[2], client ? ClientManager.GetParagraphStyle(document, "Title") : ServerManager.GetParagraphStyle(document, "Title"));
            // A blank name finds no style and gives null.
            Assert.Null(client ? ClientManager.GetParagraphStyle(document, " ") : ServerManager.GetParagraphStyle(document, " "));
            Assert.Same(document.StrokeStyles[2], client ? ClientManager.GetStrokeStyle(document, "Continu") : ServerManager.GetStrokeStyle(document, "Continu"));
            Assert.Null(client ? ClientManager.GetStrokeStyle(document, "Dashed") : ServerManager.GetStrokeStyle(document, "Dashed"));
        }

        [Theory]
        [InlineData(1919379572, "Right")]
        [InlineData(1667591796, "Center")]
        [InlineData(1818584692, "Left")]
        [InlineData(1718971500, "Justified")]
        [InlineData(1630691955, "Left")]
        public void JustificationIsNamed(int justification, string name)
        {
            // Each library has its own justification enum, so the type is read from the method's
            // parameter and the number is turned into that enum.
            var type = typeof(ClientManager).GetMethod("GetJustification").GetParameters()[0].ParameterType;
            Assert.Equal(name, ClientManager.GetJustification((dynamic)Enum.ToObject(type, justification)));
            type = typeof(ServerManager).GetMethod("GetJustification").GetParameters()[0].ParameterType;
            Assert.Equal(name, ServerManager.GetJustification((dynamic)Enum.ToObject(type, justification)));
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void ColoursAreInstantiatedThroughATemporaryCopy(string library)
        {
            var current = Application.Temp() + ".indd";
            File.WriteAllText(current, "");
            dynamic document = Styled(library);
            dynamic application = document.Parent;
            var colors = new List<Tuple<string, string>> { Tuple.Create("Red", "Blue") };
            // The document imports from a temporary copy named after the current file.
            if (library == "client") ClientManager.InstantiateColor(application, document, current, null, colors);
            else ServerManager.InstantiateColor(application, document, current, null, colors);
            var temporary = current + "_temp.indd";
            Assert.True(File.Exists(temporary));
            Assert.Equal(temporary, Application.LastCall(document, "ImportStyles")[1]);
            // The copy is the second open document: it imports from the current file, is saved as
            // the temporary file and closed without saving again.
            dynamic copy = application.Documents[2];
            Assert.Equal(temporary, copy.FullName);
            Assert.Equal(current, Application.LastCall(copy, "ImportStyles")[1]);
            Assert.Equal(temporary, Application.LastCall(copy, "Save")[0]);
            Assert.Equal("idNo", Application.LastCall(copy, "Close")[0].ToString());
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void PreflightProfilesAreLoadedCheckedAndSaved(string library)
        {
            dynamic document = Application.Document(library);
            dynamic application = document.Parent;
            var client = library == "client";
            // Loading a profile adds an empty profile to the application, which the insert then
            // names.
            StandIn.Of(application).Answers["LoadPreflightProfile"] = (Func<object[], object>)(args => Application.Put(application.PreflightProfiles, "PreflightProfile"));
            if (client) ClientManager.InsertPreflightProfile(application, "/tmp/print.idpp", "Print");
            else ServerManager.InsertPreflightProfile(application, "/tmp/print.idpp", "Print");
            dynamic print = application.PreflightProfiles[1];
            Assert.Equal("Print", print.Name);
            // Inserting a second file under an existing name keeps one profile and updates that
            // one instead.
            if (client) ClientManager.InsertPreflightProfile(application, "/tmp/print2.idpp", "Print");
            else ServerManager.InsertPreflightProfile(application, "/tmp/print2.idpp", "Print");
            Assert.Equal(1, application.PreflightProfiles.Count);
            Assert.Single(StandIn.CallsOf(print, "Update"));
            Assert.Same(print, client ? ClientManager.GetPreflightProfile(application, "Print") : ServerManager.GetPreflightProfile(application, "Print"));

            // An empty string means no problems were reported; the run adds a process for the
            // document with the profile and sets the working profile name.
            Assert.Equal("", client ? ClientManager.CheckPreflight(application, document, "Print") : ServerManager.CheckPreflight(application, document, "Print"));
            dynamic process = application.PreflightProcesses[1];
            Assert.Same(print, Application.LastCall(application.PreflightProcesses, "Add")[1]);
            Assert.Equal("Print", document.PreflightOptions.PreflightWorkingProfile);
            process.TargetObject = document;
            process.ProcessResults = "Missing font: Minion\r\n";
            // Process results are returned as they are, and every check waits for its process.
            Assert.Equal("Missing font: Minion\r\n", client ? ClientManager.CheckPreflight(application, document, "Print") : ServerManager.CheckPreflight(application, document, "Print"));
            Assert.Equal(2, StandIn.CallsOf(process, "WaitForProcess").Count);
            // A result of "None" counts as no problems and gives an empty string.
            process.ProcessResults = "None\r\n";
            Assert.Equal("", client ? ClientManager.CheckPreflight(application, document, "Print") : ServerManager.CheckPreflight(application, document, "Print"));
            // Without preflight options, the check returns a fixed message instead of throwing.
            document.PreflightOptions = null;
            Assert.Equal("Impossible de charger le preflight", client ? ClientManager.CheckPreflight(application, document, "Print") : ServerManager.CheckPreflight(application, document, "Print"));

            // The profiles folder does not exist yet; extracting creates it and saves the profile
            // there.
            var file = Path.Combine(Application.Temp(), "profiles", "print.idpp");
            if (client) ClientManager.ExtractPreflightProfile(application, file, "Print");
            else ServerManager.ExtractPreflightProfile(application, file, "Print");
            Assert.Equal(file, Application.LastCall(print, "Save")[0]);
            Assert.True(Directory.Exists(Path.GetDirectoryName(file)));
        }

        [Fact]
        public void GeometricBoundsAreComparedValueByValue()
        {
            Assert.True(ClientManager.CompareGeometricBounds(new object[] { 1.0, 2.0 }, new object[] { 1.0, 2.0 }));
            Assert.False(ServerManager.CompareGeometricBounds(new object[] { 1.0, 2.0 }, new object[] { 1.0, 3.0 }));
            // Arrays of different length compare unequal.
            Assert.False(ClientManager.CompareGeometricBounds(new object[] { 1.0 }, new object[] { 1.0, 2.0 }));
        }
    }
}
