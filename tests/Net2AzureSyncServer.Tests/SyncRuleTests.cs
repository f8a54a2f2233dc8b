using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AccessService;
using AzureADXS.Logic;
using Net2AzureSyncServer.DAOs;
using Net2Base.DAO;
using Xunit;

namespace Net2AzureSyncServer.Tests
{
    // How Azure attribute values become Net2 cards, plates and PINs
    public class AccessMeansRuleTests
    {
        private static AzureNet2User User(bool mifare = false, bool hex = false, bool swapped = false)
        {
            AzureTenantNet2UserAttributes tenant = new AzureTenantNet2UserAttributes(new CatalogEntry(), 0, null)
            {
                CardAttributeName = "employeeId", LicencePlateAttributeName = "plate", PinAttributeName = "pin",
                UseMifareCards = mifare, UseHexFormat = hex, UseSwappedBytes = swapped, PaxtonCardType = 1
            };
            return new AzureNet2User(tenant);
        }

        [Fact]
        public void CardValueIsSplitAndATypePrefixForcesTheType()
        {
            AzureNet2User user = User();
            user.AddCardValue("123,00456;7#AB12 CD");
            Assert.Equal(new[] { "123", "456" }, user.LstCards.Select(c => c.AccessMeansNumber));
            Assert.Equal(new[] { "AB12CD" }, user.LstLicencePlates);
        }

        [Fact]
        public void CardNumberLongerThanEightDigitsOrOfAnUnknownTypeIsIgnored()
        {
            AzureNet2User user = User();
            user.AddCardValue("123456789");
            Assert.Empty(user.LstCards);
            PaxtonAccessMeans unknown = new PaxtonAccessMeans("11#123");
            Assert.Equal(CardType.Unspecified, unknown.CardType);
            Assert.Equal("", unknown.AccessMeansNumber);
        }

        [Theory]
        [InlineData(false, "67305985")]
        [InlineData(true, "16909060")]
        public void MifareHexSerialBecomesThePaxtonNumber(bool swapped, string expected)
        {
            AzureNet2User user = User(true, true, swapped);
            user.AddCardValue("04030201");
            Assert.Equal(expected, user.LstCards.Single().AccessMeansNumber);
        }

        [Fact]
        public void PinIsPaddedToTheServersLengthAndAnInvalidOneDropped()
        {
            AzureNet2User.MaxPinLength = 4;
            AzureNet2User user = User();
            user.AddPinValue("12");
            Assert.Equal("0012", user.Pincode);
            user.AddPinValue("12a");
            Assert.Equal("", user.Pincode);
            user.AddPinValue("123456");
            Assert.Equal("", user.Pincode);
        }

        [Fact]
        public void PlatesOfWrongLengthAreIgnored()
        {
            AzureNet2User user = User();
            user.AddLicencePlateValue("A;AB 12;ABCDEFGHI");
            Assert.Equal(new[] { "AB12" }, user.LstLicencePlates);
        }

        [Fact]
        public void CustomSecurityAttributesAreSelectedAsOneProperty()
        {
            Assert.Equal(new[] { "id", "mail", "customSecurityAttributes" }, AzureSyncLogic.FilterGroupList(new List<string> { "id", "[Net2]", "mail", "[Other]" }));
        }
    }

    // AzureXS against the Graph stand-in
    public class AzureXSTests : IClassFixture<GraphStub>
    {
        private readonly AzureXS m_azure;

        public AzureXSTests(GraphStub graph)
        {
            AzureXS.LoginAddress = AzureXS.GraphAddress = graph.Address;
            graph.Change(dir => dir["pageSize"] = 1);
            m_azure = new AzureXS("contoso.onmicrosoft.com", "11111111-2222-3333-4444-555555555555", "stand-in-secret");
        }

        [Fact]
        public void WrongSecretIsRefused()
        {
            AzureXS wrong = new AzureXS("contoso.onmicrosoft.com", "11111111-2222-3333-4444-555555555555", "wrong");
            Assert.False(wrong.IsValid());
            Assert.StartsWith("invalid_client", wrong.LastError);
            Assert.Throws<AzureException>(() => wrong.GetAllGroups());
        }

        [Fact]
        public void GroupsAreReadPageByPage()
        {
            Assert.Equal(4, m_azure.GetAllGroups().Count);
        }

        [Fact]
        public async Task MembersOfNestedGroupsAreListedUnderTheirRootGroup()
        {
            Assert.Equal(new[] { "g-night-shift" }, m_azure.GetNestedGroupMemberIDs("g-working-hours"));
            Dictionary<string, List<KeyValuePair<string, object>>> members = await m_azure.GetGroupUserMemberPropertiesTask(
                new List<string[]> { new[] { "g-working-hours", "g-working-hours" }, new[] { "g-working-hours", "g-night-shift" } }, new[] { "id", "accountEnabled" });
            Assert.Equal(new[] { "u-carol", "u-erin", "u-gina" }, members["g-working-hours"].Where(p => p.Key == "id").Select(p => p.Value.ToString()));
        }

        [Fact]
        public void PhotoIsNullWhenTheUserHasNone()
        {
            Assert.NotEmpty(m_azure.GetUserPhoto("u-carol", 240));
            Assert.Null(m_azure.GetUserPhoto("u-dave", 240));
        }
    }
}
