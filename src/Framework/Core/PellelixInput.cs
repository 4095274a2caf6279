/*
 * Holds one declared input's settings as plain properties: a builder writes them and the host
 * reads them back.
 */
using System;
using System.Collections.Generic;

namespace Pellelix.QuickIntegrationKit.Framework.Core
{
	/// <summary>
	/// A declared input, as PellelixInputBuilder writes it.
	/// </summary>
	public class PellelixInput : PellelixDesignElement
	{
		public PellelixInput(string name)
			: base(name)
		{
		}

		public bool PasswordProtected { get; set; }

		public bool Optional { get; set; }

		public BrowserStyle BrowserStyle { get; set; }

		public List<string> Options { get; } = new List<string>();

		/// <summary>
		/// Starts empty rather than null, so an input with no default reads as empty text.
		/// </summary>
		public string DefaultValue { get; set; } = String.Empty;
	}
}
