/*
 * Checks how both libraries read and write the JSON metadata kept in item labels, and how they
 * lock, unlock, ungroup, remove layers and XML tags, and thread frames again from it. The labels
 * are built and read with the client's SetJsonString, GetJsonString and EmbededInformation, while
 * the action under test is sent to the library named by the theory. Item gives each new item an
 * empty label and leaves it unlocked, so each state a test asserts comes from the library call.
 */
using System.Linq;
using InDesignStandIn;
using Xunit;
using ClientManager = ObleRel.Client.InddManager;
using ServerManager = ObleRel.Server.InddManager;

namespace ObleRel.Tests
{
    /// <summary>Locking, grouping, layers, XML tags and the metadata kept in item labels.</summary>
    public class LabelTests
    {
        public static readonly object[][] Libraries = ConnectorTests.Libraries;

        /// <summary>A new page item, unlocked and with an empty label, as the application makes it.</summary>
        private static dynamic Item(dynamic collection, string kind)
        {
            dynamic item = Application.Put(collection, kind);
            item.Label = "";
            item.Locked = false;
            return item;
        }

        /// <summary>
        /// SetJsonString prefixes the JSON with "mld#", so "{}" becomes "mld#{}", which is the form
        /// the libraries recognise as their own label.
        /// </summary>
        private static string Label(string json)
        {
            return ClientManager.SetJsonString(json);
        }

