/*
 * Checks navigation between assemblies, the view, new and edit modes, adding, updating and
 * deleting lines, the rights checks, and the model's list-based Verify and Default, each on a
 * fresh Screen database. A refusal is asserted by the exception text on the page together with a
 * row count read by Sql, so a refused action must leave the table unchanged.
 */
using System;
using System.Collections.Generic;
using Xunit;
using Ixlelin.UserPanel;

namespace Ixlelin.Tests
{
	public class RecordTests
	{
		/// <summary>
		/// Two lines under BIKE-100 and one under FRAME-28, which is also an item of BIKE-100.
		/// </summary>
		static Screen Bom()
		{
			Screen s = new Screen();
			s.Line("BIKE-100", "FRAME-28");
			s.Line("BIKE-100", "WHEEL-28", 2);
			s.Line("FRAME-28", "BOLT-M6", 4);
			return s;
		}
		/// <summary>
		/// These name and value pairs let one Open post a finished new-line form. They send an
		/// ADDNEW event in VIEW status, with the view already in ADDNEW and the postback flag set.
		/// </summary>
		static String[] Adding(String cAssm, String cItem, String cQpe, String cUom)
		{
			return new String[] { "ZZEventArgs", "ADDNEW", "ZZEventStatus", "VIEW", "ZZVIEW_STATUS_CODE", "ADDNEW", "IsPostBack", "1",
				"Txt_EBOMTBM_ASSM_NO", cAssm, "Txt_EBOMTBM_ITEM_NO", cItem, "Txt_EBOMTBM_ENG_QPE", cQpe, "Txt_EBOMTBM_UOM_ENG", cUom };
		}

		[Fact]
		public void NavigationMovesFromAssemblyToAssemblyAndKeepsTheLineAtTheEnds()
		{
			using (Screen s = Bom()) {
				// Ascending order is the default, so LAST is FRAME-28. PREV and NEXT move by
				// assembly, and at either end they report DataBOF or DataEOF and keep the line
				// shown.
				s.Open("ZZEventArgs", "RETRIEVE;LAST");
				Assert.Equal("FRAME-28", s.Field("Txt_EBOMTBM_ASSM_NO"));
				s.Post(s.Button("PREV"));
				Assert.Equal("BIKE-100", s.Field("Txt_EBOMTBM_ASSM_NO"));
				s.Post(s.Button("PREV"));
				Assert.Contains("ASSM_NO DataBOF", s.Exceptions);
				Assert.Equal("BIKE-100", s.Field("Txt_EBOMTBM_ASSM_NO"));
				s.Post(s.Button("NEXT"));
				Assert.Equal("FRAME-28", s.Field("Txt_EBOMTBM_ASSM_NO"));
				s.Post(s.Button("NEXT"));
				Assert.Contains("ASSM_NO DataEOF", s.Exceptions);
				Assert.Equal("BOLT-M6", s.Field("Txt_EBOMTBM_ITEM_NO"));
				s.Post(s.Button("FIRST"));
				Assert.Equal("BIKE-100", s.Field("Txt_EBOMTBM_ASSM_NO"));
			}
		}

		[Fact]
		public void OrderByAscNoReversesNavigationAndAnEmptyTableIsBlank()
		{
			using (Screen s = Bom()) {
				// NO for every user sorts the assemblies descending, so FIRST becomes FRAME-28 and
				// NEXT goes to BIKE-100; once the table is emptied, DataBlank follows.
				s.Sql("INSERT INTO ZZSETTING VALUES ('', 'ZZOrderByAsc', 'NO')");
				s.Open("ZZEventArgs", "RETRIEVE;FIRST");
				Assert.Equal("FRAME-28", s.Field("Txt_EBOMTBM_ASSM_NO"));
				s.Post(s.Button("NEXT"));
				Assert.Equal("BIKE-100", s.Field("Txt_EBOMTBM_ASSM_NO"));
				s.Sql("DELETE FROM EBOMTBM");
				s.Post(s.Button("LAST"));
				Assert.Contains("ASSM_NO DataBlank", s.Exceptions);
			}
		}

