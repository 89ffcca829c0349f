using System.Globalization;
using System.Threading;
using Xunit;
using ClientManager = ObleRel.Client.InddManager;
using ServerManager = ObleRel.Server.InddManager;

namespace ObleRel.Tests
{
    public class UnitTests
    {
        [Theory]
        [InlineData("12", 12)]
        [InlineData("12mm", 12)]
        [InlineData("1.5cm", 15)]
        [InlineData("72pt", 25.4)]
        [InlineData("96px", 25.4)]
        [InlineData("1in", 25.4)]
        [InlineData("1p6", 6.35)]
        public void ConvertUnitGivesMillimetresInBothLibraries(string position, double expected)
        {
            Assert.Equal(expected, ClientManager.ConvertUnit(position), 3);
            Assert.Equal(expected, ServerManager.ConvertUnit(position), 3);
        }
    }
}
