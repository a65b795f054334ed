/*
 * Drives add, update and delete through the bank page and checks the stored rows with Page.Sql,
 * the mode left on the page and the exception codes. FULL01 and VIEW01 act as the ADMIN and VIEWER
 * logons, as the Page.Model calls pair them. The failure test also calls the model directly, to
 * check a null code that a form post cannot send.
 */
using Xunit;

namespace Ixlelin.UserPanel.Tests
{
	[Collection("Page")]
	public class EditTests
	{
		/// <summary>
		/// Sends the action both as the event and as the view status, with event status VIEW, so it
		/// arrives as a save in that mode.
		/// </summary>
		private static string Save(string cLiveBlock, string cArgs, string cCode, string cName)
		{
			return Page.Post(cLiveBlock, "ZZEventArgs=" + cArgs, "ZZEventStatus=VIEW", "ZZVIEW_STATUS_CODE=" + cArgs,
				"Txt_LCBANKM_LCBK_CODE=" + cCode, "Txt_LCBANKM_LCBK_NAME01=" + cName);
		}

		[Fact]
		public void NewFillsTheDefaultsInAddMode()
		{
			Page.Banks("B001");
			// Defaults for any logon (empty logon), for OTHER and for ADMIN: ADMIN's name default
			// is expected to win over the any-logon one, and OTHER's code default not to apply.
			Page.Sql("INSERT INTO ZZDEFAULT VALUES ('UID02139A', '', 'LCBK_NAME01', 'Any logon'), ('UID02139A', 'OTHER', 'LCBK_CODE', 'X1'),"
				+ " ('UID02139A', 'ADMIN', 'LCBK_NAME01', 'Admin bank')");
			try
			{
				string cPage = Page.Post("FULL01", "ZZEventArgs=DEFAULT", "ZZEventStatus=ADDNEW", "Txt_LCBANKM_LCBK_CODE=B001");
				Assert.Equal("ADDNEW", Page.Field(cPage, "ZZVIEW_STATUS_CODE"));
				// The posted code B001 stays, since the only code default belongs to OTHER.
				Assert.Equal("B001", Page.Field(cPage, "Txt_LCBANKM_LCBK_CODE"));
				Assert.Equal("Admin bank", Page.Field(cPage, "Txt_LCBANKM_LCBK_NAME01"));
				Assert.True(Page.Editable(cPage, "Txt_LCBANKM_LCBK_CODE"));
				// In ADDNEW mode the Save button posts ADDNEW with status VIEW, the same shape
				// that Save sends.
				Assert.Contains("zz('ADDNEW','VIEW')\">Save</button>", cPage);
				Assert.Equal("Any logon", Page.Field(Page.Post("VIEW01", "ZZEventArgs=DEFAULT", "ZZEventStatus=ADDNEW"), "Txt_LCBANKM_LCBK_NAME01"));
			}
			finally
			{
				// Removes every default, not only these three.
				Page.Sql("DELETE FROM ZZDEFAULT");
			}
		}

		[Fact]
		public void AddStoresTheBankWithItsAuditAndSecurityValues()
		{
			Page.Banks("B001");
			// The code is posted with spaces around it and is expected stored trimmed, as B010.
			string cPage = Save("FULL01", "ADDNEW", " B010 ", "Tenth Bank");
			Assert.Equal("", Page.Exceptions(cPage));
			Assert.Equal("VIEW", Page.Field(cPage, "ZZVIEW_STATUS_CODE"));
			Assert.Equal("B010", Page.Field(cPage, "Txt_LCBANKM_LCBK_CODE"));
			Assert.Equal("ADMIN", Page.Caption(cPage, "Txt_LCBANKM_UZADD_USER"));
			// HQ, FIN and 99 were not posted, so they are expected to come from the logon.
			Assert.Equal("Tenth Bank|ADMIN|HQ|FIN|99", Page.Sql("SELECT LCBK_NAME01 || '|' || ZADD_USER || '|' || ZSECURITY_CODE1 || '|' || ZSECURITY_CODE2 || '|' || ZSECURITY_RIGHT FROM LCBANKM WHERE LCBK_CODE = 'B010'"));
			Assert.NotEqual("", Page.Sql("SELECT ZADD_DATE FROM LCBANKM WHERE LCBK_CODE = 'B010'"));
		}

