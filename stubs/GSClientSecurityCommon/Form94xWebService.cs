// A replacement for the client of the maker's 94x forms web service, which can't be had here.
// It answers GetReductionRates from ReductionRates.txt, shipped beside the program.
using System;
using System.Collections;
using System.Globalization;
using System.IO;

namespace GSClientSecurityCommon.Forms94xSecureService
{
	/// <summary>
	/// One state's FUTA credit reduction rate.
	/// </summary>
	public class StateReductionRate
	{
		public string State;
		public decimal ReductionRate;
	}

	public class Form94xWebService
	{
		public Form94xWebService()
		{
		}

		/// <summary>
		/// Returns the rates of the newest year in ReductionRates.txt ("year state rate" lines)
		/// that is not after date's year. Any password is taken.
		/// </summary>
		public StateReductionRate[] GetReductionRates(string password, DateTime date)
		{
			string[] lines = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ReductionRates.txt"));
			int year = 0;
			foreach(string line in lines)
			{
				int lineyear = int.Parse(line.Split(' ')[0]);
				if(lineyear <= date.Year && lineyear > year)
				{
					year = lineyear;
				}
			}
			ArrayList rates = new ArrayList();
			foreach(string line in lines)
			{
				string[] parts = line.Split(' ');
				if(int.Parse(parts[0]) == year)
				{
					StateReductionRate rate = new StateReductionRate();
					rate.State = parts[1];
					rate.ReductionRate = decimal.Parse(parts[2], CultureInfo.InvariantCulture);
					rates.Add(rate);
				}
			}
			return (StateReductionRate[])rates.ToArray(typeof(StateReductionRate));
		}
	}
}