		[Fact]
		public void ALinkOpensTheLineOnlyOnTheFirstRequestAndEditOpensTheDataFields()
		{
			using (Screen s = Bom()) {
				// A unit unlike the inserted PCS shows that the link loads the stored line.
				s.Sql("UPDATE EBOMTBM SET UOM_ENG = 'KG' WHERE ITEM_NO = 'WHEEL-28'");
				s.Open("lnk_EBOMTBM_ASSM_NO", "BIKE-100", "lnk_EBOMTBM_ITEM_NO", "WHEEL-28");
				Assert.Equal("WHEEL-28", s.Field("Txt_EBOMTBM_ITEM_NO"));
				Assert.Equal("KG", s.Field("Txt_EBOMTBM_UOM_ENG"));
				Assert.False(s.Editable("Txt_EBOMTBM_ENG_QPE"));
				// On a postback the link in the button query should be ignored, and the posted
				// keys FRAME-28 and BOLT-M6 shown instead.
				s.Post("lnk_EBOMTBM_ASSM_NO=BIKE-100", "Txt_EBOMTBM_ASSM_NO", "FRAME-28", "Txt_EBOMTBM_ITEM_NO", "BOLT-M6");
				Assert.Equal("FRAME-28", s.Field("Txt_EBOMTBM_ASSM_NO"));
				s.Post(s.Button("Edit"));
				Assert.Equal("UPDATE", s.Field("ZZVIEW_STATUS_CODE"));
				// Edit switches to UPDATE and opens data fields such as the quantity 4, while the
				// key stays read-only.
				Assert.Equal("4", s.Field("Txt_EBOMTBM_ENG_QPE"));
				Assert.True(s.Editable("Txt_EBOMTBM_ENG_QPE"));
				Assert.False(s.Editable("Txt_EBOMTBM_ITEM_NO"));
			}
		}

		[Fact]
		public void NewFillsTheConfiguredDefaultsAndTheNamesOfTheParts()
		{
			using (Screen s = Bom()) {
				s.Sql("INSERT INTO ZZDEFAULT VALUES ('UID02161A', 'ITEM_NO', 'BOLT-M6'), ('UID02161A', 'ENG_QPE', '3'), ('UID02161A', 'BOM_LOCX', 'L1'), ('UID02161A', 'UOM_ENG', 'KG')");
				s.Open();
				s.Post(s.Button("New"), "Txt_EBOMTBM_ITEM_NO", "", "Txt_EBOMTBM_ENG_QPE", "", "Txt_EBOMTBM_UOM_ENG", "", "Txt_EBOMTBM_SCRAP_RATE", "");
				Assert.Equal("ADDNEW", s.Field("ZZVIEW_STATUS_CODE"));
				Assert.Equal("BOLT-M6", s.Field("Txt_EBOMTBM_ITEM_NO"));
				Assert.Equal("Bolt", s.Field("Txt_VARIABLE_ITEM_NAME01"));
				// PCS is expected rather than the configured KG, so the unit of the defaulted part
				// BOLT-M6 wins. The names and the assembly unit SET are looked up from the part
				// rows.
				Assert.Equal("PCS", s.Field("Txt_EBOMTBM_UOM_ENG"));
				Assert.Equal("3", s.Field("Txt_EBOMTBM_ENG_QPE"));
				Assert.Equal("L1", s.Field("Txt_EBOMTBM_BOM_LOCX"));
				Assert.Equal("SET", s.Field("Txt_VARIABLE_ASSM_UOM"));
				Assert.True(s.Editable("Txt_EBOMTBM_ITEM_NO"));
				Assert.Contains(">Save<", s.Page);
			}
		}

