/*
 * Loads an XML document into a new MagDataSet: each mapped element becomes a row of the table
 * named in the tables map, and each child element named like a column sets that row's field from
 * its Value attribute. A stack tracks nesting. It pushes the enclosing table on a mapped start
 * element and pops it on the end tag. Meanwhile currentrows holds each table's latest row for
 * field writes and key inheritance. Box 12, 1099 box, Schedule B and state credit reduction
 * elements get their own handling. Init must run before Extract to set the path and open the log.
 */
using System;
using System.Collections;
using System.Xml;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using GSClientSecurityCommon.Forms94xSecureService;

namespace Syvetix
{
	/// <summary>
	/// Acts as a one-argument IIntegration source: the caller passes a file path to Init, then
	/// calls Extract to get the filled dataset.
	/// </summary>
	public class XmlSourceIntegration:IIntegration
	{
		private string path;
		private MagDataSet mds;
		/// <summary>
		/// Maps XML element names to dataset table names; rebuilt by InitializeTablesHash at the
		/// start of each Extract.
		/// </summary>
		private Hashtable tables = new Hashtable();
		private Hashtable primarykeys = new Hashtable();
		/// <summary>
		/// Maps a table name to the row most recently added to that table; field values, Box 12,
		/// 1099 and Schedule B data and inherited key values are written to or read from these
		/// rows.
		/// </summary>
		private Hashtable currentrows = new Hashtable();
		/// <summary>
		/// Maps a table name to an ArrayList of attribute names copied from the element onto each
		/// new row after its keys are set.
		/// </summary>
		private Hashtable nonkeyattributes = new Hashtable();
        /// <summary>
        /// Maps a state code to its credit reduction rate, filled from the web service at the first
        /// SutaState element and reused afterwards, including in later Extract calls on this
        /// instance.
        /// </summary>
        private Dictionary<string, decimal> dRates = new Dictionary<string, decimal>();
        /// <summary>
        /// Child element names under a credit reduction row, mapped to the column names they fill.
        /// </summary>
        private Dictionary<string, string> creditReductionMappedNodeNames = new Dictionary<string, string>();
		/// <summary>
		/// Counts key columns whose reading threw; Extract does not reset it, so it accumulates
		/// across calls on one instance.
		/// </summary>
		int missingpk;

		public XmlSourceIntegration()
		{
		}
		
		/// <summary>
		/// Constant value; nothing in this class reads it.
		/// </summary>
		public string PackNum
		{
			get{return "-69";}
		}
			
		/// <summary>
		/// Describes the one argument Init expects: a full file path given as a string.
		/// </summary>
		public ArrayList GetArgDescriptions()
		{
			ArrayList returnlist = new ArrayList();
			returnlist.Add(new ArgDescription("Xml Source File Path",string.Empty.GetType(),"The full path to an Xml Source File."));
			return returnlist;
		}
			
		public string name
		{
			get{return "Existing Xml Source File";}
		}
		
		/// <summary>
		/// Opens the log before anything is written; args[0] must hold the path, and an empty array
		/// throws.
		/// </summary>
		public void Init(string[] args)
		{
			MagDataSet.MakeLog("xmlfile");
			path = args[0];
		}
		
		public MagDataSet Extract(ProgressBar curbar, ProgressBar totbar, Label curlab)
		{
			// When the file is missing, mds is returned as it stands, which is null on an instance
			// that has not extracted before; otherwise the file is opened read-only and closed
			// once the stream overload returns.
			if(!File.Exists(path))
			{
				MagDataSet.WriteIfLogging("The path passed in ('" + path + "') is not a valid file, the integration failed.");
				return mds;
			}
			using(FileStream fs = new FileStream(path,FileMode.Open,FileAccess.Read))
			{
				return Extract(fs, curbar, totbar, curlab);
			}
		}
		
