using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using Dot.StreamObject;
using Mono.Data.Sqlite;
using Xunit;

namespace Ixlelin.UserPanel.Tests
{
	[CollectionDefinition("Page", DisableParallelization = true)]
	public class PageCollection
	{
	}

	/// <summary>Talks HTTP to the page that ./run.sh test started, and SQL to its database.</summary>
	public static class Page
	{
		public static readonly string Url = Environment.GetEnvironmentVariable("IXLELIN_URL") ?? "http://127.0.0.1:8191/UID02139A.aspx";
		public static readonly string Db = Environment.GetEnvironmentVariable("IXLELIN_DB") ?? Path.GetFullPath("../../../../src/App_Data/ixlelin.db");
		private static HttpClient _Client = new HttpClient();

		public static string Get(string cQuery)
		{
			return _Client.GetStringAsync(Url + "?" + cQuery).Result;
		}

		/// <summary>Posts the live block and the "name=value" fields.</summary>
		public static string Post(string cLiveBlock, params string[] cFields)
		{
			List<KeyValuePair<string, string>> objFields = new List<KeyValuePair<string, string>>();
			objFields.Add(new KeyValuePair<string, string>("ZZLiveBlock", cLiveBlock));
			foreach (string cField in cFields)
			{
				int iAt = cField.IndexOf('=');
				objFields.Add(new KeyValuePair<string, string>(cField.Substring(0, iAt), cField.Substring(iAt + 1)));
			}
			return _Client.PostAsync(Url, new FormUrlEncodedContent(objFields)).Result.Content.ReadAsStringAsync().Result;
		}

		/// <summary>The value of the input of that name, or null.</summary>
		public static string Field(string cPage, string cName)
		{
			Match objMatch = Regex.Match(cPage, "name=\"" + cName + "\" value=\"([^\"]*)\"");
			return objMatch.Success ? System.Net.WebUtility.HtmlDecode(objMatch.Groups[1].Value) : null;
		}

		public static string Caption(string cPage, string cId)
		{
			Match objMatch = Regex.Match(cPage, "id=\"" + cId + "\">([^<]*)<");
			return objMatch.Success ? objMatch.Groups[1].Value : null;
		}

		public static bool Editable(string cPage, string cName)
		{
			return Regex.IsMatch(cPage, "name=\"" + cName + "\" value=\"[^\"]*\"[^>]* required");
		}

		public static string Exceptions(string cPage)
		{
			return Regex.Match(cPage, "<ul class=\"exceptions\">(.*?)</ul>").Groups[1].Value;
		}

		/// <summary>The first cell of each grid row, the marked row with a leading '*'.</summary>
		public static List<string> Grid(string cPage)
		{
			List<string> objRows = new List<string>();
			foreach (Match objMatch in Regex.Matches(cPage, "<tr onclick=\"[^\"]*\"( class=\"current\")?><td>([^<]*)<"))
			{
				objRows.Add((objMatch.Groups[1].Success ? "*" : "") + objMatch.Groups[2].Value);
			}
			return objRows;
		}

		/// <summary>Runs SQL with the values @0, @1, ...; gives the first column of the first row.</summary>
		public static string Sql(string cSQL, params object[] objArgs)
		{
			using (SqliteConnection objConnection = new SqliteConnection("Data Source=" + Db))
			{
				objConnection.Open();
				using (SqliteCommand objCommand = new SqliteCommand(cSQL, objConnection))
				{
					for (int i = 0; i < objArgs.Length; i++)
					{
						objCommand.Parameters.AddWithValue("@" + i, objArgs[i]);
					}
					return Convert.ToString(objCommand.ExecuteScalar());
				}
			}
		}

		/// <summary>The model in this process, on the page's database, for that logon and live block.</summary>
		public static UID02139AM Model(string cLogon, string cLiveBlock)
		{
			AppDomain.CurrentDomain.SetData("DataDirectory", Path.GetDirectoryName(Db));
			UID02139AM objModel = new UID02139AM();
			objModel.Trans = new StreamContext("IXLELIN");
			objModel.ZZLOGON_ID = cLogon;
			objModel.ZZLiveBlock = cLiveBlock;
			objModel.Initialize();
			return objModel;
		}

		/// <summary>Replaces the banks by these, each "CODE" or "CODE|NAME|SECURITY_RIGHT".</summary>
		public static void Banks(params string[] cBanks)
		{
			Sql("DELETE FROM LCBANKM");
			foreach (string cBank in cBanks)
			{
				string[] cParts = (cBank + "|Bank " + cBank + "|10").Split('|');
				Sql("INSERT INTO LCBANKM (LCBK_CODE, LCBK_NAME01, ZSECURITY_RIGHT) VALUES (@0, @1, @2)", cParts[0], cParts[1], int.Parse(cParts[2]));
			}
		}
	}
}
