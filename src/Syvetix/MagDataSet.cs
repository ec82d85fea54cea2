using System;
using System.Collections;
using System.Data;
using System.IO;

namespace Syvetix
{
	/// <summary>
	/// The tables an integration fills for the host, and the log that it writes while it reads.
	/// </summary>
	public class MagDataSet : DataSet
	{
		/// <summary>
		/// Set when the source file was written by SyveTix Software.
		/// </summary>
		public bool combined;
		public static StreamWriter logwriter;
		/// <summary>
		/// Columns that hold amounts, as every Box column does. All other columns are strings.
		/// </summary>
		private static readonly ArrayList amounts = new ArrayList(new string[] { "ReductionRate", "FutaTaxableWages", "CreditReduction", "DailyTaxLiability", "SubjectWages" });

		public MagDataSet()
		{
			string w2boxes = "Box12" + string.Join(",Box12", "A,B,C,D,E,F,G,H,J,K,L,M,N,P,Q,R,S,T,V,W,Y,Z,AA,BB,DD,EE,FF,GG,HH,II".Split(','));
			string boxes1099 = "Box1A,Box1B,Box2A,Box2B";
			for(int box = 1; box <= 18; box++)
			{
				boxes1099 += ",Box" + box;
			}
			AddTables("CompanyInfo", "CompanyID", "IsSubmitter");
			AddTables("CompanyFederalW2Info,CompanyCanadaInfo,CompanyNewHireInfo,Company1099Info,CompanyContribution401kInfo,CompanyChildSupportInfo,Company941Info,Company940Info,Company945Info,Company1094CInfo,CompanySSNVInfo,CompanyWorkersCompensationInfo,CompanyCurrentEmploymentStatisticsInfo,Company8027Info", "CompanyID", "");
			AddTables("CompanyStateW2Info,CompanySutaInfo", "CompanyID,State", "");
			AddTables("Company940StateCreditReductions", "CompanyID,State", "ReductionRate,FutaTaxableWages,CreditReduction");
			AddTables("CompanyLocalW2Info", "CompanyID,Locality", "");
			AddTables("PayrollTaxDeposits", "CompanyID,TaxDepositID", "");
			AddTables("CompanyWorksiteInfo", "CompanyID,WorksiteID", "");
			AddTables("Company941ScheduleR", "CompanyID,ClientID", "");
			AddTables("Company1094COtherALEInfo", "CompanyID,EIN", "");
			AddTables("PaymentInfo", "CompanyID,PaymentID", "");
			AddTables("PaymentHistoryInfo", "CompanyID,PaymentID,PaymentHistoryID", "");
			AddTables("LiabilityInfo", "CompanyID,LiabilityID", "SubjectWages,OneBankingDayIndicator");
			AddTables("LiabilityDetailInfo", "CompanyID,LiabilityID,LiabilityDetailID", "");
			AddTables("CompanyEParameterInfo", "CompanyID,ParameterName", "ParameterValue,DataType");
			AddTables("CompanyEncryptedFieldInfo", "CompanyID,FieldName", "");
			AddTables("TotalInfo", "CompanyID,TotalID", "");
			AddTables("Company941ScheduleB", "CompanyID,Month,Day", "DailyTaxLiability");
			AddTables("EmployeeInfo,Employee1095CInfo,EmployeeCanadaInfo,EmployeeContribution401kInfo", "CompanyID,EmployeeID", "");
			AddTables("EmployeeFederalW2Info", "CompanyID,EmployeeID", w2boxes);
			AddTables("EmployeeSutaInfo,EmployeeStateOtherInfo,EmployeeStateW2Info", "CompanyID,EmployeeID,State", "");
			AddTables("EmployeeLocalW2Info,EmployeeLocalOtherInfo", "CompanyID,EmployeeID,Locality", "");
			AddTables("EmployeeDependentInfo,EmployeeDependent1095CInfo", "CompanyID,EmployeeID,DependentID", "");
			AddTables("EmployeeInsuranceInfo", "CompanyID,EmployeeID,InsuranceID", "");
			AddTables("EmployeeOtherDeductionInfo", "CompanyID,EmployeeID,OtherDeductionID", "");
			AddTables("EmployeeChildSupportInfo", "CompanyID,EmployeeID,ChildSupportID", "");
			AddTables("EmployeeCanadaROEInfo", "CompanyID,EmployeeID,CanadaROEID", "");
			AddTables("EmployeeCanadaOtherInfo", "CompanyID,EmployeeID,Code", "");
			AddTables("VendorInfo", "CompanyID,VendorID", "");
			AddTables("Vendor1099Info", "CompanyID,VendorID,FormType", boxes1099);
		}

		public DataTableEx Company941ScheduleB
		{
			get{return (DataTableEx)Tables["Company941ScheduleB"];}
		}

		/// <summary>
		/// Adds one table per comma-separated name, with the key columns as its PrimaryKey and then
		/// the other columns.
		/// </summary>
		private void AddTables(string names, string keys, string others)
		{
			foreach(string name in names.Split(','))
			{
				DataTableEx table = new DataTableEx(name);
				ArrayList keycols = new ArrayList();
				foreach(string col in keys.Split(','))
				{
					keycols.Add(AddColumn(table, col));
				}
				table.PrimaryKey = (DataColumn[])keycols.ToArray(typeof(DataColumn));
				foreach(string col in others.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				{
					AddColumn(table, col);
				}
				Tables.Add(table);
			}
		}

		private static DataColumn AddColumn(DataTable table, string col)
		{
			bool amount = col.StartsWith("Box") || amounts.Contains(col);
			return table.Columns.Add(col, amount ? typeof(decimal) : typeof(string));
		}

		/// <summary>
		/// Opens name + ".log" in the temp folder afresh, flushing every line, and closes any log
		/// still open.
		/// </summary>
		public static void MakeLog(string name)
		{
			if(logwriter != null)
			{
				logwriter.Close();
			}
			logwriter = new StreamWriter(Path.Combine(Path.GetTempPath(), name + ".log"), false);
			logwriter.AutoFlush = true;
		}

		/// <summary>
		/// Writes text as one line while a log is open; once it is closed, does nothing.
		/// </summary>
		public static void WriteIfLogging(string text)
		{
			if(logwriter != null && logwriter.BaseStream != null)
			{
				logwriter.WriteLine(text);
			}
		}
	}
}