		/// <summary>
		/// Errors in a single field or row are logged and that item is skipped, so one bad value
		/// does not stop the rest of the document.
		/// </summary>
		public MagDataSet Extract(System.IO.Stream stream,ProgressBar curbar, ProgressBar totbar, Label curlab)
		{
			// A fresh dataset each call, while currentrows, dRates and missingpk keep values from
			// earlier calls on this instance.
			mds = new MagDataSet();
			XmlTextReader xmlr = new XmlTextReader(stream);
			// With no resolver, external DTDs and entities referenced by the document are not
			// fetched.
			xmlr.XmlResolver = null;
			// Starts as a fresh table outside mds; it becomes the bottom of the stack when the
			// first mapped element is pushed.
			DataTableEx curtable = new DataTableEx();
			Stack stack = new Stack();
            // Values of these source elements go to differently named columns, e.g. a
            // ReductionAmount value is stored in CreditReduction.
            creditReductionMappedNodeNames[@"ReductionWagesAmount"] = @"FutaTaxableWages";
            creditReductionMappedNodeNames[@"ReductionAmount"] = @"CreditReduction";

			// The overall bar follows the byte position in the stream; Length requires a seekable
			// stream and the cast limits it to int range, and curbar gets the same maximum but is
			// not advanced here.
			totbar.Maximum = (int)stream.Length;
			curbar.Value = 0;
			curbar.Maximum = totbar.Maximum;
			curlab.Text = "Reading Xml File";
			// Lets the form repaint the label before the long read starts.
			Application.DoEvents();
			InitializeTablesHash();
			InitializeNonKeyAttributesHash();
			try
			{
				while(xmlr.Read())
				{
					totbar.Value = (int)stream.Position;
					// Marks the dataset as combined when the creator element names one specific
					// product in its Value attribute.
					if(xmlr.Name=="CreatorName" && xmlr.NodeType == XmlNodeType.Element && xmlr["Value"]=="SyveTix Software")
					{
						mds.combined = true;
					}
					
					// A node named like a column of the current table is a field: its Value
					// attribute goes into that table's current row, and continue skips every later
					// check for the node. End tags with such names fall through.
					if(curtable.Columns.Contains(xmlr.Name))
					{
						if(xmlr.NodeType==XmlNodeType.Element || xmlr.NodeType == XmlNodeType.Attribute)
						{
							try
							{
								((DataRow)currentrows[curtable.TableName])[xmlr.Name]=xmlr["Value"];
							}
							catch(Exception exc)
							{
								MagDataSet.WriteIfLogging("Error attempting to put data in field: " + exc.Message);
							}
							continue;
						}
					}

                    //with this hard coded else if we are handling the non mapping names to mapped names ie CreditReduction, ReductionWage, etc...
                    if (curtable.TableName == "Company940StateCreditReductions" && creditReductionMappedNodeNames.ContainsKey(xmlr.Name))
                    {
                        try
                        {
                            ((DataRow)currentrows[curtable.TableName])[creditReductionMappedNodeNames[xmlr.Name]] = xmlr["Value"];
                        }
                        catch (Exception e)
                        {
                            MagDataSet.WriteIfLogging("Error attempting to put data in field: " + e.Message);
                        }
                        continue;
                    }
					// Consumes the Box12 children here; each Amount fills a column built from its
					// trimmed Code, e.g. Code " D " fills Box12D. The later checks in this pass
					// then see the Box12 end tag, which none of them acts on.
					if(xmlr.Name == "Box12" && xmlr.NodeType == XmlNodeType.Element && !xmlr.IsEmptyElement)
					{
						while(xmlr.Read())
						{
							if(xmlr.Name == "Box12" && xmlr.NodeType == XmlNodeType.EndElement)
							{
								break;
							}
							if(xmlr.Name == "Amount" && xmlr.NodeType == XmlNodeType.Element)
							{
								try
								{
									((DataRow)currentrows[curtable.TableName])["Box12" + xmlr["Code"].Trim()]=xmlr["Value"];
								}
								catch(Exception exc)
								{
									MagDataSet.WriteIfLogging("Error getting Box 12 Value: " +  exc.Message);
								}
							}
						}
					}
					
					// Only the self-closing form is read: Number is trimmed and uppercased onto
					// "Box", e.g. Number "1a" fills column Box1A.
					if(xmlr.Name == "Box1099" && xmlr.NodeType == XmlNodeType.Element && xmlr.IsEmptyElement)
					{
						try
						{
							((DataRow)currentrows[curtable.TableName])["Box" + xmlr["Number"].Trim().ToUpper()]=xmlr["Value"];
						}
						catch(Exception exc)
						{
							MagDataSet.WriteIfLogging("Error getting Box1099 Value: " +  exc.Message);
						}
					}
					
					// Each DailyTaxLiability child becomes a Company941ScheduleB row with the
					// CompanyID of the current table's current row, the parent's Month, the
					// child's Day and the amount from Value; these rows bypass the stack.
					if(xmlr.Name=="ScheduleB" && xmlr.NodeType==XmlNodeType.Element)
					{
						String curmonth = xmlr.GetAttribute("Month");
						if(!xmlr.IsEmptyElement)
						{
							while(xmlr.Read())
							{
								if(xmlr.Name == "ScheduleB" && xmlr.NodeType == XmlNodeType.EndElement)
								{
									break;
								}
								if(xmlr.Name == "DailyTaxLiability" && xmlr.NodeType == XmlNodeType.Element)
								{
									try
									{
										DataRow newrow = mds.Company941ScheduleB.NewRow();
										newrow["CompanyID"] = ((DataRow)currentrows[curtable.TableName])["CompanyID"];
										newrow["Month"] = curmonth;
										newrow["Day"] = xmlr.GetAttribute("Day");
										newrow["DailyTaxLiability"] = xmlr.GetAttribute("Value");
										mds.Company941ScheduleB.AddRow(newrow);
									}
									catch(Exception exc)
									{
										MagDataSet.WriteIfLogging("Error getting DailyTaxLiability Value: " +  exc.Message);
									}
									
								}
							}
						}
					}
					
					// A start element naming a mapped table opens a new row. Self-closing elements
					// other than EParameter enter this branch yet create no row and push nothing,
					// so no end tag needs a pop.
					if(tables.Contains(xmlr.Name) && xmlr.NodeType == XmlNodeType.Element)
					{

						//this needs to be here so that we can handle an empty EParameter and not go into a blank mode where all the nodes are missed
						if (!xmlr.IsEmptyElement || xmlr.Name == @"EParameter")
						{
							// Parent key columns are captured before the switch so matching key
							// names can be copied from the parent's current row.
							DataColumn[] parentpkcols = curtable.PrimaryKey;
							stack.Push(curtable);
							// The element's table becomes current; the previous table waits on the
							// stack until this element's end tag.
							curtable = (DataTableEx)mds.Tables[tables[xmlr.Name].ToString()];
							curtable.dohash = true;

							// The row stays detached until AddRow below, after keys and attributes
							// are set.
							DataRow newrow = curtable.NewRow();
							// Each key column is filled from a parent key column of the same name
							// if there is one, else from the element's attribute of that name.
							// Example: nested directly under a table whose key includes CompanyID,
							// the new row inherits that CompanyID even without the attribute.
							foreach(DataColumn keycol in curtable.PrimaryKey)
							{
								string value;
								foreach(DataColumn pkcol in parentpkcols)
								{
									if(pkcol.ColumnName == keycol.ColumnName)
									{
										try
										{
											// A missing parent row or column throws here; the
											// empty catch leaves the key null so the attribute
											// fallback below runs.
											DataRow parentcurrentrow = (DataRow)currentrows[pkcol.Table.TableName];
											newrow[keycol.ColumnName] = parentcurrentrow[pkcol.ColumnName];
											break;
										}
										catch(Exception)
										{
										}
									}
								}
								// A missing attribute becomes an empty string without being
								// counted; only an exception in this block adds to missingpk.
								if(newrow[keycol.ColumnName]==System.DBNull.Value)
								{
									value = string.Empty;
									try
									{
										value = xmlr.GetAttribute(keycol.ColumnName);
										if(value==null)
										{
											value = "";
										}
										// A ParameterName key is read from the Name attribute, and
										// the Value attribute fills ParameterValue alongside it.
										if(keycol.ColumnName == @"ParameterName")
										{
											value = xmlr.GetAttribute(@"Name");
											newrow[@"ParameterValue"] = xmlr.GetAttribute(@"Value");
										}
				
										newrow[keycol.ColumnName]=value;
									}
									catch
									{
										newrow[keycol.ColumnName]="";
										missingpk++;
									}
								}
							}
	
							// Listed extra attributes are copied after the keys; a failed copy is
							// ignored.
							if(nonkeyattributes.Contains(curtable.TableName))
							{
								
								foreach(string attr in (ArrayList)nonkeyattributes[curtable.TableName])
								{
									try
									{
										newrow[attr] = xmlr[attr];
									}
									catch(Exception){}
								}
							}
							
							try
							{
								// When GetUpdateRows finds rows for this key, a key column to
								// rename is chosen: one whose first half of name appears in the
								// table name, ignoring case. Example: CompanyID has 9 characters,
								// so "Comp" is searched for and found in "companyinfo". If several
								// match, the last one wins.
								if(curtable.GetUpdateRows(newrow).Length>0)
								{
									string fixable = null;
									string pkeys = null;
									foreach(DataColumn pkcol in newrow.Table.PrimaryKey)
									{
										string curname = pkcol.ColumnName;
										pkeys = pkeys + curname + ",";
										if(newrow.Table.TableName.ToLower().IndexOf(curname.Substring(0,curname.Length/2).ToLower())!=-1)
										{
											fixable = curname;
										}
									}
									if(fixable==null)
									{
										MagDataSet.WriteIfLogging("Error adding row to table " + curtable.TableName + 
											" because a row with the same primary keys was already present.  Primary keys were: " +
											pkeys);
										// With no renamable column the row is dropped and continue
										// moves on to the next node.
										continue;
									}
									// Appends "+" until the key is unique, e.g. 12 becomes 12+,
									// then 12++ if 12+ also exists.
									do
									{
										newrow[fixable] = newrow[fixable]?.ToString() + "+";
									}while(curtable.GetUpdateRows(newrow).Length>0);
									MagDataSet.WriteIfLogging("A duplicate row was found for table " + curtable.TableName + 
										", so its " + fixable + 
										" was autogenerated to become " + newrow[fixable]?.ToString() + 
										" in a successful attempt to make it unique.");
								}
								// The new row becomes its table's current row, so following field
								// nodes and child elements write to it or inherit from it.
								curtable.AddRow(newrow);
								if(currentrows.Contains(curtable.TableName))
								{
									currentrows[curtable.TableName]=newrow;
								}
								else
								{
									currentrows.Add(curtable.TableName,newrow);
								}
							}
							catch(Exception exc)
							{
								MagDataSet.WriteIfLogging("Error Adding Row to table '" + curtable.TableName + "' : " + exc.Message);
							}

							// A self-closing EParameter has no end tag, so its table is popped as
							// soon as its one row is added.
							if (xmlr.IsEmptyElement && xmlr.Name == @"EParameter")
							{
								curtable = (DataTableEx)stack.Pop();
							}
						}
					}
					else if(curtable.TableName == "Company940Info" && xmlr.Name == "SutaState" && xmlr.NodeType == XmlNodeType.Element)
                    {
                        // Rates are fetched only while the cache is empty; a state repeated in the
                        // response makes Add throw, which the outer catch turns into the end of
                        // reading.
                        if(dRates.Count == 0)
                        {
                            Form94xWebService webService = new Form94xWebService();
                            var pswd = "<service-password>";
                            //We query by end of year because only end of year rates can be accounted for, and we don't know what year the user is processing.
                            var rates = webService.GetReductionRates(pswd, new DateTime(DateTime.Now.Year-1, 12, 31));
                            foreach(var rate in rates)
                            {
                                dRates.Add(rate.State, rate.ReductionRate);
                            }
                        }
                        //we do this because xmlr.IsEmptyElement is not reliable with our odd xml
                        var tableName = "Company940StateCreditReductions";
                        // Same steps as for a mapped element, but always targeting
                        // Company940StateCreditReductions, and run for self-closing SutaState
                        // elements too.
                        DataColumn[] parentpkcols = curtable.PrimaryKey;
                        stack.Push(curtable);
                        curtable = (DataTableEx)mds.Tables[tableName];
                        curtable.dohash = true;
                        
                        DataRow newrow = curtable.NewRow();
                        foreach (DataColumn keycol in curtable.PrimaryKey)
                        {
                            string value;
                            foreach (DataColumn pkcol in parentpkcols)
                            {
                                if (pkcol.ColumnName == keycol.ColumnName)
                                {
                                    try
                                    {
                                        DataRow parentcurrentrow = (DataRow)currentrows[pkcol.Table.TableName];
                                        newrow[keycol.ColumnName] = parentcurrentrow[pkcol.ColumnName];
                                        break;
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                            if (newrow[keycol.ColumnName] == System.DBNull.Value)
                            {
                                value = string.Empty;
                                try
                                {
                                    value = xmlr.GetAttribute(keycol.ColumnName);
                                    if (value == null)
                                    {
                                        value = "";
                                    }
                                    if (keycol.ColumnName == @"ParameterName")
                                    {
                                        value = xmlr.GetAttribute(@"Name");
                                        newrow[@"ParameterValue"] = xmlr.GetAttribute(@"Value");
                                    }
                                    // The State key also looks up its rate, storing 0 when the
                                    // state is not in the cache.
                                    if (keycol.ColumnName == "State")
                                    {
                                        newrow["ReductionRate"] = dRates.ContainsKey(value) ? dRates[value] : default(decimal);
                                    }
                                    newrow[keycol.ColumnName] = value;
                                }
                                catch
                                {
                                    newrow[keycol.ColumnName] = "";
                                    missingpk++;
                                }
                            }
                        }
                        //this is just a stop gap measure. we could do each type num node as its own db set, but since we are occurring at 
                        //least one type of these empty attributes on the empty node, we need to set these amounts to 0
                        if (xmlr.IsEmptyElement && xmlr.Name != @"EParameter")
                        {
                            newrow["FutaTaxableWages"] = 0;
                            newrow["CreditReduction"] = 0;
                        }

                        if (nonkeyattributes.Contains(curtable.TableName))
                        {

                            foreach (string attr in (ArrayList)nonkeyattributes[curtable.TableName])
                            {
                                try
                                {
                                    newrow[attr] = xmlr[attr];
                                }
                                catch (Exception) { }
                            }
                        }

                        try
                        {
                            // Duplicate handling matches the mapped-element branch above.
                            if (curtable.GetUpdateRows(newrow).Length > 0)
                            {
                                string fixable = null;
                                string pkeys = null;
                                foreach (DataColumn pkcol in newrow.Table.PrimaryKey)
                                {
                                    string curname = pkcol.ColumnName;
                                    pkeys = pkeys + curname + ",";
                                    if (newrow.Table.TableName.ToLower().IndexOf(curname.Substring(0, curname.Length / 2).ToLower()) != -1)
                                    {
                                        fixable = curname;
                                    }
                                }
                                if (fixable == null)
                                {
                                    MagDataSet.WriteIfLogging("Error adding row to table " + curtable.TableName +
                                        " because a row with the same primary keys was already present.  Primary keys were: " +
                                        pkeys);
                                    continue;
                                }
                                do
                                {
                                    newrow[fixable] = newrow[fixable]?.ToString() + "+";
                                } while (curtable.GetUpdateRows(newrow).Length > 0);
                                MagDataSet.WriteIfLogging("A duplicate row was found for table " + curtable.TableName +
                                    ", so its " + fixable +
                                    " was autogenerated to become " + newrow[fixable]?.ToString() +
                                    " in a successful attempt to make it unique.");
                            }
                            curtable.AddRow(newrow);
                            if (currentrows.Contains(curtable.TableName))
                            {
                                currentrows[curtable.TableName] = newrow;
                            }
                            else
                            {
                                currentrows.Add(curtable.TableName, newrow);
                            }
                        }
                        catch (Exception exc)
                        {
                            MagDataSet.WriteIfLogging("Error Adding Row to table '" + curtable.TableName + "' : " + exc.Message);
                        }

                        if (xmlr.IsEmptyElement && xmlr.Name == @"EParameter")
                        {
                            curtable = (DataTableEx)stack.Pop();
                        }
                        // A self-closing SutaState has no end tag, so the credit reduction table
                        // is popped right away; non-empty ones are popped by the end-tag check
                        // below.
                        if (curtable.TableName == "Company940StateCreditReductions" && xmlr.Name == "SutaState" && xmlr.IsEmptyElement)
                        {
                            curtable = (DataTableEx)stack.Pop();
                        }
                    }
                    //this is for the final closing tag of our odd Credit's Reduction node
					else
                    {
                        // Pops back to Company940Info at a SutaState end tag; SutaState is not in
                        // the tables map, so the next check does not pop a second time.
                        if(curtable.TableName == "Company940StateCreditReductions" && xmlr.Name == "SutaState" && xmlr.NodeType == XmlNodeType.EndElement)
                        {
                            curtable = (DataTableEx)stack.Pop();
                        }
                        // An end tag of a mapped element closes its table and restores the parent
                        // pushed at the start tag.
                        if (tables.Contains(xmlr.Name) && xmlr.NodeType == XmlNodeType.EndElement)
						{
							curtable = (DataTableEx)stack.Pop();
						}
						// Text, comments, CDATA and other node kinds reaching this point are only
						// logged, never stored.
						if(xmlr.NodeType!=XmlNodeType.Whitespace && xmlr.NodeType!=XmlNodeType.Element  && xmlr.NodeType != XmlNodeType.EndElement && xmlr.NodeType != XmlNodeType.XmlDeclaration )
						{
							MagDataSet.WriteIfLogging(@"There was an unexpected NodeType in the Xml.  NodeType - '" + xmlr.NodeType.ToString() + @"' NodeName - '" + xmlr.Name + @"' NodeValue - '" + xmlr.Value + @"'.");
						}
                    }
				}
			}
			catch (Exception exc)
			{
				MagDataSet.WriteIfLogging("Error reading the Xml file, so reading stopped: " + exc.Message);
			}
			// Any exception that escapes the loop is logged and stops reading. The rows loaded so far
			// are still returned, and the log is still closed.
			MagDataSet.WriteIfLogging("We had " + missingpk.ToString() + " missing/blank primary keys (for speed purposes)");
			// Closes the shared log writer once reading is done, whether the loop finished or
			// stopped early.
			if(MagDataSet.logwriter!=null)
			{
				MagDataSet.logwriter.Close();
			}
			return mds;
		}
		
		/// <summary>
		/// Hashtable.Add throws on a repeated key, so each element name may appear only once.
		/// Several names differ from their tables, e.g. Client fills Company941ScheduleR.
		/// </summary>
		private void InitializeTablesHash()
		{
			tables = new Hashtable();
			tables.Add("Company","CompanyInfo");
			tables.Add("Employee","EmployeeInfo");
			tables.Add("Suta","EmployeeSutaInfo");
			tables.Add("StateOther","EmployeeStateOtherInfo");
			tables.Add("StateW2","EmployeeStateW2Info");
			tables.Add("LocalW2","EmployeeLocalW2Info");
            tables.Add("LocalOther", "EmployeeLocalOtherInfo");
            tables.Add("1095C", "Employee1095CInfo");
			tables.Add("CompanyStateW2Info","CompanyStateW2Info");
			tables.Add("CompanyLocalW2Info","CompanyLocalW2Info");
			tables.Add("TaxDeposit","PayrollTaxDeposits");
			tables.Add("CompanySutaInfo","CompanySutaInfo");
			tables.Add("CompanyFederalW2Info","CompanyFederalW2Info");
			tables.Add("CompanyCanadaInfo","CompanyCanadaInfo");
			tables.Add("CompanyNewHireInfo","CompanyNewHireInfo");
			tables.Add("FederalW2","EmployeeFederalW2Info");
			tables.Add("Canada","EmployeeCanadaInfo");
			tables.Add("Vendor","VendorInfo");
			tables.Add("Company1099Info","Company1099Info");
			tables.Add("CompanyContribution401kInfo","CompanyContribution401kInfo");
			tables.Add("Contribution401k","EmployeeContribution401kInfo");
			tables.Add("OtherDeduction","EmployeeOtherDeductionInfo");
			tables.Add("ChildSupport","EmployeeChildSupportInfo");
			tables.Add("CompanyChildSupportInfo","CompanyChildSupportInfo");
			tables.Add("Form1099","Vendor1099Info");
			tables.Add("Company941Info","Company941Info");
			tables.Add("Company940Info","Company940Info");
            tables.Add("Company945Info", "Company945Info");
            tables.Add("Company1094CInfo", "Company1094CInfo");
            tables.Add("Company1094COtherALEMember", "Company1094COtherALEInfo");
            // These elements fill the same table as the SutaState elements handled under
            // Company940Info.
            tables.Add("Company940StateCreditReduction", "Company940StateCreditReductions");
			tables.Add("CanadaROE","EmployeeCanadaROEInfo");
			tables.Add("Dependent","EmployeeDependentInfo");
            tables.Add("Dependent1095C", "EmployeeDependent1095CInfo");
            tables.Add("Insurance", "EmployeeInsuranceInfo");
			tables.Add("CompanySSNVInfo","CompanySSNVInfo");
			tables.Add("Worksite","CompanyWorksiteInfo");
			tables.Add("CompanyWorkersCompensationInfo","CompanyWorkersCompensationInfo");
			tables.Add("CurrentEmploymentStatistics","CompanyCurrentEmploymentStatisticsInfo");
			tables.Add("Company8027Info","Company8027Info");
			tables.Add("OtherInformation","EmployeeCanadaOtherInfo");
			tables.Add("Client","Company941ScheduleR");
			tables.Add("Payment","PaymentInfo");
			tables.Add("PaymentHistory","PaymentHistoryInfo");
			tables.Add("Liability","LiabilityInfo");
			tables.Add("LiabilityDetail","LiabilityDetailInfo");
			// EParameter is the one mapped element that creates a row even when self-closing.
			tables.Add("EParameter","CompanyEParameterInfo");
            tables.Add("EncryptedField","CompanyEncryptedFieldInfo");
            tables.Add( "Total", "TotalInfo" );
		}
		
		/// <summary>
		/// A table not listed here gets only its key attributes and any later field nodes.
		/// </summary>
		private void InitializeNonKeyAttributesHash()
		{
			nonkeyattributes = new Hashtable();
			ArrayList curlist = new ArrayList();
			curlist.Add("IsSubmitter");
            nonkeyattributes.Add("CompanyInfo", curlist);
			curlist = new ArrayList();
			curlist.Add("DataType");
			nonkeyattributes.Add("CompanyEParameterInfo",curlist);
			curlist = new ArrayList();
			curlist.Add("SubjectWages");
			curlist.Add("OneBankingDayIndicator");
			nonkeyattributes.Add("LiabilityInfo",curlist);
		}
	}
}