        private static Client.EmbededInformation Information(dynamic item)
        {
            // GetJsonString strips the prefix from the item's label, and the rest is parsed as
            // EmbededInformation.
            return Client.JsonHelper.JsonDeserialize<Client.EmbededInformation>(ClientManager.GetJsonString(item.Label));
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void ItemsAreLockedByTheirLabelAndUnlocked(string library)
        {
            dynamic document = Application.Document(library);
            dynamic fixedItem = Item(document.PageItems, "Rectangle");
            fixedItem.Label = Label("{\"Fixed\":true}");
            dynamic free = Item(document.PageItems, "Rectangle");
            free.Label = Label("{\"Locked\":false}");
            dynamic plain = Item(document.PageItems, "TextFrame");
            plain.Label = "note";
            var client = library == "client";
            // LockDocument locks the item whose label says Fixed; an item labelled Locked false
            // and an item whose label has no prefix stay unlocked.
            if (client) ClientManager.LockDocument(document); else ServerManager.LockDocument(document);
            Assert.True(fixedItem.Locked);
            Assert.False(free.Locked);
            Assert.False(plain.Locked);

            dynamic layer = Application.Put(document.Layers, "Layer");
            layer.Locked = true;
            dynamic group = Item(document.PageItems, "Group");
            dynamic member = Item(group.PageItems, "Rectangle");
            group.Locked = member.Locked = true;
            // UnlockDocument unlocks layers, labelled items and members nested in groups.
            if (client) ClientManager.UnlockDocument(document); else ServerManager.UnlockDocument(document);
            Assert.False(layer.Locked);
            Assert.False(fixedItem.Locked);
            Assert.False(member.Locked);

            layer.Locked = true;
            fixedItem.Locked = true;
            // UnlockLayers touches layers only, so the fixed item stays locked.
            if (client) ClientManager.UnlockLayers(document); else ServerManager.UnlockLayers(document);
            Assert.False(layer.Locked);
            Assert.True(fixedItem.Locked);
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void AGroupOfMixedItemsIsSplitAndAWholeOneLocked(string library)
        {
            dynamic document = Application.Document(library);
            dynamic mixed = Item(document.PageItems, "Group");
            dynamic locked = Item(mixed.PageItems, "Rectangle");
            locked.Label = Label("{\"Locked\":true}");
            dynamic unlocked = Item(mixed.PageItems, "Rectangle");
            dynamic whole = Item(document.PageItems, "Group");
            Item(whole.PageItems, "Rectangle").Label = Label("{\"Fixed\":true}");
            var client = library == "client";
            // A group whose members differ returns false and is ungrouped once; only the member
            // labelled Locked is locked, and the former group stays unlocked.
            Assert.False(client ? ClientManager.LockItem(mixed, false) : ServerManager.LockItem(mixed, false));
            Assert.Single(StandIn.CallsOf(mixed, "Ungroup"));
            Assert.True(locked.Locked);
            Assert.False(unlocked.Locked);
            Assert.False(mixed.Locked);
            // A group whose content is Fixed stays a group and is locked, still returning false;
            // the same call with true returns true.
            Assert.False(client ? ClientManager.LockItem(whole, false) : ServerManager.LockItem(whole, false));
            Assert.True(whole.Locked);
            Assert.True(client ? ClientManager.LockItem(whole, true) : ServerManager.LockItem(whole, true));
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void ParentsAreUnlockedBeforeTheirItems(string library)
        {
            dynamic document = Application.Document(library);
            dynamic group = Item(document.PageItems, "Group");
            dynamic item = Item(group.PageItems, "Rectangle");
            group.Locked = item.Locked = true;
            dynamic character = Application.Put(StandIn.Of(document).New("Characters"), "Character");
            character.Parent = StandIn.Of(document).New("TextFrame");
            character.Parent.Locked = true;
            dynamic story = StandIn.Of(document).New("Story");
            story.Locked = true;
            story.Parent = group;
            var client = library == "client";
            // The group holding the item is unlocked along with the item, and so is the frame
            // holding the character; the story passed on its own stays locked.
            if (client) { ClientManager.UnlockParentItem(item); ClientManager.UnlockParentItem(character); ClientManager.UnlockParentItem(story); }
            else { ServerManager.UnlockParentItem(item); ServerManager.UnlockParentItem(character); ServerManager.UnlockParentItem(story); }
            Assert.False(group.Locked);
            Assert.False(item.Locked);
            Assert.False(character.Parent.Locked);
            Assert.True(story.Locked);

            group.Label = "old";
            // SetItemInfo with true empties the label.
            if (client) ClientManager.SetItemInfo(group, true); else ServerManager.SetItemInfo(group, true);
            Assert.Equal("", group.Label);
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void GroupsAreUngroupedUnlessLocked(string library)
        {
            dynamic document = Application.Document(library);
            dynamic spread = Application.Put(document.Spreads, "Spread");
            // The open group is listed in three of the four collections passed below and is
            // ungrouped three times; the locked group never is, and outer, a group passed itself,
            // is ungrouped once.
            dynamic open = Item(spread.AllPageItems, "Group");
            dynamic shut = Item(spread.AllPageItems, "Group");
            shut.Locked = true;
            Item(spread.AllPageItems, "Rectangle");
            StandIn.Put(document.AllPageItems, open);
            dynamic outer = StandIn.Of(document).New("Group");
            StandIn.Put(outer.AllPageItems, open);
            var client = library == "client";
            if (client) { ClientManager.UnGroupAll(spread); ClientManager.UnGroupAll(document); ClientManager.UnGroupAll(outer); ClientManager.UnGroupAll(document.Pages[1]); }
            else { ServerManager.UnGroupAll(spread); ServerManager.UnGroupAll(document); ServerManager.UnGroupAll(outer); ServerManager.UnGroupAll(document.Pages[1]); }
            Assert.Equal(3, StandIn.CallsOf(open, "Ungroup").Count);
            Assert.Empty(StandIn.CallsOf(shut, "Ungroup"));
            Assert.Single(StandIn.CallsOf(outer, "Ungroup"));
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void LayersAndTagsAreRemoved(string library)
        {
            dynamic document = Application.Document(library);
            foreach (var layer in new[] { "Texte", "Hidden", "Images", "Photos" })
            {
                dynamic added = Application.Put(document.Layers, "Layer");
                added.Name = layer;
                // Only the layer named Hidden is invisible.
                added.Visible = layer != "Hidden";
            }
            dynamic root = Application.Put(document.XMLElements, "XMLElement");
            root.Name = "Root";
            Application.Put(root.XMLElements, "XMLElement");
            Application.Put(root.XMLElements, "XMLElement");
            var client = library == "client";
            // The invisible layer is dropped, " TEXTE" and "photos" match Texte and Photos despite
            // the case and the leading space, and CleanTag empties the root's children, leaving
            // only Images.
            if (client) { ClientManager.RemoveHidenLayer(document); ClientManager.RemoveLayers(document, new[] { " TEXTE", "photos" }); ClientManager.CleanTag(document); }
            else { ServerManager.RemoveHidenLayer(document); ServerManager.RemoveLayers(document, new[] { " TEXTE", "photos" }); ServerManager.CleanTag(document); }
            Assert.Equal(1, document.Layers.Count);
            Assert.Equal("Images", document.Layers[1].Name);
            Assert.Equal(0, root.XMLElements.Count);
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void HiddenPropertiesAreWrittenToLabelsAndCleaned(string library)
        {
            dynamic document = Application.Document(library);
            dynamic group = Item(document.PageItems, "Group");
            dynamic inner = Item(group.PageItems, "Rectangle");
            inner.Id = 41;
            // The nested item already carries PageName and Locked, which must survive the write
            // below.
            inner.Label = Label("{\"PageName\":\"A1\",\"Locked\":true}");
            dynamic frame = Item(document.PageItems, "TextFrame");
            frame.Id = 42;
            var client = library == "client";
            // Writes object id 7, article id "7" as text, the name "Main" and each item's own Id
            // into the labels, reaching items nested in groups too.
            if (client) ClientManager.SetHiddenProperties(document.PageItems, 7, "Main", false);
            else ServerManager.SetHiddenProperties(document.PageItems, 7, "Main", false);
            Client.EmbededInformation kept = Information(inner), set = Information(frame);
            Assert.Equal(new object[] { 7, "7", "Main", 41, "A1", true, false }, new object[] { kept.ObjectId, kept.ArticleId, kept.ObjectName, kept.InddId, kept.PageName, kept.Locked, kept.Fixed });
            // A frame without prior metadata gets its Id 42, no page name and unlocked.
            Assert.Equal(new object[] { 42, null, false }, new object[] { set.InddId, set.PageName, set.Locked });
            if (client) ClientManager.SetHiddenProperties(frame, 8, "Other", true);
            else ServerManager.SetHiddenProperties(frame, 8, "Other", true);
            Assert.True(Information(frame).Fixed);
            // The last argument sets Fixed; IsMelodyItem recognises the prefixed label, and an
            // unprefixed label reads as "".
            Assert.True(client ? ClientManager.IsMelodyItem(frame.Label) : ServerManager.IsMelodyItem(frame.Label));
            Assert.Equal("", client ? ClientManager.GetJsonString("note") : ServerManager.GetJsonString("note"));
            Assert.Equal("mld#{}", client ? ClientManager.SetJsonString("{}") : ServerManager.SetJsonString("{}"));

            document.Label = "doc";
            document.Pages[1].Label = "page";
            StandIn.Put(document.AllPageItems, frame);
            Application.Put(document.Stories, "Story").Label = "story";
            // CleanHiddenProperties empties the labels of the document, its pages, all page items
            // and the stories.
            if (client) ClientManager.CleanHiddenProperties(document); else ServerManager.CleanHiddenProperties(document);
            Assert.Equal(new[] { "", "", "", "" }, new string[] { document.Label, document.Pages[1].Label, frame.Label, document.Stories[1].Label });
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void ThreadedFramesAreWrittenToLabelsAndThreadedAgain(string library)
        {
            dynamic document = Application.Document(library);
            dynamic second = document.Pages.Add();
            // Each page gets its own collection, so each lists only its frame.
            document.Pages[1].AllPageItems = StandIn.Of(document).New("Objects");
            second.AllPageItems = StandIn.Of(document).New("Objects");
            dynamic first = Application.Put(document.Pages[1].AllPageItems, "TextFrame");
            dynamic next = Application.Put(second.AllPageItems, "TextFrame");
            first.ParentPage = document.Pages[1];
            next.ParentPage = second;
            document.Pages[1].Id = 1;
            second.Id = 2;
            next.Id = 99;
            first.NextTextFrame = next;
            first.Label = next.Label = Label("{}");
            var client = library == "client";
            // GetLinkedTextFrame writes the thread into the labels; the first frame records the
            // next frame's Id as "99".
            if (client) ClientManager.GetLinkedTextFrame(document); else ServerManager.GetLinkedTextFrame(document);
            Assert.Equal("99", Information(first).NextTextFrame);
            Assert.Equal("99", Information(next).PreviousTextFrame);

            first.NextTextFrame = null;
            // With the thread broken, SetLinkedTextFrame threads the frames again from their
            // labels.
            if (client) ClientManager.SetLinkedTextFrame(document); else ServerManager.SetLinkedTextFrame(document);
            Assert.Same(next, first.NextTextFrame);
        }

        [Fact]
        public void MergedInformationKeepsWhatTheOtherLeavesEmpty()
        {
            var client = new Client.EmbededInformation { PageId = "p1", ObjectId = 3, Locked = true, InddId = 5 };
            // Null text and zero numbers in the other object leave the own values: PageId p1,
            // ObjectId 3 and InddId 5 stay, PageName A1 is taken, and Locked stays true against
            // false.
            client.MergeInformation(new Client.EmbededInformation { PageName = "A1", ObjectId = 0, Locked = false, InddId = 0 });
            Assert.Equal(new object[] { "p1", "A1", 3, true, 5 }, new object[] { client.PageId, client.PageName, client.ObjectId, client.Locked, client.InddId });
            var server = new Server.EmbededInformation { ObjectName = "a", InddId = 5 };
            // A non-empty name replaces "a" with "b", a missing InddId keeps 5, Fixed true is
            // taken, and merging null changes nothing.
            server.MergeInformation(new Server.EmbededInformation { ObjectName = "b", Fixed = true });
            Assert.Equal(5, server.InddId);
            server.MergeInformation(null);
            Assert.Equal("b", server.ObjectName);
            Assert.True(server.Fixed);
        }
    }
}
