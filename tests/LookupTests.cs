/*
 * Covers the quick lookup, picking a grid row, grid paging and the model's Search. A lookup is
 * posted with its column in Txt_Quick_Field, its text in Txt_Quick_Lookup and B002 as the bank on
 * screen, so a failed lookup can be seen to leave B002 in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlelin.Framework;
using Xunit;

namespace Ixlelin.UserPanel.Tests
{
	[Collection("Page")]
	public class LookupTests
	{
		private static string Lookup(string cOption, string cText)
		{
			return Page.Post("FULL01", "ZZEventArgs=RETRIEVE,LOOKUP", "Txt_Quick_Field=" + cOption, "Txt_Quick_Lookup=" + cText, "Txt_LCBANKM_LCBK_CODE=B002");
		}

		[Fact]
		public void LookupByAnyColumnShowsTheFirstMatchAndFiltersTheGrid()
		{
			Page.Banks("B001|Alpha|10", "B002|Beta|10", "B003|Gamma B001 branch|10");
			string cPage = Lookup("ZZLOOKUP_ANY_COLUMN", "B001");
			// With the any-column setting on, that entry comes first in the select and is chosen.
			Assert.Contains("<select name=\"Txt_Quick_Field\"><option value=\"ZZLOOKUP_ANY_COLUMN\" selected>Any column</option><option value=\"LCBANKM.LCBK_CODE\">", cPage);
			Assert.Equal("Alpha", Page.Field(cPage, "Txt_LCBANKM_LCBK_NAME01"));
			// Any column matches B001 by its code and B003 because its name contains B001; the
			// first match is shown and starred.
			Assert.Equal(new[] { "*B001", "B003" }, Page.Grid(cPage));
			Assert.Equal("Gamma B001 branch", Page.Field(Lookup("", "B003"), "Txt_LCBANKM_LCBK_NAME01"));
			// No match keeps B002 on screen and empties the grid.
			cPage = Lookup("ZZLOOKUP_ANY_COLUMN", "nothing like it");
			Assert.Equal("B002", Page.Field(cPage, "Txt_LCBANKM_LCBK_CODE"));
			Assert.Empty(Page.Grid(cPage));
		}

		[Fact]
		public void LookupByOneColumnWhenTheSettingIsNo()
		{
			Page.Banks("B001|Alpha|10", "B002|Beta|10", "B003|Gamma B001 branch|10");
			Page.Sql("UPDATE ZZSETTING SET VALUE = 'NO' WHERE NAME = 'ZZLOOKUP_ANY_COLUMN'");
			try
			{
				string cPage = Lookup("LCBANKM.LCBK_NAME01", "B001");
				// With the setting NO the any-column entry is gone and the list starts with the
				// bank code.
				Assert.Contains("<select name=\"Txt_Quick_Field\"><option value=\"LCBANKM.LCBK_CODE\">Bank code</option><option value=\"LCBANKM.LCBK_NAME01\" selected>", cPage);
				// A name lookup for B001 matches only B003, whose name holds that text.
				Assert.Equal("B003", Page.Field(cPage, "Txt_LCBANKM_LCBK_CODE"));
				Assert.Equal(new[] { "*B003" }, Page.Grid(cPage));
				cPage = Lookup("LCBANKM.LCBK_CODE", "B001");
				Assert.Equal("B001", Page.Field(cPage, "Txt_LCBANKM_LCBK_CODE"));
				Assert.Equal(new[] { "*B001" }, Page.Grid(cPage));
			}
			finally
			{
				Page.Sql("UPDATE ZZSETTING SET VALUE = 'YES' WHERE NAME = 'ZZLOOKUP_ANY_COLUMN'");
			}
		}

		[Fact]
		public void PickingAGridRowShowsThatBank()
		{
			Page.Banks("B001", "B002", "B003");
			// The row key is Base64 of column=value, as the grid builds PK_DATA from key columns.
			string cRow = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("LCBK_CODE=B003"));
			Assert.Contains("zz('RETRIEVE,PICKUP','','" + cRow + "')", Page.Get("ZZLiveBlock=FULL01"));
			// The picked row's key wins over the code field posted as B001.
			string cPage = Page.Post("FULL01", "ZZEventArgs=RETRIEVE,PICKUP", "ZZEventOpts=" + cRow, "Txt_LCBANKM_LCBK_CODE=B001");
			Assert.Equal("Bank B003", Page.Field(cPage, "Txt_LCBANKM_LCBK_NAME01"));
			Assert.Equal("*B003", Page.Grid(cPage)[2]);
		}

		[Fact]
		public void TheGridShowsFifteenRowsAPage()
		{
			List<string> cBanks = new List<string>();
			for (int i = 101; i <= 120; i++)
			{
				cBanks.Add("B" + i);
			}
			Page.Banks(cBanks.ToArray());
			string cPage = Page.Get("ZZLiveBlock=FULL01");
			// Page 0 asks for (0+1)*15+1 = 16 rows and shows 15; having more than 15 rows gives
			// the next link to page 1.
			Assert.Equal(15, Page.Grid(cPage).Count);
			Assert.Contains("Wxf_PAGE.value=1;zz('RETRIEVE')\">&gt;", cPage);
			cPage = Page.Post("FULL01", "ZZEventArgs=RETRIEVE", "Wxf_PAGE=1", "Txt_LCBANKM_LCBK_CODE=B118");
			// Page 1 skips the first 15 of the 20 rows, leaving five, and five rows are not more
			// than 15, so no next link is expected.
			Assert.Equal(new[] { "B116", "B117", "*B118", "B119", "B120" }, Page.Grid(cPage));
			Assert.Contains("Wxf_PAGE.value=0;zz('RETRIEVE')\">&lt;", cPage);
			Assert.DoesNotContain("&gt;</a>", cPage);
		}

		[Fact]
		public void SearchOnTheModelGivesTheMatchingRowsWithTheirKeys()
		{
			Page.Banks("B001|Alpha|10", "B002|Beta|10", "B003|Alphorn|90");
			UID02139AM objModel = Page.Model("VIEWER", "VIEW01");
			XEventArgs objArgs = new XEventArgs();
			objArgs.Data["T1"] = "LCBANKM.LCBK_NAME01";
			objArgs.Data["V1"] = "Al";
			// The unknown column pair is expected to be ignored; Alphorn matches too, but its
			// right of 90 hides it from VIEWER.
			objArgs.Data["T2"] = "NO_SUCH_COLUMN";
			objArgs.Data["V2"] = "x";
			UID02139AE objEntity = objModel.Search(objArgs, new UID02139AE());
			Assert.Single(objEntity.Wxf);
			Assert.Equal("Alpha", objEntity.Wxf[0]["LCBK_NAME01"]);
			Assert.Equal(new UID02139AE { LCBK_CODE = "B001" }.PK_DATA, objEntity.Wxf[0]["PK_DATA"]);
			Page.Banks(Enumerable.Range(101, 12).Select(i => "B" + i).ToArray());
			objArgs = new XEventArgs();
			// Top caps the row count: 12 banks give 11 rows.
			objArgs.Top = 11;
			Assert.Equal(11, objModel.Search(objArgs, new UID02139AE()).Wxf.Count);
			// A logon with no rights gets NotAccessRight and no rows.
			objModel.ZZLOGON_ID = "NOBODY";
			objEntity = objModel.Search(objArgs, new UID02139AE());
			Assert.Equal("NotAccessRight", objEntity.Exceptions[0].Logistic);
			Assert.Empty(objEntity.Wxf);
		}
	}
}