		[Fact]
		public void AddStoresTheLineWithItsAuditAndSecurityCodes()
		{
			// The table starts empty, so DataExist cannot interfere. The data-right row supplies
			// the security code and right expected on the new line.
			using (Screen s = new Screen()) {
				s.Sql("INSERT INTO ZZDATARIGHT (LOGON_ID, TABLE_NAME, SECURITY_CODE2, SECURITY_RIGHT) VALUES ('DEMO', 'EBOMTBM', 'S2', 7)");
				s.Open(Adding("BIKE-100", "PAINT-RED", "0.25", "KG"));
				Assert.Equal("", s.Exceptions);
				Assert.Equal("VIEW", s.Field("ZZVIEW_STATUS_CODE"));
				Assert.Equal("Paint", s.Field("Txt_VARIABLE_ITEM_NAME01"));
				Assert.Contains("<span id=\"Txt_EBOMTBM_USECURITY_CODE2\">S2</span>", s.Page);
				Assert.Equal(1, s.Sql("SELECT COUNT(*) FROM EBOMTBM WHERE ASSM_NO = 'BIKE-100' AND ITEM_NO = 'PAINT-RED' AND ENG_QPE = 0.25 AND UOM_ENG = 'KG'"
					+ " AND ZADD_USER = 'DEMO' AND ZADD_DATE IS NOT NULL AND ZSECURITY_CODE2 = 'S2' AND ZSECURITY_RIGHT = 7"));
			}
		}

		[Theory]
		[InlineData("BIKE-100", "", "1", "", "ITEM_NO DataMiss")]
		[InlineData("", "WHEEL-28", "1", "", "ASSM_NO DataMiss")]
		[InlineData("BIKE-100", "BOLT-M6", "0", "", "ENG_QPE DataMiss")]
		[InlineData("BIKE-100", "SEAT-1", "1", "", "ITEM_NO DataNotFd SEAT-1")]
		[InlineData("BIKE-100", "BOLT-M6", "1", "BOX", "UOM_ENG DataNotFd BOX")]
		[InlineData("BIKE-100", "BIKE-100", "1", "", "ITEM_NO AddItSelf BIKE-100,BIKE-100")]
		[InlineData(" BIKE-100", "BIKE-100", "1", "", "ITEM_NO AddItSelf")]
		[InlineData("BIKE-100", "WHEEL-28", "1", "", "ASSM_NO DataExist BIKE-100")]
		public void AddRefusesAnIncompleteUnknownSelfNamingOrExistingLine(String cAssm, String cItem, String cQpe, String cUom, String cException)
		{
			using (Screen s = Bom()) {
				s.Open(Adding(cAssm, cItem, cQpe, cUom));
				Assert.Contains(cException, s.Exceptions);
				Assert.Equal("ADDNEW", s.Field("ZZVIEW_STATUS_CODE"));
				Assert.Equal(3, s.Sql("SELECT COUNT(*) FROM EBOMTBM"));
			}
		}

		[Fact]
		public void UpdateChangesTheDataFieldsAndRefusesAMissingLine()
		{
			using (Screen s = Bom()) {
				s.Open("lnk_EBOMTBM_ASSM_NO", "FRAME-28");
				s.Post(s.Button("Edit"));
				// Stores the new quantity and remarks and stamps ZCHG_USER with DEMO.
				s.Post("ZZEventArgs=UPDATE&ZZEventStatus=VIEW", "Txt_EBOMTBM_ENG_QPE", "6", "Txt_EBOMTBM_BOM_RMKS", "zinc");
				Assert.Equal("", s.Exceptions);
				Assert.Equal("VIEW", s.Field("ZZVIEW_STATUS_CODE"));
				Assert.Equal(1, s.Sql("SELECT COUNT(*) FROM EBOMTBM WHERE ITEM_NO = 'BOLT-M6' AND ENG_QPE = 6 AND BOM_RMKS = 'zinc' AND ZCHG_USER = 'DEMO' AND ZCHG_DATE IS NOT NULL"));
				// WHEEL-28 is no line of FRAME-28, so the update should find nothing.
				s.Post("ZZEventArgs=UPDATE&ZZEventStatus=VIEW", "Txt_EBOMTBM_ITEM_NO", "WHEEL-28");
				Assert.Contains("ASSM_NO DataNotFd", s.Exceptions);
			}
		}

