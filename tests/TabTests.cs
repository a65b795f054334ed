/*
 * Posts events to the page and checks what comes back. The tab restores its lookup text, column,
 * stage, record and grid from the ZZPanels value. Custom fields and dependencies from ZZCDF and
 * ZZDEPEND are rendered. A user event shows the typed record and the new mode without writing it
 * to the database. ZZPanels is taken from each reply and sent with the next post, so the order of
 * posts matters.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Ixlelin.UserPanel.Tests
{
	[Collection("Page")]
	public class TabTests
	{
		[Fact]
		public void TheTabRestoresLookupStageAndRecordFromThePanelStore()
		{
			Page.Banks("B001|Alpha|10", "B002|Beta|10", "B003|Alphorn|10");
			string cPage = Page.Post("FULL01", "ZZEventArgs=RETRIEVE,LOOKUP", "ZZEventStage=S1", "Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN", "Txt_Quick_Lookup=Alph");
			// The grid rows call zz('RETRIEVE,PICKUP','',row), and the third argument is the key
			// that PICKUP is sent.
			string cRow = Regex.Match(cPage, "zz\\('RETRIEVE,PICKUP','','([^']*)'\\)\">").Groups[1].Value;
			cPage = Page.Post("FULL01", "ZZEventArgs=RETRIEVE,PICKUP", "ZZEventOpts=" + cRow, "ZZEventStage=S1", "ZZPanels=" + Page.Field(cPage, "ZZPanels"));
			Assert.Equal("B003", Page.Field(cPage, "Txt_LCBANKM_LCBK_CODE"));
			// ACTIVETAB sends only ZZPanels, so whatever the page shows must come from that value.
			cPage = Page.Post("FULL01", "ZZEventArgs=RETRIEVE,ACTIVETAB", "ZZPanels=" + Page.Field(cPage, "ZZPanels"));
			Assert.Equal("Alphorn", Page.Field(cPage, "Txt_LCBANKM_LCBK_NAME01"));
			Assert.Equal("Alph", Page.Field(cPage, "Txt_Quick_Lookup"));
			Assert.Contains("<option value=\"ZZLOOKUP_ANY_COLUMN\" selected>", cPage);
			Assert.Equal("S1", Page.Caption(cPage, "Txt_LCBANKM_USTAGE_CODE"));
			// "Alph" matches Alpha and Alphorn but not Beta. The picked row B003 stays marked.
			Assert.Equal(new[] { "B001", "*B003" }, Page.Grid(cPage));
			// This lookup sends no ZZPanels. The next ACTIVETAB uses the panels from this reply
			// and still shows the column chosen earlier.
			cPage = Page.Post("FULL01", "ZZEventArgs=RETRIEVE,LOOKUP", "Txt_Quick_Lookup=B002");
			cPage = Page.Post("FULL01", "ZZEventArgs=RETRIEVE,ACTIVETAB", "ZZPanels=" + Page.Field(cPage, "ZZPanels"));
			Assert.Equal("Beta", Page.Field(cPage, "Txt_LCBANKM_LCBK_NAME01"));
			Assert.Contains("<option value=\"ZZLOOKUP_ANY_COLUMN\" selected>", cPage);
		}

		[Fact]
		public void CustomFieldsRenderByTypeInOrdinalOrder()
		{
			Page.Banks("B001");
			// Fields are type, code, caption, label key, length, decimals, mode, required flag and
			// ordinal. The UID02139B row must not appear on this page.
			Page.Sql("INSERT INTO ZZCDF VALUES ('UID02139A', 'OPEN', 'D', 'Opened', '', 10, 0, 'ADDNEW', 0, 102001),"
				+ " ('UID02139A', 'ACT', 'L', 'Active', 'lbl_LCBK_CODE', 1, 0, 'VIEW', 1, 104000), ('UID02139A', 'LIM', 'N', 'Limit', '', 12, 2, 'VIEW', 1, 104001),"
				+ " ('UID02139A', 'NOTE', '', 'Note', '', 20, 0, 'VIEW', 0, 101000), ('UID02139B', 'OTHER', '', 'Other', '', 5, 0, '', 1, 1)");
			Page.Sql("INSERT INTO ZZDEPEND VALUES ('UID02139A', 'Txt_CDF_LIM', 'Txt_CDF_ACT')");
			try
			{
				string cPage = Page.Get("ZZLiveBlock=FULL01");
				// Keeps the form up to the Security label and drops hidden inputs and <br>, so
				// only the visible fields are compared.
				string cForm = Regex.Replace(Regex.Match(cPage, "<div class=\"form\">(.*?)<label>Security").Groups[1].Value, "<input type=\"hidden\"[^>]*>|<br>", "");
				// Custom fields follow ordinals 101000, 102001, 104000 and 104001. D renders as
				// date, L as checkbox, N as number and '' as text. Length becomes maxlength. A 0
				// flag adds "*". ACT is labelled "Bank code" from lbl_LCBK_CODE, not "Active".
				Assert.Equal("<label>Note *</label> <input type=\"text\" name=\"Txt_CDF_NOTE\" value=\"\" maxlength=\"20\" required>"
					+ "<label>Bank code *</label> <input type=\"text\" name=\"Txt_LCBANKM_LCBK_CODE\" value=\"B001\" maxlength=\"8\" readonly>"
					+ "<label>Opened *</label> <input type=\"date\" name=\"Txt_CDF_OPEN\" value=\"\" maxlength=\"10\" readonly>"
					+ "<label>Bank name *</label> <input type=\"text\" name=\"Txt_LCBANKM_LCBK_NAME01\" value=\"Bank B001\" maxlength=\"40\" readonly>"
					+ "<label>Bank code</label> <input type=\"checkbox\" name=\"Txt_CDF_ACT\" value=\"Y\" maxlength=\"1\">"
					+ "<label>Limit</label> <input type=\"number\" name=\"Txt_CDF_LIM\" value=\"\" maxlength=\"12\" data-depend=\"Txt_CDF_ACT\">", cForm);
			}
			finally
			{
				// Empties both tables entirely, even if the assertion failed.
				Page.Sql("DELETE FROM ZZCDF");
				Page.Sql("DELETE FROM ZZDEPEND");
			}
		}

		[Fact]
		public void AUserDefinedEventPassesTheRecordAndMovesTheMode()
		{
			Page.Banks("B001", "B002");
			string cPage = Page.Post("FULL01", "ZZEventArgs=APPROVE,X1", "ZZEventStatus=UPDATE", "ZZEventStage=S2",
				"Txt_LCBANKM_LCBK_CODE=B002", "Txt_LCBANKM_LCBK_NAME01=Typed Name");
			Assert.Equal("", Page.Exceptions(cPage));
			Assert.Equal("Typed Name", Page.Field(cPage, "Txt_LCBANKM_LCBK_NAME01"));
			Assert.Equal("UPDATE", Page.Field(cPage, "ZZVIEW_STATUS_CODE"));
			Assert.Equal("S2", Page.Field(cPage, "ZZVIEW_STAGEU_CODE"));
			Assert.Equal("S2", Page.Caption(cPage, "Txt_LCBANKM_USTAGE_CODE"));
			// The page echoes "Typed Name", but the stored name stays "Bank B002", so the event
			// did not save the record.
			Assert.Equal("Bank B002", Page.Sql("SELECT LCBK_NAME01 FROM LCBANKM WHERE LCBK_CODE = 'B002'"));
		}
	}
}
