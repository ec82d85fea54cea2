using System;
using System.Collections;
using System.Windows.Forms;

namespace Syvetix
{
	/// <summary>
	/// What a host calls on an integration: it shows name and the argument descriptions, then
	/// calls Init with the user's arguments and Extract.
	/// </summary>
	public interface IIntegration
	{
		string PackNum { get; }
		string name { get; }
		ArrayList GetArgDescriptions();
		void Init(string[] args);
		MagDataSet Extract(ProgressBar curbar, ProgressBar totbar, Label curlab);
	}
}
