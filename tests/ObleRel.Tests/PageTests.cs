/*
 * Runs each page, section, spread and master operation of InddManager from both the Client and
 * Server libraries against documents built with the Application and StandIn helpers. Each theory
 * receives a library name: "client" goes to ClientManager, and any other name goes to
 * ServerManager. The test then inspects the resulting document through dynamic properties.
 * StandIn.CallsOf and Application.LastCall expose the Override and Duplicate calls made on
 * objects, so tests can check both whether a call happened and what arguments it received. Guided
 * and Mastered build the shared starting documents.
 */
using System.Linq;
using InDesignStandIn;
using Xunit;
using ClientManager = ObleRel.Client.InddManager;
using ServerManager = ObleRel.Server.InddManager;

namespace ObleRel.Tests
{
    /// <summary>Pages, sections, spreads and master spreads, on a document of the stand-in.</summary>
    public class PageTests
    {
        /// <summary>
        /// Reuses the library list from ConnectorTests, so every theory runs once per library.
        /// MemberData reads this field.
        /// </summary>
        public static readonly object[][] Libraries = ConnectorTests.Libraries;

        /// <summary>A document whose first page has one vertical guide at 20.</summary>
        private static dynamic Guided(string library)
        {
            dynamic document = Application.Document(library);
            // Put adds a Guide to page 1's guide collection and returns it, so its properties can
            // be set below.
            dynamic guide = Application.Put(document.Pages[1].Guides, "Guide");
            guide.Location = 20.0;
            guide.Orientation = 1986359924;
            guide.GuideColor = "Cyan";
            return document;
        }

