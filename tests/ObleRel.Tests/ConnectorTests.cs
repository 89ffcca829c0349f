using System;
using System.IO;
using InDesignStandIn;
using Xunit;

namespace ObleRel.Tests
{
    public class ConnectorTests
    {
        /// <summary>
        /// Each row is the single argument of one theory run, so every theory runs once for
        /// "client" and once for "server".
        /// </summary>
        public static readonly object[][] Libraries = { new object[] { "client" }, new object[] { "server" } };

        [Theory]
        [MemberData(nameof(Libraries))]
        public void LoadDocumentOpensACopyOrTheOriginal(string library)
        {
            var connector = Application.Connector(library);
            // Passing true opens a copy, while the default opens the original.
            dynamic copy = connector.LoadDocument("/tmp/a.indd", true);
            dynamic original = connector.LoadDocument("/tmp/b.indd");
            var opens = StandIn.CallsOf(connector.CurrentApplication, "Open");
            Assert.Equal(new object[] { "/tmp/a.indd", true, "idOpenCopy" }, new[] { opens[0][0], opens[0][1], opens[0][2].ToString() });
            Assert.Equal("idOpenOriginal", opens[1][2].ToString());
            Assert.Equal("/tmp/b.indd", original.FullName);
            // Each load adds a document to the application.
            Assert.Equal(2, connector.CurrentApplication.Documents.Count);
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void CloseDocumentSavesOnlyWhenAsked(string library)
        {
            var connector = Application.Connector(library);
            dynamic unsaved = connector.LoadDocument("/tmp/a.indd");
            connector.CloseDocument(unsaved);
            // Closing with no save flag passes idNo.
            Assert.Equal("idNo", Application.LastCall(unsaved, "Close")[0].ToString());

            var target = Path.Combine(Application.Temp(), "out", "b.indd");
            dynamic renamed = connector.LoadDocument("/tmp/b.indd");
            // With saving asked and a target path, the target's folder is created and Close gets
            // idYes and the target.
            connector.CloseDocument(renamed, true, target);
            Assert.True(Directory.Exists(Path.GetDirectoryName(target)));
            Assert.Equal(new object[] { "idYes", target }, new[] { Application.LastCall(renamed, "Close")[0].ToString(), Application.LastCall(renamed, "Close")[1] });

            dynamic modified = connector.LoadDocument("/tmp/c.indd");
            // Asking to save without a target, on a document whose Saved flag is unset, still
            // closes with idNo.
            connector.CloseDocument(modified, true);
            Assert.Equal("idNo", Application.LastCall(modified, "Close")[0].ToString());

            dynamic saved = connector.LoadDocument("/tmp/d.indd");
            saved.Saved = true;
            // A document already saved closes with idYes and its own path.
            connector.CloseDocument(saved, true);
            Assert.Equal(new object[] { "idYes", "/tmp/d.indd" }, new[] { Application.LastCall(saved, "Close")[0].ToString(), Application.LastCall(saved, "Close")[1] });
            // A null document must not throw.
            connector.CloseDocument(null);
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void PreferencesAreSetThenRolledBack(string library)
        {
            var connector = Application.Connector(library);
            dynamic document = connector.LoadDocument("/tmp/a.indd");
            document.ViewPreferences.RulerOrigin = 1380143215;
            document.GuidePreferences.GuidesLocked = true;
            document.ZeroPoint = new object[] { 5.0, 5.0 };
            // SetPreferences forces millimetres, spread origin, unlocked guides and a zero point
            // of 0, 0, and returns the previous values for RollBackPreferences to put back.
            var backup = connector.SetPreferences(document);
            Assert.Equal("idMillimeters", document.ViewPreferences.HorizontalMeasurementUnits.ToString());
            Assert.Equal("idSpreadOrigin", document.ViewPreferences.RulerOrigin.ToString());
            Assert.False(document.GuidePreferences.GuidesLocked);
            Assert.Equal(new object[] { 0, 0 }, document.ZeroPoint);
            connector.RollBackPreferences(document, backup);
            Assert.Equal(1380143215, (int)document.ViewPreferences.RulerOrigin);
            Assert.True(document.GuidePreferences.GuidesLocked);
            Assert.Equal(new object[] { 5.0, 5.0 }, document.ZeroPoint);
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void UnloadClosesEveryDocumentAndQuitAsksToSave(string library)
        {
            var connector = Application.Connector(library);
            dynamic application = connector.CurrentApplication;
            dynamic first = connector.LoadDocument("/tmp/a.indd");
            dynamic second = connector.LoadDocument("/tmp/b.indd");
            // Unloading closes every open document without saving and leaves no application set.
            connector.UnloadApplication(true);
            Assert.Equal("idNo", Application.LastCall(first, "Close")[0].ToString());
            Assert.Equal("idNo", Application.LastCall(second, "Close")[0].ToString());
            Assert.False(connector.IsApplicationSet);
            foreach (var save in new[] { true, false })
            {
                var quitting = Application.Connector(library);
                application = quitting.CurrentApplication;
                // CloseApplication passes idYes or idNo to Quit according to its argument.
                quitting.CloseApplication(save);
                Assert.Equal(save ? "idYes" : "idNo", Application.LastCall(application, "Quit")[0].ToString());
                if (library == "client") Assert.False(quitting.IsApplicationSet);
            }
        }

        [Fact]
        public void ServerLoadApplicationClearsTheApplicationWhenNoneCanBeReached()
        {
            // The constant is passed as given; loading must throw and leave IsApplicationSet
            // false.
            var connector = new Server.InddConnector(Server.InddConnector.NO_INSTANCE_CC_2015, null);
            Assert.ThrowsAny<Exception>(() => connector.LoadApplication());
            Assert.False(connector.IsApplicationSet);
        }
    }
}
