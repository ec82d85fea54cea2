using System;
using System.Data;
using System.Windows.Forms;
using Syvetix;

namespace XmlSourceExample
{
	/// <summary>
	/// Does the host's part: shows the integration, hands it the command-line arguments, extracts
	/// and prints every row it got back.
	/// </summary>
	class Program
	{
		static void Main(string[] args)
		{
			IIntegration integration = new XmlSourceIntegration();
			Console.WriteLine(integration.name + " (PackNum " + integration.PackNum + ")");
			foreach(ArgDescription arg in integration.GetArgDescriptions())
			{
				Console.WriteLine("argument: " + arg.Name + " (" + arg.Type.Name + "): " + arg.Description);
			}
			integration.Init(args);
			MagDataSet mds = integration.Extract(new ProgressBar(), new ProgressBar(), new Label());
			if(mds == null)
			{
				Console.WriteLine("no data");
				return;
			}
			Console.WriteLine("combined: " + mds.combined);
			foreach(DataTable table in mds.Tables)
			{
				foreach(DataRow row in table.Rows)
				{
					Console.WriteLine(table.TableName + ": " + string.Join(", ", row.ItemArray));
				}
			}
		}
	}
}
