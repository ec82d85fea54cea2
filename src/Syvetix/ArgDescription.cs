using System;

namespace Syvetix
{
	/// <summary>
	/// One argument an integration wants, as the host shows it to the user.
	/// </summary>
	public class ArgDescription
	{
		public readonly string Name;
		public readonly Type Type;
		public readonly string Description;

		public ArgDescription(string name, Type type, string description)
		{
			Name = name;
			Type = type;
			Description = description;
		}
	}
}
