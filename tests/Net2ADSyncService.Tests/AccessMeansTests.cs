using System.Linq;
using Net2ADSyncServer.DAO;
using Net2Base.DAO;
using Xunit;

namespace Net2ADSyncService.Tests
{
    // The parsing of the card / PIN / licence plate / caller-ID strings read from AD attributes
    public class AccessMeansTests
    {
        private static AccessMeans Parse(string cards, string pin = null, string plates = null, string callerId = null, bool mifare = false, bool hex = false,
            bool swapped = false, bool toAd = false, bool spaceSeparates = false)
        {
            AccessMeans means = new AccessMeans(cards, pin, plates, callerId, mifare, hex, swapped, 4, CardType.Unspecified, toAd, spaceSeparates);
            means.ParseAccessMeans();
            return means;
        }

        [Fact]
        public void CardString_SplitsIntoCardsPinPlatesAndCallerIds()
        {
            AccessMeans means = Parse("10000001, 10000002;p12|#ab12 cde\tT+44 (0)1234 567890");
            Assert.Equal(new[] { "10000001", "10000002" }, means.Cards.Where(c => c.CardType == CardType.Unspecified).Select(c => c.CardNumber));
            Assert.Equal("0012", means.PinCode);
            Assert.Equal("AB12 CDE", means.LicencePlates.Single().LicencePlate);
            Assert.Equal("34567890", means.Cards.Single(c => c.CardType == CardType.TelephoneNumber).CardNumber);
            Assert.Empty(means.AllParseErrors);
        }

        [Fact]
        public void SpaceSeparates_OnlyWhenAllowed()
        {
            Assert.Equal(2, Parse("10000001 10000002", spaceSeparates: true).Cards.Count);
            Assert.Contains("Card nr is invalid.", Parse("10000001 10000002").AllParseErrors);
        }

        [Fact]
        public void PinAttribute_IsPaddedToThePinLength_AndCheckedAgainstIt()
        {
            Assert.Equal("0042", Parse(null, pin: "42").PinCode);
            Assert.Contains("Pin code out of range.", Parse(null, pin: "12345").AllParseErrors);
            Assert.Contains("Pin code is invalid.", Parse(null, pin: "12a4").AllParseErrors);
            Assert.Contains("Multiple PIN's found.", Parse("P1111", pin: "2222").AllParseErrors);
            Assert.Contains("Pin code is 'defined' but missing.", Parse("P").AllParseErrors);
        }

        [Fact]
        public void BadCards_AreReported_AndMarkedInvalid()
        {
            AccessMeans means = Parse("12AB;0;10000001;10000001");
            Assert.Contains("Card nr is invalid.", means.AllParseErrors);
            Assert.Contains("Card nr is out of range", means.AllParseErrors);
            Assert.Contains("Cardnumber is present multiple times.", means.AllParseErrors);
            Assert.False(means.Cards.Single(c => c.CardNumber == "12AB").IsValidCard);
            Assert.Equal(3, means.NumCardErrors);
        }

        [Fact]
        public void HexAndSwappedCards_AreConvertedToNet2Numbers_UnlessSyncedToAd()
        {
            Assert.Equal("12345678", Parse("BC614E", hex: true).Cards.Single().CardNumber);
            Assert.Equal("12345678", Parse("4E61BC00", hex: true, swapped: true).Cards.Single().CardNumber);
            Assert.Equal("1234", Parse("1234", hex: true, toAd: true).Cards.Single().CardNumber);
            Assert.Contains("Card nr is out of range", Parse("FFFFFFFF", hex: true).AllParseErrors);
        }

        [Fact]
        public void MifareCards_TakeTheFirst8HexDigitsOfTheirNumber()
        {
            Assert.Equal("77705923", Parse("04A1B2C3D4E5F6", mifare: true, hex: true).Cards.Single().CardNumber);
            Assert.Contains("Mifare card nr is invalid.", Parse("XYZ", mifare: true, hex: true).AllParseErrors);
        }

        [Fact]
        public void LicencePlates_OfWrongLengthOrTwice_AreReported()
        {
            AccessMeans means = Parse(null, plates: "A;ABCDEFGHIJKLM;XY1;xy1");
            Assert.Equal(new[] { "XY1" }, means.LicencePlates.Select(p => p.LicencePlate));
            Assert.Equal(3, means.NumLicencePlateErrors);
        }
    }
}
