using System;
using System.Collections;
using System.Data;

namespace Syvetix
{
	/// <summary>
	/// A DataTable that, while dohash is set, files each added row under its primary-key values,
	/// so a row with the same keys can be found before it is added.
	/// </summary>
	public class DataTableEx : DataTable
	{
		public bool dohash;
		private Hashtable hash = new Hashtable();

		public DataTableEx()
		{
		}

		public DataTableEx(string tableName) : base(tableName)
		{
		}

		/// <summary>
		/// Adds the row to Rows and, while dohash is set, to the hash.
		/// </summary>
		public void AddRow(DataRow row)
		{
			Rows.Add(row);
			if(dohash)
			{
				hash[KeyOf(row)] = row;
			}
		}

		/// <summary>
		/// Returns the hashed rows whose primary-key values equal row's, or an empty array.
		/// </summary>
		public DataRow[] GetUpdateRows(DataRow row)
		{
			DataRow found = (DataRow)hash[KeyOf(row)];
			return found == null ? new DataRow[0] : new DataRow[] { found };
		}

		/// <summary>
		/// Joins the primary-key values with a character that XML text cannot hold.
		/// </summary>
		private string KeyOf(DataRow row)
		{
			string key = string.Empty;
			foreach(DataColumn col in PrimaryKey)
			{
				key += row[col].ToString() + "\u0001";
			}
			return key;
		}
	}
}
