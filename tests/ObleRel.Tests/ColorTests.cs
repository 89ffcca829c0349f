using System;
using System.Collections.Generic;
using System.Linq;
using InDesignStandIn;
using Xunit;
using ClientManager = ObleRel.Client.InddManager;
using ServerManager = ObleRel.Server.InddManager;

namespace ObleRel.Tests
{
    /// <summary>Text variables, colours, swatches, gradients, fonts and copyfit.</summary>
    public class ColorTests
    {
        /// <summary>
        /// Shares the "client" and "server" rows defined for the connector tests, so every theory
        /// here runs once per library.
        /// </summary>
        public static readonly object[][] Libraries = ConnectorTests.Libraries;

        [Theory]
        [MemberData(nameof(Libraries))]
        public void TextVariablesAreSetAndFoundIgnoringCaseAndAccents(string library)
        {
            dynamic document = Application.Document(library);
            var client = library == "client";
            // Three sets are made: the second name differs from the first only in case and accent,
            // and the third name is empty.
            if (client) { ClientManager.SetTextVariable(document, "Édition", "1"); ClientManager.SetTextVariable(document, "edition", "2"); ClientManager.SetTextVariable(document, "", "3"); }
            else { ServerManager.SetTextVariable(document, "Édition", "1"); ServerManager.SetTextVariable(document, "edition", "2"); ServerManager.SetTextVariable(document, "", "3"); }
            // Only one variable is expected: the second call updated the first instead of adding
            // one, and the empty name added nothing.
            Assert.Equal(1, document.TextVariables.Count);
            // Upper case without the accent still finds the variable, which keeps its name from
            // the first call and its contents from the second.
            dynamic variable = client ? ClientManager.GetTextVariable(document.TextVariables, "EDITION") : ServerManager.GetTextVariable(document.TextVariables, "EDITION");
            Assert.Equal("Édition", variable.Name);
            Assert.Equal("2", variable.VariableOptions.Contents);
            // A name that was never set gives null.
            Assert.Null(client ? ClientManager.GetTextVariable(document.TextVariables, "Issue") : ServerManager.GetTextVariable(document.TextVariables, "Issue"));
        }

