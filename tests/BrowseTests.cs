/*
 * Posts browse events to the bank page and checks which bank comes back, which exception codes
 * appear and what the grid lists. Each test seeds banks through Page first, and Page.Banks() with
 * no codes leaves none. A seed entry may carry a name and a security right after pipes, as in
 * "B002|High Bank|90". Tests that change a setting or a rights row put it back in a finally block,
 * so later tests see the usual data.
 */
using Xunit;

namespace Ixlelin.UserPanel.Tests
{
	/// <summary>
	/// Tests in one xUnit collection run one at a time, which these need because they all seed and
	/// change the same data through Page.
	/// </summary>
	[Collection("Page")]
	public class BrowseTests
	{
		/// <summary>
		/// Posts the event together with the bank code on screen; the live block string may carry
		/// extra query text, as the link test passes.
		/// </summary>
		private static string Browse(string cLiveBlock, string cArgs, string cCode)
		{
			return Page.Post(cLiveBlock, "ZZEventArgs=" + cArgs, "Txt_LCBANKM_LCBK_CODE=" + cCode);
		}

		[Fact]
		public void FirstNextLastAndPastTheEnds()
		{
			// The banks are seeded out of order, yet FIRST gives B001 and NEXT from B001 gives
			// B002, so browsing follows code order, not insertion order.
			Page.Banks("B002", "B001", "B003");
			Assert.Equal("B001", Page.Field(Browse("FULL01", "RETRIEVE,FIRST", "B002"), "Txt_LCBANKM_LCBK_CODE"));
			Assert.Equal("B002", Page.Field(Browse("FULL01", "RETRIEVE,NEXT", "B001"), "Txt_LCBANKM_LCBK_CODE"));
			Assert.Equal("B001", Page.Field(Browse("FULL01", "RETRIEVE,PREV", "B002"), "Txt_LCBANKM_LCBK_CODE"));
			Assert.Equal("B003", Page.Field(Browse("FULL01", "RETRIEVE,LAST", "B001"), "Txt_LCBANKM_LCBK_CODE"));
			// NEXT past the last bank raises DataEOF and keeps B003 on screen.
			string cPage = Browse("FULL01", "RETRIEVE,NEXT", "B003");
			Assert.Contains("DataEOF", Page.Exceptions(cPage));
			Assert.Equal("B003", Page.Field(cPage, "Txt_LCBANKM_LCBK_CODE"));
			Assert.Contains("DataBOF", Page.Exceptions(Browse("FULL01", "RETRIEVE,PREV", "B001")));
			// Cancel from UPDATE is expected to show B001, not the posted B002, and to set the
			// view status back to VIEW.
			cPage = Page.Post("FULL01", "ZZEventArgs=RETRIEVE,CANCEL", "ZZEventStatus=VIEW", "ZZVIEW_STATUS_CODE=UPDATE", "Txt_LCBANKM_LCBK_CODE=B002");
			Assert.Equal("B001", Page.Field(cPage, "Txt_LCBANKM_LCBK_CODE"));
			Assert.Equal("VIEW", Page.Field(cPage, "ZZVIEW_STATUS_CODE"));
		}

		[Fact]
		public void OrderSettingNoTurnsTheOrderRound()
		{
			Page.Banks("B001", "B002", "B003");
			// With ZZOrderByAsc set to NO the order turns round: FIRST gives B003, and NEXT from
			// B002 gives B001.
			Page.Sql("UPDATE ZZSETTING SET VALUE = 'NO' WHERE NAME = 'ZZOrderByAsc'");
			try
			{
				Assert.Equal("B003", Page.Field(Browse("FULL01", "RETRIEVE,FIRST", ""), "Txt_LCBANKM_LCBK_CODE"));
				Assert.Equal("B001", Page.Field(Browse("FULL01", "RETRIEVE,NEXT", "B002"), "Txt_LCBANKM_LCBK_CODE"));
				Assert.Equal("B003", Page.Field(Browse("FULL01", "RETRIEVE,PREV", "B002"), "Txt_LCBANKM_LCBK_CODE"));
			}
			finally
			{
				Page.Sql("UPDATE ZZSETTING SET VALUE = 'YES' WHERE NAME = 'ZZOrderByAsc'");
			}
		}

