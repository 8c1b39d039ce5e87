/*
 * Gives each test its own SQLite file, created by Program.CreateDatabase, and serves the screen
 * through Program.Serve as a browser would see it. The path travels through the process-wide
 * IXLELIN_DB variable that ZZGeneral.DbName reads, so tests cannot run in parallel, as the
 * assembly attribute sets. Open and Post replace Page, and the readers below match the latest Page
 * with regular expressions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using Mono.Data.Sqlite;
using Xunit;
using Dot.StreamObject;
using Ixlelin.Host;
using Ixlelin.UserPanel;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlelin.Tests
{
	/// <summary>A fresh database made by the start's own code, and the screen served as the start serves it.</summary>
	public class Screen : IDisposable
	{
		/// <summary>
		/// A new GUID per instance keeps each test's database apart.
		/// </summary>
		public String Db = Path.Combine(Path.GetTempPath(), "UID02161A-" + Guid.NewGuid() + ".db");
		public String Page = "";
		StreamContext objTrans;

		public Screen()
		{
			// Must come before any Open or Post, because ZZGeneral.DbName reads this variable.
			Environment.SetEnvironmentVariable("IXLELIN_DB", Db);
			Program.CreateDatabase(Db);
		}
		public void Dispose()
		{
			if (objTrans != null) objTrans.Close();
			File.Delete(Db);
		}
		/// <summary>The screen's logic on a context of its own, for the user DEMO.</summary>
		public UID02161AM Model()
		{
			objTrans = new StreamContext(Db);
			UID02161AM objModel = new UID02161AM();
			objModel.Trans = objTrans;
			objModel.ZZLOGON_ID = "DEMO";
			objModel.Initialize();
			return objModel;
		}

		public Int64 Sql(String cSQL, params Object[] objValues)
		{
			using (SqliteConnection objConnection = new SqliteConnection("Data Source=" + Db)) {
				objConnection.Open();
				SqliteCommand objCommand = objConnection.CreateCommand();
				objCommand.CommandText = cSQL;
				for (Int32 i = 0; i < objValues.Length; ++i) objCommand.Parameters.AddWithValue("@p" + i, objValues[i]);
				return Convert.ToInt64(objCommand.ExecuteScalar() ?? 0L);
			}
		}
		public void Line(String cAssm, String cItem, Decimal dQpe = 1, String cRefx = "")
		{
			Sql("INSERT INTO EBOMTBM (ASSM_NO, ITEM_NO, ENG_QPE, UOM_ENG, BOM_REFX) VALUES (@p0, @p1, @p2, 'PCS', @p3)", cAssm, cItem, dQpe, cRefx);
		}

		/// <summary>Opens the page with the given request fields, as DEMO unless ZZLiveBlock is given.</summary>
		public String Open(params String[] cFields)
		{
			// Every request starts as the logon DEMO. The fields are read in name and value pairs,
			// only the values are URL-encoded, and a trailing unpaired name is dropped.
			List<String> objQuery = new List<String> { "ZZLiveBlock=DEMO" };
			for (Int32 i = 0; i + 1 < cFields.Length; i += 2) objQuery.Add(cFields[i] + "=" + HttpUtility.UrlEncode(cFields[i + 1]));
			Page = Program.Serve(new Uri("http://127.0.0.1/UID02161A.aspx?" + String.Join("&", objQuery)), "");
			return Page;
		}
		/// <summary>Posts the shown page back, its fields changed by the given ones, through the given button fields.</summary>
		public String Post(String cButton, params String[] cFields)
		{
			Dictionary<String, String> objForm = new Dictionary<String, String>();
			// Only hidden and text inputs, with the name before the value, and textareas are
			// carried over, so checkboxes and selects are posted only when given.
			foreach (Match m in Regex.Matches(Page, "<input type=\"(?:hidden|text)\" name=\"([^\"]+)\" value=\"([^\"]*)\"")) objForm[m.Groups[1].Value] = HttpUtility.HtmlDecode(m.Groups[2].Value);
			foreach (Match m in Regex.Matches(Page, "<textarea name=\"([^\"]+)\"[^>]*>([^<]*)</textarea>")) objForm[m.Groups[1].Value] = HttpUtility.HtmlDecode(m.Groups[2].Value);
			for (Int32 i = 0; i + 1 < cFields.Length; i += 2) objForm[cFields[i]] = cFields[i + 1];
			List<String> objBody = new List<String>();
			foreach (KeyValuePair<String, String> objField in objForm) objBody.Add(objField.Key + "=" + HttpUtility.UrlEncode(objField.Value));
			// The button's formaction query becomes the URL query, and the fields become the body.
			Page = Program.Serve(new Uri("http://127.0.0.1/UID02161A.aspx?" + cButton), String.Join("&", objBody));
			return Page;
		}
		/// <summary>The formaction of the button with the given caption.</summary>
		public String Button(String cCaption)
		{
			// Empty when no button has that caption.
			return HttpUtility.HtmlDecode(Regex.Match(Page, "formaction=\"\\?([^\"]*)\"[^>]*>" + Regex.Escape(cCaption) + "<").Groups[1].Value);
		}
		public String Field(String cName)
		{
			return HttpUtility.HtmlDecode(Regex.Match(Page, "name=\"" + cName + "\" value=\"([^\"]*)\"").Groups[1].Value);
		}
		public Boolean Editable(String cName)
		{
			Match m = Regex.Match(Page, "name=\"" + cName + "\"[^>]*>");
			// A field that is absent counts as not editable.
			return m.Success && !m.Value.Contains("readonly");
		}
		public String Exceptions { get { return Regex.Match(Page, "<ul class=\"exceptions\">\n(.*?)</ul>", RegexOptions.Singleline).Groups[1].Value; } }
		/// <summary>
		/// Group 1 is pointer on the shown line, and groups 2 and 3 are the second and third cells.
		/// </summary>
		public MatchCollection ListRows { get { return Regex.Matches(Page, "<tr class=\"(pointer|)\"><td>.*?</td><td>([^<]*)</td><td>([^<]*)</td>", RegexOptions.Singleline); } }
	}
}
