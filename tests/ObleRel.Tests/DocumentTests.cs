using System;
using InDesignStandIn;
using Xunit;
using ClientManager = ObleRel.Client.InddManager;
using ServerManager = ObleRel.Server.InddManager;

namespace ObleRel.Tests
{
    /// <summary>Folios, look-ups and page geometry, on a document of the stand-in.</summary>
    public class DocumentTests
    {
        /// <summary>
        /// Reuses the connector tests' rows, so each theory runs once for "client" and once for
        /// "server".
        /// </summary>
        public static readonly object[][] Libraries = ConnectorTests.Libraries;

        /// <summary>Five pages; a section with prefix "A" numbered from 5 starts at the fourth.</summary>
        private static dynamic Paginated(string library)
        {
            dynamic document = Application.Document(library);
            // The new document already has a page, so four more make five.
            for (var i = 0; i < 4; i++)
                document.Pages.Add();
            // The section starts at page 4 and numbers that page 5 with prefix "A".
            dynamic section = document.Sections.Add(document.Pages[4]);
            section.SectionPrefix = "A";
            section.PageNumberStart = 5;
            return document;
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void FoliosFollowTheSectionOfEachPage(string library)
        {
            dynamic document = Paginated(library);
            Func<dynamic, Tuple<int, string>> folio = page => library == "client" ? ClientManager.GetFolio(page) : ServerManager.GetFolio(page);
            // Items other than pages go to the untyped overload through a call site of their own:
            // every stand-in object has the same runtime type, so a site bound for a page would
            // cast them to Page.
            Func<object, Tuple<int, string>> folioOfItem = item => library == "client" ? ClientManager.GetFolio(item) : ServerManager.GetFolio(item);
            // Page 3 lies before the section, giving folio 3 and no prefix; page 5 is the
            // section's second page, so 5 + 1 = 6 with "A".
            Assert.Equal(Tuple.Create(3, (string)null), folio(document.Pages[3]));
            Assert.Equal(Tuple.Create(6, "A"), folio(document.Pages[5]));
            // GetPageIndex gives the zero-based position, so page 5 gives 4 whatever its folio.
            Assert.Equal(4, library == "client" ? ClientManager.GetPageIndex(document.Pages[5]) : ServerManager.GetPageIndex(document.Pages[5]));

            // A paragraph takes the folio of its parent text frame's page, here page 4, numbered 5
            // in section A.
            dynamic frames = StandIn.Of(document).New("TextFrames");
            Application.Put(frames, "TextFrame").ParentPage = document.Pages[4];
            dynamic paragraph = StandIn.Of(document).New("Paragraph");
            paragraph.ParentTextFrames = frames;
            Assert.Equal(Tuple.Create(5, "A"), folioOfItem(paragraph));
            // A hyperlink destination reaches the same frame through the paragraph of its
            // destination text.
            dynamic destination = StandIn.Of(document).New("HyperlinkTextDestination");
            destination.DestinationText = StandIn.Of(document).New("Text");
            destination.DestinationText.Paragraphs = StandIn.Of(document).New("Paragraphs");
            Application.Put(destination.DestinationText.Paragraphs, "Paragraph").ParentTextFrames = frames;
            Assert.Equal(Tuple.Create(5, "A"), folioOfItem(destination));
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void PagesAreFoundByFolio(string library)
        {
            dynamic document = Paginated(library);
            Func<dynamic, int> number = folio => library == "client" ? ClientManager.GetPageFromFolio(document, folio).DocumentOffset : ServerManager.GetPageFromFolio(document, folio).DocumentOffset;
            // Folio 2 is an unprefixed page at offset 1; the folio (6, "A") is page 5 at offset 4.
            Assert.Equal(1, number(2));
            Assert.Equal(4, number(Tuple.Create(6, "A")));
            // A plain 6 finds nothing, as pages 4 and 5 belong to section A, and folio 9 in A lies
            // beyond the document.
            Assert.Null(library == "client" ? ClientManager.GetPageFromFolio(document, 6) : ServerManager.GetPageFromFolio(document, 6));
            Assert.Null(library == "client" ? ClientManager.GetPageFromFolio(document, Tuple.Create(9, "A")) : ServerManager.GetPageFromFolio(document, Tuple.Create(9, "A")));
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void ItemsAreFoundByIdAndName(string library)
        {
            dynamic document = Application.Document(library);
            dynamic story = Application.Put(document.Stories, "Story");
            story.Id = 7;
            // Table 8 sits in story 7, and table 9 is nested in a cell of table 8.
            Application.Put(story.Tables, "Table").Id = 8;
            dynamic cell = Application.Put(story.Tables[1].Cells, "Cell");
            dynamic nested = Application.Put(cell.Tables, "Table");
            nested.Id = 9;
            // The rectangle is placed only in AllPageItems.
            dynamic frame = Application.Put(document.AllPageItems, "Rectangle");
            frame.Id = 10;
            frame.ContentType = 1735553140;
            Application.Put(document.Layers, "Layer").Name = "Texts";
            dynamic images = Application.Put(document.Layers, "Layer");
            images.Name = "Images";
            var client = library == "client";

            Assert.Equal(7, (client ? ClientManager.StoryFromId(document, 7) : ServerManager.StoryFromId(document, 7)).Id);
            // An id that matches no story gives null.
            Assert.Null(client ? ClientManager.StoryFromId(document, 0) : ServerManager.StoryFromId(document, 0));
            Assert.Same(frame, client ? ClientManager.ItemFromId(document, 10) : ServerManager.ItemFromId(document, 10));
            Assert.Equal(8, (client ? ClientManager.TableFromId(document, 7, 8) : ServerManager.TableFromId(document, 7, 8)).Id);
            // TableFromId finds table 9 nested inside a cell of the story's table, and gives null
            // for an unknown id.
            Assert.Same(nested, client ? ClientManager.TableFromId(document, 7, 9) : ServerManager.TableFromId(document, 7, 9));
            Assert.Null(client ? ClientManager.TableFromId(document, 7, 11) : ServerManager.TableFromId(document, 7, 11));
            // Layer names are matched with case.
            Assert.Same(images, client ? ClientManager.LayerByName(document, "Images") : ServerManager.LayerByName(document, "Images"));
            Assert.Null(client ? ClientManager.LayerByName(document, "images") : ServerManager.LayerByName(document, "images"));
            // The frame's content type number is expected back as idGraphicType; an object with no
            // content type set gives 0.
            Assert.Equal("idGraphicType", (client ? ClientManager.GetContentType(frame) : ServerManager.GetContentType(frame)).ToString());
            Assert.Equal(0, (int)(client ? ClientManager.GetContentType(StandIn.Create("Layer")) : ServerManager.GetContentType(StandIn.Create("Layer"))));
        }

        /// <summary>A 210 x 300 page 2 with margins 10, 20, 30, 40 and guides at 15, 280 and 195.</summary>
        private static dynamic Guided(string library)
        {
            dynamic document = Application.Document(library);
            // The page size is set in the document preferences and the margins on the added page,
            // which is page 2.
            document.DocumentPreferences.PageWidth = 210.0;
            document.DocumentPreferences.PageHeight = 300.0;
            dynamic page = document.Pages.Add();
            page.MarginPreferences.Top = 10.0;
            page.MarginPreferences.Left = 20.0;
            page.MarginPreferences.Bottom = 30.0;
            page.MarginPreferences.Right = 40.0;
            // Columns run from 10 to 60 and from 70 to 120.
            page.MarginPreferences.ColumnsPositions = new object[] { 10.0, 60.0, 70.0, 120.0 };
            // The assertions below treat the first two guides as horizontal and the third as
            // vertical.
            foreach (var guide in new[] { Tuple.Create(15.0, 1752134266), Tuple.Create(280.0, 1752134266), Tuple.Create(195.0, 1986359924) })
            {
                dynamic added = Application.Put(page.Guides, "Guide");
                added.Location = guide.Item1;
                added.Orientation = guide.Item2;
            }
            // Guides are locked so that the listing test can check that the lock is left on.
            document.GuidePreferences.GuidesLocked = true;
            return document;
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void MarginsComeFromGuidesThenPreferencesAndSwapOnEvenPages(string library)
        {
            dynamic document = Guided(library);
            var client = library == "client";
            // The expected arrays fit the order top, left, bottom, right. Page 2 is even, so the
            // sides swap: the vertical guide at 195 on a 210-wide page gives 210 - 195 = 15, which
            // lands on the left, and the left margin 20 becomes the right; the guides at 15 and
            // 280 give top 15 and bottom 300 - 280 = 20.
            Assert.Equal(new[] { 15.0, 15.0, 20.0, 20.0 }, client ? ClientManager.GetMargin(document, 2) : ServerManager.GetMargin(document, 2));
            // Without guides the margin preferences are used: top 10, bottom 30, and the swapped
            // sides 40 and 20.
            Assert.Equal(new[] { 10.0, 40.0, 30.0, 20.0 }, client ? ClientManager.GetMargin(document, 2, false) : ServerManager.GetMargin(document, 2, false));
            // Starting the numbering at 2 makes the second page odd, so the sides no longer swap:
            // left 20, right 15.
            document.DocumentPreferences.StartPageNumber = 2;
            Assert.Equal(new[] { 15.0, 20.0, 20.0, 15.0 }, client ? ClientManager.GetMargin(document, 2) : ServerManager.GetMargin(document, 2));
            // The usable size subtracts those margins, 210 - 20 - 15 = 175 and 300 - 15 - 20 =
            // 265, while the full size is the preference size.
            Assert.Equal(new[] { 175.0, 265.0 }, client ? ClientManager.GetUsablePageWidthHeight(document, 2) : ServerManager.GetUsablePageWidthHeight(document, 2));
            Assert.Equal(new[] { 210.0, 300.0 }, client ? ClientManager.GetPageWidthHeight(document, 2) : ServerManager.GetPageWidthHeight(document, 2));
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void GuidesAndColumnsAreListed(string library)
        {
            dynamic document = Guided(library);
            var client = library == "client";
            // The guides of page 2 are split by orientation.
            Assert.Equal(new[] { 15.0, 280.0 }, client ? ClientManager.GetHorizontalGuides(document, 2) : ServerManager.GetHorizontalGuides(document, 2));
            Assert.Equal(new[] { 195.0 }, client ? ClientManager.GetVerticalGuides(document, 2) : ServerManager.GetVerticalGuides(document, 2));
            // Listing the guides leaves them locked.
            Assert.True(document.GuidePreferences.GuidesLocked);
            // With an argument of 5 the expected positions are 15 and 75, which are the column
            // starts 10 and 70 each moved 5 further on.
            Assert.Equal(new[] { 15.0, 75.0 }, client ? ClientManager.GetColumnPosition(document, 2, 5) : ServerManager.GetColumnPosition(document, 2, 5));
        }

        [Fact]
        public void ArticlesSnapToTheNearestColumnOrRow()
        {
            // 70 lies 10 from column 60 and 40 from 110, so Auto and Force both snap to 60 while
            // None keeps 70.
            var columns = new[] { 10.0, 60.0, 110.0 };
            Assert.Equal(60, ClientManager.MagnetArticleToColumn(70, columns, Client.XML.ColumnsAlignment.Auto));
            Assert.Equal(60, ServerManager.MagnetArticleToColumn(70, columns, Client.XML.ColumnsAlignment.Force));
            Assert.Equal(70, ClientManager.MagnetArticleToColumn(70, columns, Client.XML.ColumnsAlignment.None));
            // With a single column, Auto leaves the value alone but Force still snaps to that
            // column.
            Assert.Equal(70, ServerManager.MagnetArticleToColumn(70, new[] { 10.0 }, Client.XML.ColumnsAlignment.Auto));
            Assert.Equal(10, ClientManager.MagnetArticleToColumn(70, new[] { 10.0 }, Client.XML.ColumnsAlignment.Force));
            // Rows behave the same way: 60 snaps to 50 for both Top and Bottom, None keeps 60, and
            // a single row leaves the value at 60.
            Assert.Equal(50, ClientManager.MagnetArticleToRow(60, new[] { 0.0, 50.0, 100.0 }, Client.XML.VerticalAlignment.Top));
            Assert.Equal(50, ServerManager.MagnetArticleToRow(60, new[] { 0.0, 50.0, 100.0 }, Client.XML.VerticalAlignment.Bottom));
            Assert.Equal(60, ServerManager.MagnetArticleToRow(60, new[] { 0.0, 50.0, 100.0 }, Client.XML.VerticalAlignment.None));
            Assert.Equal(60, ClientManager.MagnetArticleToRow(60, new[] { 0.0 }, Client.XML.VerticalAlignment.Top));
        }
    }
}
