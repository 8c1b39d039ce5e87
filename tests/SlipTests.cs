/*
 * xUnit tests that drive the UID02161A screen through a disposable Screen harness. Each test seeds
 * assembly/item lines, settings and data rights with SQL, then opens the screen with event
 * arguments or calls its model directly. It then checks the field values, the exception text and
 * the table contents that result.
 */
using System;
using Xunit;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;

namespace Ixlelin.Tests
{
	public class SlipTests
	{
		[Fact]
		public void ATabReloadAfterALookupWithNoOptionKeepsTheColumnEmpty()
		{
			using (Screen s = new Screen()) {
				s.Line("BIKE-100", "FRAME-28");
				s.Line("FRAME-28", "BOLT-M6");
				// The ZZLOOKUP_ANY_COLUMN setting is set to 'NO' before Open, so the
				// RETRIEVE;LOOKUP event runs with that option in force.
				s.Sql("INSERT INTO ZZSETTING VALUES ('', 'ZZLOOKUP_ANY_COLUMN', 'NO')");
				s.Open("ZZEventArgs", "RETRIEVE;LOOKUP", "Txt_Quick_Lookup", "FRAME");
				s.Post(s.Button("UID02161A"));
				// After the reload the lookup text FRAME is kept, the item field shows BOLT-M6
				// from the FRAME-28 line, and both seeded lines are listed.
				Assert.Equal("FRAME", s.Field("Txt_Quick_Lookup"));
				Assert.Equal("BOLT-M6", s.Field("Txt_EBOMTBM_ITEM_NO"));
				Assert.Equal(2, s.ListRows.Count);
			}
		}

		[Fact]
		public void UpdateAppliesTheDataRightsOfTheLinesNotOfTheParts()
		{
			using (Screen s = new Screen()) {
				s.Line("BIKE-100", "FRAME-28");
				s.Sql("UPDATE PARTBLM SET ZSECURITY_CODE1 = 'P1'");
				// DEMO is granted P1 only on PARTBLM, and the parts already carry P1, so the
				// update to quantity 3 must pass with no exceptions.
				s.Sql("INSERT INTO ZZDATARIGHT (LOGON_ID, TABLE_NAME, SECURITY_CODE1) VALUES ('DEMO', 'PARTBLM', 'P1')");
				s.Open("ZZEventArgs", "UPDATE", "Txt_EBOMTBM_ASSM_NO", "BIKE-100", "Txt_EBOMTBM_ITEM_NO", "FRAME-28", "Txt_EBOMTBM_ENG_QPE", "3");
				Assert.Equal("", s.Exceptions);
				Assert.Equal(1, s.Sql("SELECT COUNT(*) FROM EBOMTBM WHERE ENG_QPE = 3"));
				// This right applies to EBOMTBM itself, so the second update (quantity 5) reports
				// ASSM_NO DataNotFd and leaves no row with quantity 5.
				s.Sql("INSERT INTO ZZDATARIGHT (LOGON_ID, TABLE_NAME, SECURITY_CODE2) VALUES ('DEMO', 'EBOMTBM', 'S2')");
				s.Open("ZZEventArgs", "UPDATE", "Txt_EBOMTBM_ASSM_NO", "BIKE-100", "Txt_EBOMTBM_ITEM_NO", "FRAME-28", "Txt_EBOMTBM_ENG_QPE", "5");
				Assert.Contains("ASSM_NO DataNotFd", s.Exceptions);
				Assert.Equal(0, s.Sql("SELECT COUNT(*) FROM EBOMTBM WHERE ENG_QPE = 5"));
			}
		}

		[Fact]
		public void RetrieveAndDeleteApplyTheDataRightsOfTheLinesAfterAVerify()
		{
			using (Screen s = new Screen()) {
				s.Line("BIKE-100", "FRAME-28");
				s.Sql("INSERT INTO ZZDATARIGHT (LOGON_ID, TABLE_NAME, SECURITY_CODE1) VALUES ('DEMO', 'EBOMTBM', 'S1')");
				UID02161AM objModel = s.Model();
				objModel.Trans.Writeable = true;
				UID02161AE objLine = new UID02161AE();
				objLine.ASSM_NO = "BIKE-100";
				objLine.ITEM_NO = "FRAME-28";
				objModel.Verify(objLine);
				Assert.Equal("Unproven", objModel.Retrieves(new XEventArgs(), objLine).DATA_STATUS_CODE);
				// The line is verified again before Delete, and its exceptions are cleared so that
				// index 0 holds the error raised by Delete.
				objModel.Verify(objLine);
				objLine.Exceptions.Clear();
				Assert.Equal("DataNotFd", objModel.Delete(objLine).Exceptions[0].Logistic);
			}
		}

		[Fact]
		public void ATabReloadShowsTheLineOfBothKeyParts()
		{
			using (Screen s = new Screen()) {
				// WHEEL-28 sits under both assemblies, so the reload must keep FRAME-28, the
				// assembly from the link, rather than BIKE-100.
				s.Line("BIKE-100", "WHEEL-28");
				s.Line("FRAME-28", "WHEEL-28");
				s.Open("lnk_EBOMTBM_ASSM_NO", "FRAME-28");
				s.Post(s.Button("UID02161A"));
				Assert.Equal("FRAME-28", s.Field("Txt_EBOMTBM_ASSM_NO"));
			}
		}
	}
}