		[Fact]
		public void DeleteRemovesTheLineAndShowsTheNextAssembly()
		{
			using (Screen s = Bom()) {
				s.Open();
				// Open shows BIKE-100's line FRAME-28. After the delete, the next assembly's line
				// BOLT-M6 is expected, not BIKE-100's WHEEL-28.
				s.Post(s.Button("Delete"));
				Assert.Equal(0, s.Sql("SELECT COUNT(*) FROM EBOMTBM WHERE ITEM_NO = 'FRAME-28'"));
				Assert.Equal("BOLT-M6", s.Field("Txt_EBOMTBM_ITEM_NO"));
				// The last assembly's line is still deleted, leaving one row, but no next assembly
				// exists, hence DataEOF.
				s.Post(s.Button("Delete"));
				Assert.Contains("ASSM_NO DataEOF", s.Exceptions);
				Assert.Equal(1, s.Sql("SELECT COUNT(*) FROM EBOMTBM"));
				s.Post("ZZEventArgs=DELETE", "Txt_EBOMTBM_ITEM_NO", "");
				Assert.Contains("ITEM_NO DataMiss", s.Exceptions);
			}
		}

		[Fact]
		public void CancelAndAUserActionStoreNothing()
		{
			using (Screen s = Bom()) {
				s.Open("ZZEventArgs", "DEFAULT", "ZZEventStatus", "ADDNEW", "Txt_EBOMTBM_ASSM_NO", "FRAME-28");
				// Cancel stores nothing and returns to view on the first line, BIKE-100, not the
				// FRAME-28 that was typed in.
				s.Post(s.Button("Cancel"), "Txt_EBOMTBM_ITEM_NO", "PAINT-RED", "Txt_EBOMTBM_ENG_QPE", "1");
				Assert.Equal("VIEW", s.Field("ZZVIEW_STATUS_CODE"));
				Assert.Equal("BIKE-100", s.Field("Txt_EBOMTBM_ASSM_NO"));
				// An action outside the record ones raises nothing, keeps the posted field and
				// changes no row.
				s.Post("ZZEventArgs=PRINT;LABEL&ZZEventStatus=VIEW", "Txt_EBOMTBM_ITEM_NO", "PAINT-RED");
				Assert.Equal("", s.Exceptions);
				Assert.Equal("PAINT-RED", s.Field("Txt_EBOMTBM_ITEM_NO"));
				Assert.Equal(3, s.Sql("SELECT COUNT(*) FROM EBOMTBM"));
			}
		}
	
		[Theory]
		[InlineData("ACCESS", "RETRIEVE;FIRST", "UID02161A NotAccessRight")]
		[InlineData("ADDNEW", "ADDNEW", "UID02161A NotAddnewRight")]
		[InlineData("UPDATE", "UPDATE", "UID02161A NotUpdateRight")]
		[InlineData("DELETE", "DELETE", "UID02161A NotDeleteRight")]
		public void WithoutTheRightTheActionIsRefusedAndNothingChanges(String cRight, String cArgs, String cException)
		{
			using (Screen s = Bom()) {
				s.Sql("DELETE FROM ZZDOCSRIGHT WHERE RIGHT_CODE = @p0", cRight);
				s.Open("ZZEventArgs", cArgs, "Txt_EBOMTBM_ASSM_NO", "BIKE-100", "Txt_EBOMTBM_ITEM_NO", "PAINT-RED", "Txt_EBOMTBM_ENG_QPE", "5");
				Assert.Contains(cException, s.Exceptions);
				// No line may take the posted quantity 5, and none may be added or deleted.
				Assert.Equal(3, s.Sql("SELECT COUNT(*) FROM EBOMTBM WHERE ENG_QPE <> 5"));
			}
		}

