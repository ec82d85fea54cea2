/*
 * Drives XmlSourceIntegration through IIntegration as a host would: each test writes XML to a temp
 * file, calls Init with its path, calls Extract, and then checks the returned tables and the
 * shared log. Run wraps a fragment in an XmlSource root element. Rows turns each row into a
 * comma-joined string, so an expected row reads like "6,". Log reads xmlfile.log from the temp
 * folder. The fixed temp file names are one more reason the tests must not run at the same time.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syvetix;
using Xunit;

namespace XMLIntegration.Tests
{
	/// <summary>
	/// Drives the integration as the host does. All tests share the static log, so they stay in
	/// this one class, which xunit runs one test at a time.
	/// </summary>
	public class XmlSourceIntegrationTests
	{
		private static readonly string logpath = Path.Combine(Path.GetTempPath(), "xmlfile.log");

		/// <summary>
		/// Writes xml to a file, then Inits and Extracts it on integration as the host does.
		/// </summary>
		private static MagDataSet Run(string xml, IIntegration integration = null)
		{
			// Every Run overwrites this one path, so the last test depends on Extract reading the
			// file named in the latest Init.
			string path = Path.Combine(Path.GetTempPath(), "xmlsource-test.xml");
			File.WriteAllText(path, "<XmlSource>" + xml + "</XmlSource>");
			// A caller may pass an instance in to reuse it across runs; otherwise each call gets a
			// fresh one.
			integration = integration ?? new XmlSourceIntegration();
			integration.Init(new string[] { path });
			return integration.Extract(new ProgressBar(), new ProgressBar(), new Label());
		}

		/// <summary>
		/// Each row of the table as its values joined by commas.
		/// </summary>
		private static string[] Rows(MagDataSet mds, string table)
		{
			// The invariant culture keeps decimals as "100.25" on any machine, and DBNull converts
			// to an empty string, so "6," means IsSubmitter is null.
			return mds.Tables[table].Rows.Cast<DataRow>()
				.Select(row => string.Join(",", row.ItemArray.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture))))
				.ToArray();
		}

		private static string Log()
		{
			// FileShare.ReadWrite is needed because MagDataSet's static logwriter may still hold
			// the log open for writing, and a read-only share would then fail to open it.
			using(StreamReader reader = new StreamReader(new FileStream(logpath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
			{
				return reader.ReadToEnd();
			}
		}

		[Fact]
		public void ExtractByPathReadsCompaniesAndEmployees()
		{
			string path = Path.Combine(Path.GetTempPath(), "xmlsource-path.xml");
			File.WriteAllText(path, "<XmlSource><Company CompanyID=\"12\" IsSubmitter=\"Y\"><Employee EmployeeID=\"1\"></Employee><Employee></Employee></Company>"
				+ "<Company CompanyID=\"13\"><IsSubmitter Value=\"N\"/></Company></XmlSource>");
			IIntegration integration = new XmlSourceIntegration();
			integration.Init(new string[] { path });
			ProgressBar totbar = new ProgressBar();
			Label curlab = new Label();
			MagDataSet mds;
			// Another program holds the file open and lets others only read it.
			using(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				// Another stream holds the file open with FileShare.Read, so Extract can only
				// succeed if it opens the file without asking for write access.
				mds = integration.Extract(new ProgressBar(), totbar, curlab);
			}

			Assert.Equal(new[] { "12,Y", "13,N" }, Rows(mds, "CompanyInfo"));
			// The second Employee has no EmployeeID, yet it still gets a row with an empty key
			// under company 12.
			Assert.Equal(new[] { "12,1", "12," }, Rows(mds, "EmployeeInfo"));
			// Progress is counted in bytes: the total bar's Maximum is expected to equal the
			// file's length.
			Assert.Equal(new FileInfo(path).Length, totbar.Maximum);
			Assert.Equal("Reading Xml File", curlab.Text);

			integration = new XmlSourceIntegration();
			// The path names no file, so Extract must return null and log that the file is not
			// valid, without throwing.
			integration.Init(new string[] { path + ".missing" });
			Assert.Null(integration.Extract(new ProgressBar(), new ProgressBar(), new Label()));
			Assert.Contains(path + ".missing') is not a valid file", Log());
		}

		[Fact]
		public void Box12AndBox1099FillTheirBoxColumns()
		{
			MagDataSet mds = Run("<Company CompanyID=\"1\"><Employee EmployeeID=\"2\"><FederalW2><Box12><Amount Code=\" d \" Value=\"10.5\"/><Amount Code=\"DD\" Value=\"20\"/></Box12></FederalW2></Employee>"
				+ "<Vendor VendorID=\"V\"><Form1099 FormType=\"MISC\"><Box1099 Number=\"1a\" Value=\"5\"/><Box1099 Number=\" 7 \" Value=\"6\"/></Form1099></Vendor></Company>");

			DataRow w2 = mds.Tables["EmployeeFederalW2Info"].Rows[0];
			// Code " d " must be trimmed and upper-cased to reach column Box12D, just as "1a"
			// reaches Box1A and " 7 " reaches Box7.
			Assert.Equal(new object[] { "1", "2", 10.5m, 20m }, new[] { w2["CompanyID"], w2["EmployeeID"], w2["Box12D"], w2["Box12DD"] });
			DataRow form = mds.Tables["Vendor1099Info"].Rows[0];
			Assert.Equal(new object[] { "V", "MISC", 5m, 6m }, new[] { form["VendorID"], form["FormType"], form["Box1A"], form["Box7"] });
		}

		[Fact]
		public void ScheduleBAddsARowPerDailyLiability()
		{
			MagDataSet mds = Run("<Company CompanyID=\"3\"><Company941Info><ScheduleB Month=\"2\"><DailyTaxLiability Day=\"1\" Value=\"100.25\"/><DailyTaxLiability Day=\"15\" Value=\"7\"/></ScheduleB></Company941Info></Company>");

			Assert.Equal(new[] { "3,2,1,100.25", "3,2,15,7" }, Rows(mds, "Company941ScheduleB"));
		}

		[Fact]
		public void SutaStatesBecomeCreditReductions()
		{
			MagDataSet mds = Run("<Company CompanyID=\"4\"><Company940Info><SutaState State=\"CA\"><ReductionWagesAmount Value=\"7000\"/><ReductionAmount Value=\"84\"/></SutaState>"
				+ "<SutaState State=\"TX\"/><Company940StateCreditReduction State=\"NY\"><ReductionAmount Value=\"42\"/></Company940StateCreditReduction></Company940Info></Company>");

			// TX has no child elements and gets 0 in all three amounts. NY comes from a
			// Company940StateCreditReduction element, so its rate and wages stay null.
			Assert.Equal(new[] { "4,CA,0.012,7000,84", "4,TX,0,0,0", "4,NY,,,42" }, Rows(mds, "Company940StateCreditReductions"));
		}

		[Fact]
		public void EParametersTakeNameValueAndDataType()
		{
			MagDataSet mds = Run("<Company CompanyID=\"5\"><EParameter Name=\"A\" Value=\"1\" DataType=\"Int\"/><EParameter Name=\"B\" Value=\"x\"></EParameter>"
				+ "<Employee EmployeeID=\"9\"></Employee></Company>");

			Assert.Equal(new[] { "5,A,1,Int", "5,B,x," }, Rows(mds, "CompanyEParameterInfo"));
			Assert.Equal(new[] { "5,9" }, Rows(mds, "EmployeeInfo"));
		}

		[Fact]
		public void DuplicateKeysAreMadeUnique()
		{
			MagDataSet mds = Run("<Company CompanyID=\"6\"></Company><Company CompanyID=\"6\"></Company>"
				+ "<Company CompanyID=\"6\"><Liability LiabilityID=\"L\" SubjectWages=\"250.5\" OneBankingDayIndicator=\"Y\"></Liability></Company>");

			// Each repeat of key 6 gets one more "+". The third company's Liability row then
			// carries the renamed key 6++.
			Assert.Equal(new[] { "6,", "6+,", "6++," }, Rows(mds, "CompanyInfo"));
			Assert.Equal(new[] { "6++,L,250.5,Y" }, Rows(mds, "LiabilityInfo"));
			Assert.Contains("A duplicate row was found for table CompanyInfo, so its CompanyID was autogenerated to become 6++", Log());
		}

		[Fact]
		public void BadValuesAndTextAreLoggedAndReadingGoesOn()
		{
			MagDataSet mds = Run("<CreatorName/><CreatorName Value=\"SyveTix Software\"/><Company CompanyID=\"7\">note<Liability LiabilityID=\"L\"><SubjectWages Value=\"abc\"/></Liability>"
				+ "<Employee EmployeeID=\"1\"></Employee></Company><Company CompanyID=\"8\"></Vendor>");

			// The empty CreatorName before it must not stop the later "SyveTix Software" value
			// from setting combined.
			Assert.True(mds.combined);
			// "abc" cannot become a decimal, so SubjectWages stays null and an error is logged
			// instead of being thrown.
			Assert.Equal(new[] { "7,L,," }, Rows(mds, "LiabilityInfo"));
			Assert.Equal(new[] { "7,1" }, Rows(mds, "EmployeeInfo"));
			string log = Log();
			Assert.Contains("Error attempting to put data in field", log);
			Assert.Contains("NodeType - 'Text' NodeName - '' NodeValue - 'note'", log);
			// The stray end tag stops reading, but rows read before it are still returned.
			Assert.Contains("Error reading the Xml file, so reading stopped: The 'Company' start tag", log);
		}

		[Fact]
		public void ASecondExtractOnOneInstanceReadsItsOwnFile()
		{
			IIntegration integration = new XmlSourceIntegration();
			// Both runs use one instance, so the second result must show 9, not rows left over
			// from 8.
			Assert.Equal(new[] { "8," }, Rows(Run("<Company CompanyID=\"8\"></Company>", integration), "CompanyInfo"));
			Assert.Equal(new[] { "9," }, Rows(Run("<Company CompanyID=\"9\"></Company>", integration), "CompanyInfo"));
		}
	}
}