        [Fact]
        public void ColourTextIsReadAsRgbOrCmyk()
        {
            // The client call is given V where the server call is given G; a value that is not a
            // number ("B=x") or an entry with no "=" ("B") reads as 0.
            Assert.Equal(new[] { 255.0, 10, 0 }, ClientManager.GetColorFromString(new[] { "R=255", "V=10", "B=x" }));
            Assert.Equal(new[] { 255.0, 10, 0 }, ServerManager.GetColorFromString(new[] { "R=255", "G=10", "B" }));
            // Four entries give CMYK; again the client call uses J and N where the server call
            // uses Y and K.
            Assert.Equal(new[] { 100.0, 0, 50, 10 }, ClientManager.GetColorFromString(new[] { "C=100", "M=0", "J=50", "N=10" }));
            Assert.Equal(new[] { 100.0, 0, 50, 10 }, ServerManager.GetColorFromString(new[] { "C=100", "M=0", "Y=50", "K=10" }));
            // Two entries match neither form and give an array of two zeros.
            Assert.Equal(new[] { 0.0, 0 }, ClientManager.GetColorFromString(new[] { "R=1", "G=2" }));
            // Three values are written as RGB text, four as CMYK text, and none as "Unknow color".
            Assert.Equal("R=1 G=2 B=3", ClientManager.GetHexaColorFromCMYKorRGB(new object[] { 1, 2, 3 }));
            Assert.Equal("C=1 M=2 Y=3 K=4", ServerManager.GetHexaColorFromCMYKorRGB(new object[] { 1, 2, 3, 4 }));
            Assert.Equal("Unknow color", ClientManager.GetHexaColorFromCMYKorRGB(new object[0]));
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void ColoursAreMadeFoundAndUpdated(string library)
        {
            dynamic document = Application.Document(library);
            var client = library == "client";
            // A colour given three values is made in RGB space.
            dynamic red = client ? ClientManager.SetColor(document, "Red", new[] { 255.0, 0, 0 }) : ServerManager.SetColor(document, "Red", new[] { 255.0, 0, 0 });
            Assert.Equal("idRGB", red.Space.ToString());
            // Setting the same name again returns the same object rather than making a second
            // colour.
            Assert.Same(red, client ? ClientManager.SetColor(document, "Red", new[] { 0.0, 0, 0, 100 }) : ServerManager.SetColor(document, "Red", new[] { 0.0, 0, 0, 100 }));
            // An empty name makes nothing and returns null.
            Assert.Null(client ? ClientManager.SetColor(document, "", new[] { 1.0 }) : ServerManager.SetColor(document, "", new[] { 1.0 }));
            Assert.Same(red, client ? ClientManager.GetColor(document.Colors, "Red") : ServerManager.GetColor(document.Colors, "Red"));
            // Colour lookup is case-sensitive, unlike the text-variable lookup above.
            Assert.Null(client ? ClientManager.GetColor(document.Colors, "red") : ServerManager.GetColor(document.Colors, "red"));
            // Four values switch the colour to CMYK space, and the swatch text then reads back
            // those values.
            if (client) ClientManager.UpdateColor(document, "Red", new[] { 0.0, 100, 100, 0 });
            else ServerManager.UpdateColor(document, "Red", new[] { 0.0, 100, 100, 0 });
            Assert.Equal("idCMYK", red.Space.ToString());
            Assert.Equal("C=0 M=100 Y=100 K=0", client ? ClientManager.GetHexaColorFromSwatch(red) : ServerManager.GetHexaColorFromSwatch(red));
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void SwatchesAreFoundMadeAndReplaced(string library)
        {
            dynamic document = Application.Document(library);
            // These become swatches 1 to 4 in this order, since collection indices start at 1.
            foreach (var name in new[] { "None", "Blue Dark", "Blue Light", "Green Dark" })
                Application.Put(document.Swatches, "Color").Name = name;
            var client = library == "client";
            Func<string, bool, List<object>> swatches = (name, exact) => client ? ClientManager.GetSwatches(document, name, exact) : ServerManager.GetSwatches(document, name, exact);
            // A non-exact search for "dark" matches Blue Dark and Green Dark despite the case
            // difference, whereas the exact search matches neither.
            Assert.Equal(2, swatches("dark", false).Count);
            Assert.Empty(swatches("dark", true));
            // A blank name matches nothing exactly.
            Assert.Empty(swatches(" ", true));
            // Colour text that matches no swatch yields exactly one swatch whose values are parsed
            // from that text, as doubles.
            dynamic made = swatches("C=10,M=20,Y=30,K=40", true).Single();
            Assert.Equal(new object[] { 10.0, 20.0, 30.0, 40.0 }, made.ColorValue);
            // GetSwatch finds "None" at index 1.
            Assert.Same(document.Swatches[1], client ? ClientManager.GetSwatch(document, "None") : ServerManager.GetSwatch(document, "None"));

            dynamic blueDark = document.Swatches[2], blueLight = document.Swatches[3], greenDark = document.Swatches[4];
            // Blue Dark is expected to be deleted with Blue Light, whose name has "Light" in place
            // of "Dark", passed as the replacement; Green Dark has no Light counterpart among the
            // swatches and is never deleted.
            if (client) ClientManager.ReplaceSwatch(document, "dark", "Light");
            else ServerManager.ReplaceSwatch(document, "dark", "Light");
            Assert.Same(blueLight, Application.LastCall(blueDark, "Delete")[0]);
            Assert.Empty(StandIn.CallsOf(greenDark, "Delete"));
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void SwatchesAreWrittenAsColourText(string library)
        {
            dynamic document = Application.Document(library);
            Func<object, string> text = swatch => library == "client" ? ClientManager.GetHexaColorFromSwatch(swatch) : ServerManager.GetHexaColorFromSwatch(swatch);
            // A colour with a name but no values is written as its name.
            dynamic none = StandIn.Of(document).New("Color");
            none.Name = "Sans";
            Assert.Equal("Sans", text(none));
            // Null is written as "No color".
            Assert.Equal("No color", text(null));
            dynamic tint = StandIn.Of(document).New("Tint");
            // A tint with three values is written as RGB text.
            tint.ColorValue = new object[] { 1, 2, 3 };
            Assert.Equal("R=1 G=2 B=3", text(tint));
            dynamic gradient = StandIn.Of(document).New("Gradient");
            Application.Put(gradient.GradientStops, "GradientStop").StopColor = tint;
            Application.Put(gradient.GradientStops, "GradientStop").StopColor = tint;
            // A gradient is written as the texts of its stops joined by "; ".
            Assert.Equal("R=1 G=2 B=3; R=1 G=2 B=3", text(gradient));
            dynamic layer = StandIn.Of(document).New("Layer");
            layer.Name = "L";
            // An object of a kind that is not a swatch is written as "Unknow color : " followed by
            // its name.
            Assert.Equal("Unknow color : L", text(layer));
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void GradientStopsTakeTheirColours(string library)
        {
            dynamic document = Application.Document(library);
            // An existing gradient "Sky" gets three empty stops; the values below are applied one
            // per stop, in order.
            dynamic existing = Application.Put(document.Gradients, "Gradient");
            existing.Name = "Sky";
            for (var i = 0; i < 3; i++)
                Application.Put(existing.GradientStops, "GradientStop");
            dynamic red = Application.Put(document.Colors, "Color");
            red.Name = "Red";
            // The first value names a colour, the second gives three RGB numbers and the third
            // four CMYK numbers.
            var values = new object[] { "Red", new[] { 1.0, 2, 3 }, new[] { 1.0, 2, 3, 4 } };
            if (library == "client") ClientManager.SetGradient(document, "Sky", values);
            else ServerManager.SetGradient(document, "Sky", values);
            // A name takes the existing colour object itself, while numbers make new colours named
            // with spaces around "=", unlike the swatch text format.
            Assert.Same(red, existing.GradientStops[1].StopColor);
            Assert.Equal("R = 1 G = 2 B = 3", existing.GradientStops[2].StopColor.Name);
            Assert.Equal("C = 1 M = 2 Y = 3 K = 4", existing.GradientStops[3].StopColor.Name);
            // A gradient name not yet in the document is created and becomes the second gradient.
            if (library == "client") ClientManager.SetGradient(document, "Night", values);
            else ServerManager.SetGradient(document, "Night", values);
            Assert.Same(document.Gradients[2], library == "client" ? ClientManager.GetGradient(document.Gradients, "Night") : ServerManager.GetGradient(document.Gradients, "Night"));
            // GetGradient gives null for a name that is not present.
            Assert.Null(library == "client" ? ClientManager.GetGradient(document.Gradients, "Day") : ServerManager.GetGradient(document.Gradients, "Day"));
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void FontAttributesAreReadFromAStyle(string library)
        {
            dynamic document = Application.Document(library);
            dynamic style = StandIn.Of(document).New("ParagraphStyle");
            dynamic font = StandIn.Of(document).New("Font");
            font.FontFamily = "Minion";
            font.FontStyleName = "Bold";
            style.AppliedFont = font;
            style.FontStyle = 1;
            style.FillColor = StandIn.Of(document).New("Color");
            style.FillColor.Name = "Black";
            style.FillColor.ColorValue = new object[] { 0, 0, 0, 100 };
            // A tint of -1 is expected back as 100.
            style.FillTint = -1.0;
            style.Capitalization = 1634493296;
            style.PointSize = 9.5;
            style.Skew = 0.0;
            style.Underline = 1851876449;
            style.Position = 1852797549;
            style.Justification = 1667591796;
            // The enum numbers set above are expected back as the names asserted below, and a
            // numeric Underline reads as false.
            Client.Structure.CFont fnt = library == "client" ? ClientManager.GetFontAttributes(style) : ServerManager.GetFontAttributes(style);
            Assert.Equal(new object[] { "Minion", "Bold", "Black", "C=0 M=0 Y=0 K=100", 100.0, "idAllCaps", 9.5, false, "idNormal" },
                new object[] { fnt.Name, fnt.Style, fnt.Color, fnt.ColorValue, fnt.ColorTint, fnt.Capitalization, fnt.Size, fnt.Underline, fnt.Position });
            // A font and style given as plain strings are taken as they are, and a boolean
            // Underline is passed through.
            style.AppliedFont = "Arial";
            style.FontStyle = "Italic";
            style.Underline = true;
            fnt = library == "client" ? ClientManager.GetFontAttributes(style) : ServerManager.GetFontAttributes(style);
            Assert.Equal(new object[] { "Arial", "Italic", true }, new object[] { fnt.Name, fnt.Style, fnt.Underline });
        }

        [Fact]
        public void TheApplicationFontsAreListed()
        {
            // Fonts are listed from the application rather than from a document.
            dynamic application = Application.Connector("client").CurrentApplication;
            dynamic font = Application.Put(application.Fonts, "Font");
            font.FontFamily = "Minion";
            font.FontStyleName = "Regular";
            font.Name = "Minion\tRegular";
            var fonts = Client.InddFonts.GetFonts(application);
            // Each entry takes the family, style name and full name of a Font object.
            Assert.Equal(new[] { "Minion", "Regular", "Minion\tRegular" }, new[] { fonts[0].FontFamily, fonts[0].FontStyle, fonts[0].FontName });
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void CopyfitCountsTheCharactersAStoryHolds(string library)
        {
            dynamic story = StandIn.Of(Application.Document(library)).New("Story");
            story.Contents = "";
            story.Overflows = (Func<object>)(() => ((string)story.Contents).Length > 12);
            // The maximum found is 12, the last length that does not overflow, and the story's
            // contents are left empty afterwards.
            Assert.Equal(12, library == "client" ? ClientManager.GetMaximumCharacters(story) : ServerManager.GetMaximumCharacters(story));
            Assert.Equal("", story.Contents);
            // A second argument of 0 gives 0.
            Assert.Equal(0, library == "client" ? ClientManager.GetMaximumCharacters(story, 0) : ServerManager.GetMaximumCharacters(story, 0));
            var letter = library == "client" ? ClientManager.GetRandomCharacter() : ServerManager.GetRandomCharacter();
            // GetRandomCharacter is expected to give a letter.
            Assert.True(char.IsLetter(letter));
        }

        [Theory]
        [MemberData(nameof(Libraries))]
        public void OverflowingStoriesGetAnAlertFrame(string library)
        {
            dynamic document = Application.Document(library);
            // A "None" swatch and a "Continu" stroke style are set up for the alert frame to use.
            Application.Put(document.Swatches, "Color").Name = "None";
            dynamic stroke = Application.Put(document.StrokeStyles, "StrokeStyle");
            stroke.Name = "Continu";
            // One story overflows and has a single frame on page 1; the second story does not
            // overflow.
            dynamic full = Application.Put(document.Stories, "Story");
            full.Overflows = true;
            full.TextContainers = StandIn.Of(document).New("TextFrames");
            dynamic frame = Application.Put(full.TextContainers, "TextFrame");
            frame.ParentPage = document.Pages[1];
            frame.GeometricBounds = new object[] { 1.0, 2.0, 3.0, 4.0 };
            Application.Put(document.Stories, "Story").Overflows = false;
            if (library == "client") ClientManager.CreateOverflowBloc(document);
            else ServerManager.CreateOverflowBloc(document);
            dynamic alert = document.Rectangles[1];
            // Only the overflowing story gets an alert rectangle.
            Assert.Equal(1, document.Rectangles.Count);
            // The rectangle has a stroke colour named "melodyAlert" with CMYK values 0, 100, 0, 0,
            // copies the frame's bounds, takes the "Continu" stroke and the "None" fill, and is
            // moved to the frame's page.
            Assert.Equal("melodyAlert", alert.StrokeColor.Name);
            Assert.Equal(new object[] { 0.0, 100.0, 0.0, 0.0 }, alert.StrokeColor.ColorValue);
            Assert.Equal(new object[] { 1.0, 2.0, 3.0, 4.0 }, alert.GeometricBounds);
            Assert.Same(stroke, alert.StrokeType);
            Assert.Same(document.Swatches[1], alert.FillColor);
            Assert.Same(document.Pages[1], Application.LastCall(alert, "Move")[0]);
        }

        [Fact]
        public void RectangleDistanceIsMeasuredAroundOrInside()
        {
            // The first three calls expect positive results of 10, 5 and 5; the fourth expects a
            // negative one, -25.
            Assert.Equal(10, ClientManager.ComputeRectDistance(0, 0, 10, 10, 15, 15, 5, 5));
            Assert.Equal(5, ServerManager.ComputeRectDistance(0, 0, 10, 10, 5, 15, 5, 5));
            Assert.Equal(5, ClientManager.ComputeRectDistance(20, 0, 10, 10, 10, 0, 5, 10));
            Assert.Equal(-25, ServerManager.ComputeRectDistance(0, 0, 10, 10, 5, 5, 10, 10));
        }
    }
}