		[Fact]
		public void SecurityFieldsNeedTheirRightAndDataRightsHideLinesPartsAndUnits()
		{
			using (Screen s = Bom()) {
				Assert.Contains("Txt_EBOMTBM_USECURITY_CODE1", s.Open());
				s.Sql("DELETE FROM ZZDOCSRIGHT WHERE RIGHT_CODE = 'SECURITY_CODE'");
				s.Sql("UPDATE EBOMTBM SET ZSECURITY_CODE3 = 'S3' WHERE ITEM_NO = 'BOLT-M6'");
				// With the data right S3 on lines, only lines with ZSECURITY_CODE3 S3 stay
				// visible, so FIRST lands on BOLT-M6.
				s.Sql("INSERT INTO ZZDATARIGHT (LOGON_ID, TABLE_NAME, SECURITY_CODE3) VALUES ('DEMO', 'EBOMTBM', 'S3')");
				Assert.DoesNotContain("Txt_EBOMTBM_USECURITY_CODE1", s.Open("ZZEventArgs", "RETRIEVE;FIRST"));
				Assert.Equal("BOLT-M6", s.Field("Txt_EBOMTBM_ITEM_NO"));
				// DEMO now sees only parts marked P1 and units marked U1. PAINT-RED is left
				// unmarked and no unit is marked at all, while the assembly FRAME-28 is marked and
				// raises nothing.
				s.Sql("INSERT INTO ZZDATARIGHT (LOGON_ID, TABLE_NAME, SECURITY_CODE1) VALUES ('DEMO', 'PARTBLM', 'P1'), ('DEMO', 'UOMTBLM', 'U1')");
				s.Sql("UPDATE PARTBLM SET ZSECURITY_CODE1 = 'P1' WHERE ITEM_NO <> 'PAINT-RED'");
				s.Open(Adding("FRAME-28", "PAINT-RED", "1", "PCS"));
				Assert.Contains("ITEM_NO DataNotFd PAINT-RED", s.Exceptions);
				Assert.Contains("UOM_ENG DataNotFd PCS", s.Exceptions);
				Assert.DoesNotContain("ASSM_NO", s.Exceptions);
			}
		}

		[Fact]
		public void VerifyAndDefaultOfAListHandleEachLineInOrder()
		{
			using (Screen s = new Screen()) {
				UID02161AM objModel = s.Model();
				List<UID02161AE> objLines = new List<UID02161AE> { new UID02161AE(), new UID02161AE() };
				// The first line is valid once its spaces are trimmed. The second has the default
				// quantity 0 and the unknown item SEAT-1, which gives the exceptions in the exact
				// order checked below.
				objLines[0].ASSM_NO = " BIKE-100 ";
				objLines[0].ITEM_NO = "WHEEL-28";
				objLines[0].ENG_QPE = 2;
				objLines[1].ASSM_NO = "BIKE-100";
				objLines[1].ITEM_NO = "SEAT-1";
				List<UID02161AE> objVerified = objModel.Verify(objLines);
				Assert.Equal("BIKE-100", objVerified[0].ASSM_NO);
				Assert.Empty(objVerified[0].Exceptions);
				Assert.Equal(new String[] { "ENG_QPE DataMiss", "ITEM_NO DataNotFd", "ITEM_NO DataNotFd" },
					objVerified[1].Exceptions.ConvertAll(e => e.Name + " " + e.Logistic).ToArray());
				// Default fills the names line by line: WHEEL-28 gets Wheel, and SEAT-1 gets an
				// empty name while its assembly still gets City bike.
				List<UID02161AE> objDefaulted = objModel.Default(objLines);
				Assert.Equal("Wheel", objDefaulted[0].ITEM_NAME01);
				Assert.Equal("", objDefaulted[1].ITEM_NAME01);
				Assert.Equal("City bike", objDefaulted[1].ASSM_NAME01);
			}
		}
	}
}
