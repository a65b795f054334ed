/*
 * Checks the page as first opened by GET for the live blocks FULL01, VIEW01 and NOBODY, over banks
 * seeded through Page.Banks. The "Page" collection runs these tests one at a time because each one
 * deletes and refills LCBANKM.
 */
using Xunit;

namespace Ixlelin.UserPanel.Tests
{
	[Collection("Page")]
	public class OpenPageTests
	{
		[Fact]
		public void EveryRightShowsTheFormLookupToolbarGridAndSecurityBlock()
		{
			// "B002" alone gets the name "Bank B002" and right 10 from the defaults Page.Banks
			// appends.
			Page.Banks("B001|Alpha Bank|10", "B002");
			string cPage = Page.Get("ZZLiveBlock=FULL01");
			Assert.Equal("B001", Page.Field(cPage, "Txt_LCBANKM_LCBK_CODE"));
			Assert.Equal("Alpha Bank", Page.Field(cPage, "Txt_LCBANKM_LCBK_NAME01"));
			Assert.Contains("<label>Bank code *</label>", cPage);
			Assert.Contains("<label>Bank name *</label>", cPage);
			Assert.NotNull(Page.Field(cPage, "Txt_Quick_Lookup"));
			Assert.Contains("zz('DEFAULT','ADDNEW')\">Add</button>", cPage);
			Assert.Equal(new[] { "*B001", "B002" }, Page.Grid(cPage));
			Assert.Equal("UID02139A", Page.Caption(cPage, "Txt_LCBANKM_XUID_CODE"));
			Assert.NotNull(Page.Caption(cPage, "Txt_LCBANKM_USECURITY_CODE1"));
			// Exceptions gives "" both for an empty list and for no list at all.
			Assert.Equal("", Page.Exceptions(cPage));
		}

		[Fact]
		public void AccessOnlyHasNoSecurityBlockAndAnUnknownBlockNoAccess()
		{
			Page.Banks("B001");
			string cPage = Page.Get("ZZLiveBlock=VIEW01");
			Assert.Equal("B001", Page.Field(cPage, "Txt_LCBANKM_LCBK_CODE"));
			Assert.Null(Page.Caption(cPage, "Txt_LCBANKM_USECURITY_CODE1"));
			cPage = Page.Get("ZZLiveBlock=NOBODY");
			Assert.Contains("NotAccessRight", Page.Exceptions(cPage));
			// "" rather than null: the input is still rendered, only empty.
			Assert.Equal("", Page.Field(cPage, "Txt_LCBANKM_LCBK_CODE"));
			Assert.Empty(Page.Grid(cPage));
		}
	}
}
