/*
 * Checks the client and server InddManager link, image and bounds helpers against the same
 * documents, and the client page-structure classes (Attachment, Container, Articles, CStory,
 * InddItems) on hand-built data. Each Theory runs once per entry of ConnectorTests.Libraries and
 * picks the client or server manager from the library name. Documents and page items are built
 * through Application and StandIn, and the recorded calls (Update, Place, Move) are what most
 * assertions read back.
 */
using System;
using System.Linq;
using System.Xml;
using InDesignStandIn;
using ObleRel.Client.Structure;
using Xunit;
using ClientManager = ObleRel.Client.InddManager;
using ServerManager = ObleRel.Server.InddManager;

namespace ObleRel.Tests
{
    /// <summary>Links, images and the page structure helpers.</summary>
    public class StructureTests
    {
        /// <summary>
        /// Shared with ConnectorTests so every Theory here runs for the same set of library names.
        /// </summary>
        public static readonly object[][] Libraries = ConnectorTests.Libraries;

        /// <summary>
        /// Adds a link to the document's Links collection; when no path is given, the file path
        /// defaults to "/images/" plus the name.
        /// </summary>
        private static dynamic Link(dynamic document, string name, int status, string path = null)
        {
            dynamic link = Application.Put(document.Links, "Link");
            link.Name = name;
            link.Status = status;
            link.FilePath = path ?? "/images/" + name;
            return link;
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void OutdatedMissingAndInaccessibleLinksAreUpdated(string library)
        {
            dynamic document = Application.Document(library);
            // Four links with different status codes; the expected counts below give one Update
            // call to each of the first three and none to the fourth.
            var links = new[] { 1819242340, 1819109747, 1818848865, 1852797549 }.Select(s => Link(document, "a.jpg", s)).ToList();
            if (library == "client") ClientManager.UpdateLinks(document); else ServerManager.UpdateLinks(document);
            Assert.Equal(new[] { 1, 1, 1, 0 }, links.Select(l => StandIn.CallsOf((object)l, "Update").Count));
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void LinksAreReplacedUnderANewFolder(string library)
        {
            dynamic document = Application.Document(library);
            // Only this link's path starts with the old folder; the lower-case "/old/" passed
            // later still matches "/Old/", and "/Images/a.jpg" keeps its case in the new path.
            dynamic moved = Link(document, "a.jpg", 1852797549, "/Old/Images/a.jpg");
            dynamic kept = Link(document, "b.jpg", 1852797549, "/other/b.jpg");
            dynamic frame = StandIn.Of(document).New("Rectangle");
            // The link sits in a rectangle inside the frame, and the new file is placed into that
            // outer frame exactly once.
            moved.Parent = StandIn.Of(document).New("Rectangle");
            moved.Parent.Parent = frame;
            if (library == "client") ClientManager.UpdateLinks(document, "/old/", "/new/");
            else ServerManager.UpdateLinks(document, "/old/", "/new/");
            Assert.Equal("/new/Images/a.jpg", Application.LastCall(frame, "Place")[0]);
            Assert.Equal(1, StandIn.CallsOf(frame, "Place").Count);
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void MissingOutdatedAndStoryLinksAreRemoved(string library)
        {
            dynamic document = Application.Document(library);
            Link(document, "missing.jpg", 1819109747);
            Link(document, "story.icml", 1852797549);
            Link(document, "a.jpg", 1852797549);
            Link(document, "old.jpg", 1819242340);
            // With false, the missing and the outdated links go while the story link and the
            // normal image stay; the default call then also removes the story link.
            if (library == "client") ClientManager.RemoveLinks(document, false); else ServerManager.RemoveLinks(document, false);
            Assert.Equal("story.icml,a.jpg", string.Join(",", Enumerable.Range(1, (int)document.Links.Count).Select(i => (string)document.Links[i].Name)));
            if (library == "client") ClientManager.RemoveLinks(document); else ServerManager.RemoveLinks(document);
            Assert.Equal("a.jpg", document.Links[1].Name);
            Assert.Equal(1, document.Links.Count);
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void ImageInformationGivesPpiScaleAndCrop(string library)
        {
            dynamic document = Application.Document(library);
            dynamic frame = StandIn.Of(document).New("Rectangle");
            // Bounds are top, left, bottom, right: the frame is 50.8 wide and 25.4 high.
            frame.GeometricBounds = new object[] { 20.0, 10.0, 45.4, 60.8 };
            frame.Graphics = StandIn.Of(document).New("PageItems");
            dynamic graphic = Application.Put(frame.Graphics, "Rectangle");
            graphic.ActualPpi = new object[] { 300.0, 150.0 };
            graphic.HorizontalScale = 80.0;
            graphic.VerticalScale = 50.0;
            // The expected values match these inputs: 50.8 / 0.8 = 63.5 and 38.1 / 0.5 = 76.2 for
            // the full image in mm; 63.5 mm at 300 ppi is 750 and 76.2 mm at 150 ppi is 450; the
            // frame top is 12.7 below the graphic top, 12.7 / 0.5 = 25.4 mm, which is 150 at 150
            // ppi for YCrop.
            graphic.GeometricBounds = new object[] { 7.3, 10.0, 45.4, 60.8 };
            var info = library == "client" ? (object)ClientManager.ExtractImageInformation(frame) : ServerManager.ExtractImageInformation(frame);
            dynamic image = info;
            Assert.Equal(new[] { 300.0, 150.0, 50.0 }, new double[] { image.HorizontalPpi, image.VerticalPpi, image.VerticalScale });
            Assert.Equal(new[] { 63.5, 76.2, 750.0, 450.0, 0.0, 150.0, 750.0, 300.0 },
                new double[] { image.WidthImageMm, image.HeightImageMm, image.WidthImage, image.HeightImage, image.XCrop, image.YCrop, image.WidthCrop, image.HeightCrop }.Select(v => Math.Round(v, 3)));
            // A frame with no graphics gives zero values instead of failing.
            frame.Graphics = StandIn.Of(document).New("PageItems");
            dynamic empty = library == "client" ? (object)ClientManager.ExtractImageInformation(frame) : ServerManager.ExtractImageInformation(frame);
            Assert.Equal(0.0, (double)empty.HorizontalPpi);
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void ImageBoundsGrowOverTheItemsAroundIt(string library)
        {
            dynamic document = Application.Document(library);
            dynamic image = StandIn.Of(document).New("Rectangle");
            image.GeometricBounds = new object[] { 10.0, 10.0, 50.0, 50.0 };
            image.VisibleBounds = new object[] { 12.0, 12.0, 48.0, 48.0 };
            dynamic items = StandIn.Of(document).New("PageItems");
            Application.Put(items, "Rectangle").GeometricBounds = new object[] { 5.0, 20.0, 30.0, 60.0 };
            dynamic caption = Application.Put(items, "TextFrame");
            caption.GeometricBounds = new object[] { 50.0, 0.0, 60.0, 70.0 };
            caption.RotationAngle = 0.0;
            dynamic rotated = Application.Put(items, "TextFrame");
            rotated.GeometricBounds = new object[] { 0.0, 0.0, 90.0, 90.0 };
            rotated.RotationAngle = 90.0;
            // Wraps whichever manager is under test so each case below reads as one call.
            Func<dynamic, dynamic, bool, object> bounds = (item, img, visible) => library == "client" ? ClientManager.GetGeometricBoundsImage(item, img, visible) : ServerManager.GetGeometricBoundsImage(item, img, visible);
            // The result takes the rectangle's top and right, the unrotated caption's bottom but
            // neither of its horizontal edges, and nothing from the text frame rotated 90 degrees.
            Assert.Equal(new object[] { 5.0, 10.0, 60.0, 60.0 }, bounds(items, image, false));
            dynamic group = StandIn.Of(document).New("Group");
            group.PageItems = items;
            // The image's own bounds are left unchanged by the call above.
            Assert.Equal(new object[] { 10.0, 10.0, 50.0, 50.0 }, image.GeometricBounds);
            // A group gives the same result as its item collection, so groups are searched through
            // their PageItems.
            Assert.Equal(new object[] { 5.0, 10.0, 60.0, 60.0 }, bounds(group, image, false));
            dynamic outer = StandIn.Of(document).New("PageItems");
            Application.Put(outer, "Rectangle").GeometricBounds = new object[] { 10.0, 10.0, 80.0, 50.0 };
            StandIn.Put(outer, group);
            // The group is nested in an outer collection whose rectangle pushes the bottom to 80,
            // so nested groups are searched too.
            Assert.Equal(new object[] { 5.0, 10.0, 80.0, 60.0 }, bounds(outer, image, false));
            // With the visible flag and the image as its own item, the visible bounds are returned
            // unchanged.
            Assert.Equal(new object[] { 12.0, 12.0, 48.0, 48.0 }, bounds(image, image, true));
        }

        private static Bloc Bloc(int id, double top, double left, double bottom, double right)
        {
            return new Bloc { Id = id, Top = top, Left = left, Bottom = bottom, Right = right };
        }

        [Fact]
        public void CaptionsAreAttachedToTheNearestImage()
        {
            // Images 1 and 2 sit side by side and image 3 lies far below; caption 10 lies 5 below
            // image 1 and caption 11 lies 5 below image 2.
            var attachment = new Attachment(NLog.LogManager.GetLogger("Attachment"));
            attachment.ImageList.AddRange(new[] { Bloc(1, 0, 0, 100, 100), Bloc(2, 0, 120, 100, 220), Bloc(3, 300, 0, 400, 100) });
            attachment.AttachedList.AddRange(new[] { Bloc(10, 105, 0, 115, 100), Bloc(11, 105, 120, 115, 220) });
            Assert.True(attachment.MakeAttachment(10, 100));
            Assert.Equal(new[] { 10 }, attachment.ImageList[0].LinkedItem.Select(b => b.Id));
            Assert.Equal(new[] { 11 }, attachment.ImageList[1].LinkedItem.Select(b => b.Id));
            Assert.Empty(attachment.ImageList[2].LinkedItem);

            // A caption 490 away from the only image cannot be attached, and the result stays
            // false even after adding a caption that overlaps the image, with 1000 as the second
            // argument.
            var tooFar = new Attachment(NLog.LogManager.GetLogger("Attachment"));
            tooFar.ImageList.Add(Bloc(1, 0, 0, 10, 10));
            tooFar.AttachedList.Add(Bloc(10, 500, 500, 510, 510));
            Assert.False(tooFar.MakeAttachment(10, 50));
            tooFar.AttachedList.Add(Bloc(11, 0, 0, 10, 10));
            Assert.False(tooFar.MakeAttachment(10, 1000));
        }

        [Fact]
        public void ContainersAreGroupedIntoArticles()
        {
            var first = new Container(600, 1) { ArticleIndex = 1, ClassName = "main" };
            // The expected extents show left 10 and right 220 shifted by 2100 to 2110 and 2210
            // while top and bottom keep 20 and 220.
            first.AddInformations(3, 2, 4, 5, 10, 20, 110, 220);
            var second = new Container(600, 2, true) { ArticleIndex = 1 };
            second.AddInformations(1, 1, 0, 6, 0, 10, 50, 100, 7);
            var other = new Container(600, 3) { ArticleIndex = 2 };
            other.AddInformations(1, 1, 0, 1, 0, 0, 10, 10);
            Assert.Equal(new[] { 2110.0, 20, 2210, 220 }, new[] { first.MinLeft, first.MinTop, first.MaxRight, first.MaxBottom });

            var client = new Articles();
            var server = new Server.Structure.Articles();
            // The same containers go into both the client and the server Articles so the two can
            // be compared.
            foreach (var container in new[] { first, second, other })
            {
                client.AddContainer(container);
                server.AddContainer(container);
            }
            foreach (var article in new[] { client.GetArticle(1), server.GetArticle(1) })
            {
                // Article 1 merges the first two containers: the union of their extents, the class
                // name of the first, and pages 5 to 7.
                Assert.Equal(new object[] { "main", 0.0, 10.0, 2210.0, 220.0, 5, 7 }, new object[] { article.ClassName, article.Left, article.Top, article.Right, article.Bottom, article.FirstPage, article.LastPage });
            }
            Assert.Equal(2, client.ArticleList.Count);
            Assert.True(server.Contains(other));
            // An article index with no containers gives null.
            Assert.Null(client.GetArticle(3));
            Assert.Equal(0, new Article().Surface);
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void TagMarkersAreCountedBeforeAPosition(string library)
        {
            dynamic document = Application.Document(library);
            // Builds an XML element with a tag name, a start index and one character per unit of
            // length.
            Func<string, int, int, dynamic> element = (tag, index, length) =>
            {
                dynamic e = StandIn.Of(document).New("XMLElement");
                e.MarkupTag = StandIn.Of(document).New("XMLElement");
                e.MarkupTag.Name = tag;
                e.XMLContent = StandIn.Of(document).New("Text");
                e.XMLContent.Index = index;
                for (var i = 0; i < length; i++)
                    Application.Put(e.XMLContent.Characters, "Character");
                e.XMLItems = StandIn.Of(document).New("XMLElements");
                return e;
            };
            dynamic story = StandIn.Of(document).New("Story");
            story.AssociatedXMLElement.XMLItems = StandIn.Of(document).New("XMLElements");
            // Paragraph p covers 5 to 15 with bold b nested at 8 to 10, and TABLE starts at 20;
            // the expected counts grow with each tag passed, the nested one included.
            dynamic paragraph = StandIn.Put(story.AssociatedXMLElement.XMLItems, element("p", 5, 10));
            StandIn.Put(paragraph.XMLItems, element("b", 8, 2));
            StandIn.Put(story.AssociatedXMLElement.XMLItems, element("TABLE", 20, 3));
            dynamic cstory = new CStory();
            cstory.Story = story;
            // Tag positions have to be collected before GetIndex is asked.
            cstory.UpdateStoryTagPosition();
            Assert.Equal(new[] { 0, 1, 3, 4 }, new[] { 3, 5, 8, 20 }.Select(p => (int)cstory.GetIndex(p)));
        }

        [Fact]
        public void ItemsAreAlignedOnTheBaselineGrid()
        {
            dynamic document = Application.Document("client");
            // Baseline grid lines start at 10 and repeat every 12, so they fall on 10, 22, 34 and
            // so on.
            document.GridPreferences.BaselineStart = 10.0;
            document.GridPreferences.BaselineDivision = 12.0;
            document.GridPreferences.BaselineGridRelativeOption = 1162766196;
            var xml = new XmlDocument();
            // Each XML entry matches a page item by id: item 1 gets a baseline of 4 and bottom
            // alignment, item 3 gets container 9.
            xml.LoadXml("<page><bloc id='1' originalBaseLineTop='4' verticalAlignment='bottom'/><textFrame id='2'/><bloc id='3' containerId='9'/></page>");
            var items = new Client.InddItems(document);
            dynamic spread = StandIn.Of(document).New("Spread");
            spread.Id = 77;
            foreach (var bounds in new[] { new object[] { 25.0, 0.0, 40.0, 50.0 }, new object[] { 50.0, 10.0, 60.0, 40.0 }, new object[] { 70.0, 0.0, 75.0, 50.0 } })
            {
                dynamic item = StandIn.Of(document).New("Rectangle");
                // Ids follow the count, so the three items get ids 1, 2 and 3.
                item.Id = items.Count + 1;
                item.VisibleBounds = bounds;
                item.Parent = StandIn.Of(document).New("Page");
                // The spread is reached through the item's page, and its id becomes the item's
                // SpreadId.
                item.Parent.Parent = spread;
                items.AddItem(item, xml);
            }
            // Adding an item that is already listed leaves the count at 3.
            items.AddItem(items.ListItems[1].ItemPtr, xml);
            Assert.Equal(3, items.Count);
            Assert.Equal(77, items.ListItems[0].SpreadId);
            Assert.Equal(Client.XML.VerticalAlignment.Bottom, items.ListItems[0].VerticalAlignment);
            Assert.Equal(9, items.ListItems[2].ContainerId);
            // Item 1 (top 25) lies above item 2 (top 50), and each is found as the other's
            // neighbour.
            Assert.Same(items.ListItems[0], items.AboveItem(items.ListItems[1]));
            Assert.Same(items.ListItems[1], items.BelowItem(items.ListItems[0]));

            var first = items.ListItems.Single(i => i.Id == 1);
            items.AlignToGrid(first);
            Assert.Equal(new object[] { new[] { 0.0, 1.0 } }, Application.LastCall(first.ItemPtr, "Move"));
            Assert.Equal(1, items.AlignToGrid());
            Assert.All(items.ListItems, i => Assert.Equal(new object[] { new[] { 0.0, 1.0 } }, Application.LastCall(i.ItemPtr, "Move")));
            Assert.Same(items.ListItems[0], items.FirstItem());
            Assert.Equal(3, items.LastItem().Id);

            // A bottom-aligned item meets the bottom edge, then goes up to the grid line above:
            // its top lands 4 (its baseline) below a grid line, from 11 or from 2 below one.
            dynamic moved = first.ItemPtr;
            int earlier = StandIn.CallsOf(moved, "Move").Count;
            // Visible bounds become a function that adds up the vertical offsets of the Move calls
            // made after this point, so every read sees the item where those moves put it.
            moved.VisibleBounds = (Func<object>)(() =>
            {
                var by = StandIn.CallsOf((object)moved, "Move").Skip(earlier).Sum(c => ((double[])c[0])[1]);
                return new object[] { 25.0 + by, 0.0, 40.0 + by, 50.0 };
            });
            Assert.True(items.AlignBottomChilds(new object[] { 0.0, 0.0, 60.0, 50.0 }));
            Assert.Equal(new[] { 38.0, 53.0 }, new[] { first.Top, first.Bottom });
            items.AlignBottomChilds(new object[] { 0.0, 0.0, 51.0, 50.0 });
            Assert.Equal(new[] { 26.0, 41.0 }, new[] { first.Top, first.Bottom });
        }
    }
}