		[Fact]
		public void EmptyTableGivesDataBlankAndNoRecordButtons()
		{
			Page.Banks();
			string cPage = Browse("FULL01", "RETRIEVE,FIRST", "");
			Assert.Contains("DataBlank", Page.Exceptions(cPage));
			Assert.DoesNotContain(">Edit</button>", cPage);
			Assert.Contains("DataBlank", Page.Exceptions(Browse("FULL01", "RETRIEVE,LAST", "")));
			// Cancel on an empty table raises no exception, unlike FIRST and LAST.
			Assert.Equal("", Page.Exceptions(Browse("FULL01", "RETRIEVE,CANCEL", "")));
		}

		[Fact]
		public void LinkOpensItsBankOnTheFirstRequestOnly()
		{
			Page.Banks("B001", "B002", "B003");
			// The lnk_ parameter on the first GET opens B002 and stars its row, the second in the
			// grid.
			string cPage = Page.Get("ZZLiveBlock=FULL01&lnk_LCBANKM_LCBK_CODE=B002");
			Assert.Equal("Bank B002", Page.Field(cPage, "Txt_LCBANKM_LCBK_NAME01"));
			Assert.Equal("*B002", Page.Grid(cPage)[1]);
			// The same link still in the query does not win on a postback; the posted B003 is
			// shown.
			Assert.Equal("B003", Page.Field(Browse("FULL01&lnk_LCBANKM_LCBK_CODE=B002", "RETRIEVE", "B003"), "Txt_LCBANKM_LCBK_CODE"));
		}

		[Fact]
		public void RecordFillsTheSecurityBlock()
		{
			Page.Banks("B001");
			Page.Sql("UPDATE LCBANKM SET ZADD_DATE = '2026-03-04 05:06:07', ZADD_USER = 'ANN', ZCHG_DATE = '2026-04-05 06:07:08', ZCHG_USER = 'BOB', ZSECURITY_CODE1 = 'HQ', ZSECURITY_CODE6 = 'S6', ZSECURITY_RIGHT = 7");
			string cPage = Page.Get("ZZLiveBlock=FULL01");
			// Stored dates with dashes are expected back with slashes and the same time part.
			Assert.Equal("2026/03/04 05:06:07", Page.Caption(cPage, "Txt_LCBANKM_UZADD_DATE"));
			Assert.Equal("ANN", Page.Caption(cPage, "Txt_LCBANKM_UZADD_USER"));
			Assert.Equal("2026/04/05 06:07:08", Page.Caption(cPage, "Txt_LCBANKM_UZCHG_DATE"));
			Assert.Equal("BOB", Page.Caption(cPage, "Txt_LCBANKM_UZCHG_USER"));
			Assert.Equal("HQ", Page.Caption(cPage, "Txt_LCBANKM_USECURITY_CODE1"));
			Assert.Equal("S6", Page.Caption(cPage, "Txt_LCBANKM_USECURITY_CODE6"));
			Assert.Equal("7", Page.Caption(cPage, "Txt_LCBANKM_USECURITY_RIGHT"));
		}

		[Fact]
		public void DataPermissionHidesBanksAboveTheLogonsRightAndNoAccessSeesNone()
		{
			Page.Banks("B001|Low Bank|10", "B002|High Bank|90", "B003|Mid Bank|50");
			// VIEW01 skips B002, whose right of 90 is above that logon's, so NEXT from B001 lands
			// on B003; FULL01 still sees it.
			Assert.Equal("B003", Page.Field(Browse("VIEW01", "RETRIEVE,NEXT", "B001"), "Txt_LCBANKM_LCBK_CODE"));
			string cPage = Browse("VIEW01", "RETRIEVE", "B002");
			Assert.DoesNotContain("High Bank", cPage);
			Assert.Equal(new[] { "B001", "B003" }, Page.Grid(cPage));
			Assert.Equal("High Bank", Page.Field(Browse("FULL01", "RETRIEVE", "B002"), "Txt_LCBANKM_LCBK_NAME01"));
			// Without the viewer's ACCESS row any retrieve fails with NotAccessRight and shows no
			// bank.
			Page.Sql("DELETE FROM ZZRIGHT WHERE LOGON_ID = 'VIEWER'");
			try
			{
				cPage = Browse("VIEW01", "RETRIEVE,FIRST", "");
				Assert.Contains("NotAccessRight", Page.Exceptions(cPage));
				Assert.DoesNotContain("Low Bank", cPage);
			}
			finally
			{
				Page.Sql("INSERT INTO ZZRIGHT VALUES ('UID02139A', 'VIEWER', 'ACCESS')");
			}
		}
	}
}