		[Fact]
		public void UpdateStoresTheNameAndTheChange()
		{
			Page.Banks("B001");
			string cPage = Page.Post("FULL01", "ZZEventArgs=RETRIEVE", "ZZEventStatus=UPDATE", "Txt_LCBANKM_LCBK_CODE=B001");
			// RETRIEVE with status UPDATE leaves the key readonly and opens the name for editing.
			Assert.False(Page.Editable(cPage, "Txt_LCBANKM_LCBK_CODE"));
			Assert.True(Page.Editable(cPage, "Txt_LCBANKM_LCBK_NAME01"));
			cPage = Save("FULL01", "UPDATE", "B001", "Renamed Bank");
			Assert.Equal("", Page.Exceptions(cPage));
			Assert.Equal("ADMIN", Page.Caption(cPage, "Txt_LCBANKM_UZCHG_USER"));
			Assert.Equal("Renamed Bank|ADMIN", Page.Sql("SELECT LCBK_NAME01 || '|' || ZCHG_USER FROM LCBANKM WHERE LCBK_CODE = 'B001' AND ZCHG_DATE <> ''"));
		}

		[Fact]
		public void DeleteRemovesTheBankAndShowsTheNext()
		{
			Page.Banks("B001", "B002");
			string cPage = Save("FULL01", "DELETE", "B001", "Bank B001");
			Assert.Equal("B002", Page.Field(cPage, "Txt_LCBANKM_LCBK_CODE"));
			Assert.Equal("0", Page.Sql("SELECT COUNT(*) FROM LCBANKM WHERE LCBK_CODE = 'B001'"));
			// Deleting the last bank leaves nothing to show, which is reported as DataEOF.
			Assert.Contains("DataEOF", Page.Exceptions(Save("FULL01", "DELETE", "B002", "Bank B002")));
			Assert.Equal("0", Page.Sql("SELECT COUNT(*) FROM LCBANKM"));
		}

		[Fact]
		public void FailedSavesStoreNothingAndKeepTheMode()
		{
			Page.Banks("B001", "B002|High Bank|90");
			string cPage = Save("FULL01", "ADDNEW", "B005", "");
			// A missing field is expected as field name, a colon, then the code, as the window
			// writes exceptions; the mode and the typed code are kept.
			Assert.Contains("LCBK_NAME01: DataMiss", Page.Exceptions(cPage));
			Assert.Equal("ADDNEW", Page.Field(cPage, "ZZVIEW_STATUS_CODE"));
			Assert.Equal("B005", Page.Field(cPage, "Txt_LCBANKM_LCBK_CODE"));
			// A code of a single space counts as missing.
			Assert.Contains("LCBK_CODE: DataMiss", Page.Exceptions(Save("FULL01", "ADDNEW", " ", "Some Bank")));
			UID02139AM objModel = Page.Model("ADMIN", "FULL01");
			Assert.Equal("LCBK_CODE", objModel.AddNew(new UID02139AE { LCBK_CODE = null, LCBK_NAME01 = "No code" }).Exceptions[0].Name);
			Assert.Equal("LCBK_CODE", objModel.Update(new UID02139AE { LCBK_CODE = null, LCBK_NAME01 = "No code" }).Exceptions[0].Name);
			Assert.Contains("DataExist B001", Page.Exceptions(Save("FULL01", "ADDNEW", "B001", "Again")));
			Assert.Contains("DataMiss", Page.Exceptions(Save("FULL01", "UPDATE", "B001", "")));
			Assert.Contains("DataNotFd", Page.Exceptions(Save("FULL01", "UPDATE", "B009", "Nine")));
			Assert.Contains("DataMiss", Page.Exceptions(Save("FULL01", "DELETE", "", "")));
			Assert.Contains("DataNotFd", Page.Exceptions(Save("FULL01", "DELETE", "B009", "")));
			// After all these failures both banks remain and B001's name is unchanged.
			Assert.Equal("2|Bank B001", Page.Sql("SELECT COUNT(*) || '|' || MIN(LCBK_NAME01) FROM LCBANKM"));
			// With ADMIN's right at 50, B002 (right 90) is out of reach and reported as DataNotFd,
			// not as a rights error.
			Page.Sql("UPDATE ZZLOGON SET SECURITY_RIGHT = 50 WHERE LOGON_ID = 'ADMIN'");
			try
			{
				Assert.Contains("DataNotFd", Page.Exceptions(Save("FULL01", "UPDATE", "B002", "Seen")));
				Assert.Contains("DataNotFd", Page.Exceptions(Save("FULL01", "DELETE", "B002", "")));
			}
			finally
			{
				Page.Sql("UPDATE ZZLOGON SET SECURITY_RIGHT = 99 WHERE LOGON_ID = 'ADMIN'");
			}
			// VIEW01 lacks add, update and delete rights, and each gives its own code.
			Assert.Contains("NotAddnewRight", Page.Exceptions(Save("VIEW01", "ADDNEW", "B007", "Seven")));
			Assert.Contains("NotUpdateRight", Page.Exceptions(Save("VIEW01", "UPDATE", "B001", "Changed")));
			Assert.Contains("NotDeleteRight", Page.Exceptions(Save("VIEW01", "DELETE", "B001", "")));
			Assert.Equal("2|High Bank", Page.Sql("SELECT COUNT(*) || '|' || MAX(LCBK_NAME01) FROM LCBANKM"));
		}
	}
}
