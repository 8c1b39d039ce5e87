/*
 * Checks the quick lookup, list paging, pick links, tab reload, site-defined fields and the
 * model's Search, each on a fresh Screen database. Open and Post drive the page like a browser,
 * and the assertions read fields, exceptions and list rows out of the returned HTML.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;
using Dot.StreamObject;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;

namespace Ixlelin.Tests
{
	public class LookupTests
	{
		/// <summary>
		/// References are chosen so that "WHEEL" hits WHEEL-28 by its item and BOLT-M6 by its
		/// reference WHEEL-R; FRAME-28 is both an item of BIKE-100 and an assembly of its own.
		/// </summary>
		static Screen Bom()
		{
			Screen s = new Screen();
			s.Line("BIKE-100", "FRAME-28", 1, "R1");
			s.Line("BIKE-100", "WHEEL-28", 2, "R2");
			s.Line("FRAME-28", "BOLT-M6", 4, "WHEEL-R");
			return s;
		}

		[Fact]
		public void QuickLookupLooksInAnyColumnAndFiltersTheList()
		{
			using (Screen s = Bom()) {
				s.Open();
				Assert.DoesNotContain("<select", s.Page);
				s.Post(s.Button("Lookup"), "Txt_Quick_Lookup", "WHEEL");
				Assert.Equal("WHEEL-28", s.Field("Txt_EBOMTBM_ITEM_NO"));
				// Both hits are listed, and the first, WHEEL-28, is the line shown.
				Assert.Equal(2, s.ListRows.Count);
				Assert.Equal("BOLT-M6", s.ListRows[1].Groups[3].Value);
				// A lookup matching nothing should keep the shown line and empty the list.
				s.Post(s.Button("Lookup"), "Txt_Quick_Lookup", "NOTHING");
				Assert.Equal("", s.Exceptions);
				Assert.Equal("WHEEL-28", s.Field("Txt_EBOMTBM_ITEM_NO"));
				Assert.Empty(s.ListRows);
			}
		}

		[Fact]
		public void WithTheOptionListShownTheLookupUsesTheChosenColumnOrElseTheAssembly()
		{
			using (Screen s = Bom()) {
				// A row with an empty logon id is the one ZZSetting falls back to for any user, so
				// NO here shows the column list for DEMO.
				s.Sql("INSERT INTO ZZSETTING VALUES ('', 'ZZLOOKUP_ANY_COLUMN', 'NO')");
				s.Open();
				Assert.Contains("<option value=\"EBOMTBM.BOM_REFX\">用料編號</option>", s.Page);
				s.Post(s.Button("Lookup"), "Txt_Quick_Field", "EBOMTBM.ITEM_NO", "Txt_Quick_Lookup", "WHEEL");
				Assert.Equal("WHEEL-28", s.Field("Txt_EBOMTBM_ITEM_NO"));
				Assert.Single(s.ListRows);
				// Sent without Txt_Quick_Field, "FRAME" should match the assembly FRAME-28, whose
				// only line is BOLT-M6.
				s.Open("ZZEventArgs", "RETRIEVE;LOOKUP", "Txt_Quick_Lookup", "FRAME");
				Assert.Equal("BOLT-M6", s.Field("Txt_EBOMTBM_ITEM_NO"));
			}
		}

		[Fact]
		public void TheListShowsFifteenLinesAPageAndMarksTheShownLine()
		{
			using (Screen s = new Screen()) {
				// This adds seventeen lines, P10 to P26. Page one holds P10 to P24, with P12
				// third, and page two holds P25 and P26.
				for (Int32 i = 10; i < 27; ++i) s.Line("BIKE-100", "P" + i);
				s.Open("lnk_EBOMTBM_ASSM_NO", "BIKE-100", "lnk_EBOMTBM_ITEM_NO", "P12");
				Assert.Equal(15, s.ListRows.Count);
				Assert.Equal("P12", s.ListRows[2].Groups[3].Value);
				Assert.Equal("pointer", s.ListRows[2].Groups[1].Value);
				s.Post("Wxf_Page=2");
				Assert.Equal(2, s.ListRows.Count);
				Assert.Equal("P25", s.ListRows[0].Groups[3].Value);
				Assert.Equal("P12", s.Field("Txt_EBOMTBM_ITEM_NO"));
			}
		}

		[Fact]
		public void PickShowsTheRowOfItsKeyAmongLinesOfOneAssembly()
		{
			using (Screen s = Bom()) {
				// The item holds the '|' and '=' that key strings are split on, so Pick must carry
				// it through intact.
				s.Line("BIKE-100", "KIT=1|2");
				s.Open();
				Assert.Equal("FRAME-28", s.Field("Txt_EBOMTBM_ITEM_NO"));
				// BIKE-100 lists FRAME-28, KIT=1|2 and WHEEL-28 in that order, so Pick link index
				// 1 belongs to the new line.
				String cRow = Regex.Matches(s.Page, "formaction=\"\\?([^\"]*)\"[^>]*>Pick<")[1].Groups[1].Value;
				s.Post(System.Web.HttpUtility.HtmlDecode(cRow));
				Assert.Equal("KIT=1|2", s.Field("Txt_EBOMTBM_ITEM_NO"));
				Assert.Equal("pointer", s.ListRows[1].Groups[1].Value);
			}
		}

		[Fact]
		public void TabReloadRestoresTheLookupAndTheShownLine()
		{
			using (Screen s = Bom()) {
				s.Open("ZZEventArgs", "RETRIEVE;LOOKUP", "Txt_Quick_Lookup", "WHEEL");
				// The posted edits to the lookup and the assembly should be dropped, and the
				// earlier lookup and line restored.
				s.Post(s.Button("UID02161A"), "Txt_Quick_Lookup", "", "Txt_EBOMTBM_ASSM_NO", "FRAME-28");
				Assert.Equal("WHEEL", s.Field("Txt_Quick_Lookup"));
				Assert.Equal("BIKE-100", s.Field("Txt_EBOMTBM_ASSM_NO"));
				Assert.Equal("WHEEL-28", s.Field("Txt_EBOMTBM_ITEM_NO"));
				Assert.Equal(2, s.ListRows.Count);
			}
		}

		[Fact]
		public void SiteDefinedFieldsAppearInOrdinalOrderWithTheirCaptions()
		{
			using (Screen s = Bom()) {
				// Ordinals are inserted out of order to show that sorting follows them. REF has a
				// LABEL_ID, so its heading is that label's caption rather than Ref.
				s.Sql("INSERT INTO ZZCDF (UID_CODE, CDF_CODE, CDF_NAME01, CDF_TP_CODE, LABEL_ID, ORDINAL) VALUES ('UID02161A', 'CHECKED', 'Checked', 'L', '', 116002),"
					+ " ('UID02161A', 'DUE', 'Due date', 'D', '', 116001), ('UID02161A', 'REF', 'Ref', 'C', 'lbl_BOM_REFX', 116003)");
				s.Open();
				Assert.Matches("<th>Due date</th><td colspan=\"1\"><input type=\"text\" name=\"Txt_CDF_DUE\"[^\n]*\n<tr><th>Checked</th><td colspan=\"1\"><input type=\"checkbox\" name=\"Txt_CDF_CHECKED\"[^\n]*\n"
					+ "<tr><th>用料編號</th><td colspan=\"1\"><input type=\"text\" name=\"Txt_CDF_REF\"", s.Page);
				Assert.True(s.Page.IndexOf("Txt_EBOMTBM_BOM_RMKS") < s.Page.IndexOf("Txt_CDF_DUE"));
			}
		}

		[Fact]
		public void SearchReturnsTheMatchingLinesWithTheKeysThatPickDecodes()
		{
			using (Screen s = Bom()) {
				UID02161AM objModel = s.Model();
				XEventArgs objArgs = new XEventArgs();
				objArgs.Top = 5;
				objArgs.Data["T1"] = "EBOMTBM.ASSM_NO";
				objArgs.Data["V1"] = "BIKE";
				objArgs.Data["T2"] = "BOM_REFX";
				objArgs.Data["V2"] = "R2";
				Wxf objWxf = objModel.Search(objArgs, new UID02161AE()).Wxf;
				Assert.Single(objWxf.Rows);
				Assert.Equal("2", objWxf.Rows[0]["ENG_QPE"]);
				// The PK_DATA parts are cut on '|', each part is Base64-decoded, and then each is
				// split at its first '='.
				Spliter objKey = new Spliter(objWxf.Rows[0]["PK_DATA"]);
				objKey.DecodeBase64 = true;
				objKey.Split();
				Assert.Equal("BIKE-100", objKey["ASSM_NO"]);
				Assert.Equal("WHEEL-28", objKey["ITEM_NO"]);
				// A logon expected to lack access gets NotAccessRight and no rows.
				objModel.ZZLOGON_ID = "NOBODY";
				UID02161AE objRefused = objModel.Search(objArgs, new UID02161AE());
				Assert.Equal("NotAccessRight", objRefused.Exceptions[0].Logistic);
				Assert.Empty(objRefused.Wxf.Rows);
			}
		}
	}
}