        private static string Folio(string library, dynamic page)
        {
            // GetFolio returns the page number and its prefix, and these are joined as prefix then
            // number. For example, "A" and 1 give "A1", and an unprefixed first page reads as "1".
            System.Tuple<int, string> folio = library == "client" ? ClientManager.GetFolio(page) : ServerManager.GetFolio(page);
            return folio.Item2 + folio.Item1;
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void PagesAreNumberedFromAFolioList(string library)
        {
            dynamic document = Guided(library);
            if (library == "client") ClientManager.CreatePageWithSection(document, new[] { 5, 6, 7, 10 });
            else ServerManager.CreatePageWithSection(document, new[] { 5, 6, 7, 10 });
            Assert.Equal(4, document.Pages.Count);
            Assert.Equal("5,6,7,10", string.Join(",", Enumerable.Range(1, 4).Select(i => Folio(library, document.Pages[i]))));
            Assert.False(document.Sections[2].ContinueNumbering);
            // Page 4 carries the same guide as page 1, so created pages take over page 1's guides.
            Assert.Equal(20.0, document.Pages[4].Guides[1].Location);
            Assert.Equal("Cyan", document.Pages[4].Guides[1].GuideColor);
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void PagesAreAddedInANewPrefixedSection(string library)
        {
            dynamic kept = Guided(library);
            dynamic replaced = Guided(library);
            if (library == "client")
            {
                // With the default flag the original page 1 is kept before three pages prefixed
                // "A". With false, the next call leaves only the A pages, as the assertions show.
                ClientManager.CreatePageWithSection(kept, 3, "A");
                ClientManager.CreatePageWithSection(replaced, 3, "A", false);
            }
            else
            {
                ServerManager.CreatePageWithSection(kept, 3, "A");
                ServerManager.CreatePageWithSection(replaced, 3, "A", false);
            }
            Assert.Equal("1,A1,A2,A3", string.Join(",", Enumerable.Range(1, 4).Select(i => Folio(library, kept.Pages[i]))));
            Assert.Equal("A1,A2,A3", string.Join(",", Enumerable.Range(1, 3).Select(i => Folio(library, replaced.Pages[i]))));
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void AddPageAsFirstAppendsAPageWithTheFirstPageGuides(string library)
        {
            dynamic document = Guided(library);
            // The new page is appended after page 1, not inserted before it, and already holds one
            // guide.
            dynamic page = library == "client" ? ClientManager.AddPageAsFirst(document) : ServerManager.AddPageAsFirst(document);
            Assert.Equal(2, document.Pages.Count);
            Assert.Same(page, document.Pages[2]);
            Assert.Equal(1, page.Guides.Count);
            // Importing from page 1 copies its guide once more, giving two, and the copy's
            // orientation reads back as idVertical.
            if (library == "client") ClientManager.ImportInformationFromPage(page, document.Pages[1]);
            else ServerManager.ImportInformationFromPage(page, document.Pages[1]);
            Assert.Equal(2, page.Guides.Count);
            Assert.Equal("idVertical", page.Guides[2].Orientation.ToString());
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void PagesAreGatheredIntoOneSpreadAndShuffledAgain(string library)
        {
            dynamic document = Application.Document(library);
            // Three spreads of one page each are built so that UpdatePageToSpread has something to
            // merge.
            for (var i = 0; i < 3; i++)
                Application.Put(Application.Put(document.Spreads, "Spread").Pages, "Page");
            // With false, the pages are gathered into one spread and page shuffling is turned off.
            // UpdateSpreadToPage turns shuffling back on and keeps the layout when shuffling.
            if (library == "client") ClientManager.UpdatePageToSpread(document, false);
            else ServerManager.UpdatePageToSpread(document, false);
            Assert.Equal(1, document.Spreads.Count);
            Assert.Equal(3, document.Spreads[1].Pages.Count);
            Assert.False(document.DocumentPreferences.AllowPageShuffle);
            if (library == "client") ClientManager.UpdateSpreadToPage(document);
            else ServerManager.UpdateSpreadToPage(document);
            Assert.True(document.DocumentPreferences.AllowPageShuffle);
            Assert.True(document.DocumentPreferences.PreserveLayoutWhenShuffling);
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void OnlyOverridableMasterItemsAreOverridden(string library)
        {
            dynamic page = Application.Document(library).Pages[1];
            // The page gets a fresh PageItems collection as its master items. Only `open` allows
            // overrides, while `closed` keeps its default.
            page.MasterPageItems = StandIn.Of(page).New("PageItems");
            dynamic open = Application.Put(page.MasterPageItems, "TextFrame");
            open.AllowOverrides = true;
            dynamic closed = Application.Put(page.MasterPageItems, "TextFrame");
            if (library == "client") ClientManager.OverrideAllItemToPage(page);
            else ServerManager.OverrideAllItemToPage(page);
            // Override was called on `open` with the page as its first argument, and never on
            // `closed`.
            Assert.Same(page, Application.LastCall(open, "Override")[0]);
            Assert.Empty(StandIn.CallsOf(closed, "Override"));
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void PasteboardItemsAreRemovedFromSpreads(string library)
        {
            dynamic document = Application.Document(library);
            dynamic spread = Application.Put(document.Spreads, "Spread");
            dynamic onPage = Application.Put(spread.PageItems, "Rectangle");
            // onPage belongs to page 1. `outside` has no parent page and is locked on a locked
            // layer.
            onPage.ParentPage = document.Pages[1];
            dynamic outside = Application.Put(spread.PageItems, "Rectangle");
            outside.Locked = true;
            outside.ItemLayer = StandIn.Of(document).New("Layer");
            outside.ItemLayer.Locked = true;
            if (library == "client") ClientManager.CleanDocumentSpreads(document);
            else ServerManager.CleanDocumentSpreads(document);
            // Only onPage remains in the spread. `outside` was unlocked before it left the
            // collection, while its layer keeps its lock.
            Assert.Same(onPage, ((System.Collections.IEnumerable)spread.PageItems).Cast<object>().Single());
            Assert.False(outside.Locked);
            Assert.True(outside.ItemLayer.Locked);
        }

        /// <summary>Masters "A-Page" and "B-Page"; pages 1 and 2 already have a master.</summary>
        private static dynamic Mastered(string library)
        {
            dynamic document = Application.Document(library);
            // Adding one page gives two, and both are later set to master C, the third master
            // created.
            document.Pages.Add();
            foreach (var name in new[] { "A", "B", "C" })
            {
                dynamic master = Application.Put(document.MasterSpreads, "MasterSpread");
                master.BaseName = name;
                master.Name = name + "-Page";
            }
            document.Pages[1].AppliedMaster = document.MasterSpreads[3];
            document.Pages[2].AppliedMaster = document.MasterSpreads[3];
            return document;
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void MastersAreFoundAndApplied(string library)
        {
            dynamic document = Mastered(library);
            dynamic a = document.MasterSpreads[1], b = document.MasterSpreads[2], c = document.MasterSpreads[3];
            var client = library == "client";
            // Lookup uses the full master name and is case-sensitive, so "b-page" finds nothing.
            Assert.Same(b, client ? ClientManager.GetMasterFromName(document, "B-Page") : ServerManager.GetMasterFromName(document, "B-Page"));
            Assert.Null(client ? ClientManager.GetMasterFromName(document, "b-page") : ServerManager.GetMasterFromName(document, "b-page"));

            // Page number 2 changes only the second page, so page 1 keeps master C.
            if (client) ClientManager.ApplyMaster(document, "A-Page", 2);
            else ServerManager.ApplyMaster(document, "A-Page", 2);
            Assert.Same(a, document.Pages[2].AppliedMaster);
            Assert.Same(c, document.Pages[1].AppliedMaster);
            // Page 0 with true leaves each page's master in place and applies B underneath: C and
            // A, the masters of pages 1 and 2, now both sit on B.
            if (client) ClientManager.ApplyMaster(document, "B-Page", 0, true);
            else ServerManager.ApplyMaster(document, "B-Page", 0, true);
            Assert.Same(c, document.Pages[1].AppliedMaster);
            Assert.Same(b, c.AppliedMaster);
            Assert.Same(b, a.AppliedMaster);
            // An unknown name changes nothing, so page 2 still uses A.
            if (client) ClientManager.ApplyMaster(document, "Z-Page");
            else ServerManager.ApplyMaster(document, "Z-Page");
            Assert.Same(a, document.Pages[2].AppliedMaster);

            // Both pages share master C, so the second page finds B already under it.
            document = Mastered(library);
            if (client) ClientManager.ApplyMaster(document, "B-Page", 0, true);
            else ServerManager.ApplyMaster(document, "B-Page", 0, true);
            Assert.Same(document.MasterSpreads[2], document.MasterSpreads[3].AppliedMaster);
            // B is not applied to itself and keeps no master.
            Assert.Null(document.MasterSpreads[2].AppliedMaster);
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void AMasterSpreadIsAppliedKeepingThePreviousOne(string library)
        {
            dynamic document = Mastered(library);
            dynamic a = document.MasterSpreads[1], c = document.MasterSpreads[3];
            // Passing the master object with page 1 and true puts A on page 1 and keeps page 1's
            // previous master C beneath A.
            if (library == "client") ClientManager.ApplyMaster(document, a, 1, true);
            else ServerManager.ApplyMaster(document, a, 1, true);
            Assert.Same(a, document.Pages[1].AppliedMaster);
            Assert.Same(c, a.AppliedMaster);
            // Without a page number or flag, C goes on page 2 and C itself is left with no master.
            if (library == "client") ClientManager.ApplyMaster(document, c);
            else ServerManager.ApplyMaster(document, c);
            Assert.Same(c, document.Pages[2].AppliedMaster);
            Assert.Null(c.AppliedMaster);
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void MastersAreImportedWithASuffixAndReplacedByADefault(string library)
        {
            dynamic source = Mastered(library);
            dynamic target = Application.Document(library);
            // The target already has a master named "B-Page", which decides which source masters
            // get copied.
            Application.Put(target.MasterSpreads, "MasterSpread").Name = "B-Page";
            if (library == "client") ClientManager.ImportMasters(target, source, "X");
            else ServerManager.ImportMasters(target, source, "X");
            // Source master A is renamed with the suffix, giving "A_X", and duplicated into the
            // target, which is the second argument of its Duplicate call. B is not duplicated
            // because the target already has that name.
            Assert.Equal("A_X", source.MasterSpreads[1].BaseName);
            Assert.Same(target, Application.LastCall(source.MasterSpreads[1], "Duplicate")[1]);
            Assert.Empty(StandIn.CallsOf(source.MasterSpreads[2], "Duplicate"));

            // Of the three masters only one remains, and its BaseName is null.
            if (library == "client") ClientManager.RemoveMasterSpread(source);
            else ServerManager.RemoveMasterSpread(source);
            Assert.Equal(1, source.MasterSpreads.Count);
            Assert.Null(source.MasterSpreads[1].BaseName);
        }
    }
}
