/*
 * Test activities. SampleActivity uses each kind of attribute: configuration, inputs with several
 * browser kinds, a filter, and scalar, array, list and correlated outputs. SampleMonitor is a
 * monitor, and DynamicActivity declares and publishes itself through IPellelixObject. Malformed
 * breaks three rules at once, so validation can be checked.
 */
using System;
using System.Collections.Generic;

namespace Pellelix.QuickIntegrationKit.Tests
{
	public enum Colour
	{
		Red,
		Green,
		Blue
	}

	[PellelixData]
	public class Settings
	{
		[PellelixInput]
		public string Host { get; set; }
	}

	[PellelixData]
	public class Line
	{
		[PellelixOutput(Description = "The text")]
		public string Text { get; set; }

		[PellelixOutput]
		public int Length
		{
			get { return Text.Length; }
		}
	}

	[PellelixObject(Name = "Sample", Description = "Repeats a word")]
	public class SampleActivity
	{
		[PellelixConfiguration]
		public Settings Settings { get; set; }

		/// <summary>
		/// The default is the int 2; the design test expects it as the text "2".
		/// </summary>
		[PellelixInput(Default = 2)]
		public int Count { get; set; }

		[PellelixInput(PasswordProtected = true, Optional = true)]
		public string Secret { get; set; }

		[PellelixInput]
		public Colour Colour { get; set; }

		/// <summary>
		/// Split on the comma and trimmed, this gives the options "hi" and "bye".
		/// </summary>
		[PellelixInput(Options = "hi, bye")]
		public string Word { get; set; }

		[PellelixInput]
		public bool Loud { get; set; }

		[PellelixInput]
		public DateTime When { get; set; }

		/// <summary>
		/// The attribute's Name replaces the property name, so the filter is declared as State.
		/// </summary>
		[PellelixFilter(Name = "State", Options = "open,closed", Relations = Relation.EqualTo | Relation.NotEqualTo)]
		public string Status
		{
			get { return "open"; }
		}

		/// <summary>
		/// Published as Total, not Written.
		/// </summary>
		[PellelixOutput(Name = "Total", Description = "Words written")]
		public int Written { get; private set; }

		[PellelixOutput]
		public string Summary { get; private set; }

		[PellelixOutput]
		public string[] Words { get; private set; }

		[PellelixOutput]
		public List<Line> Lines { get; private set; }

		[PellelixOutput]
		public Line Last { get; private set; }

		[PellelixMethod]
		public void Run()
		{
			Written = Count;
			Summary = Settings.Host + " " + Colour + " " + Loud + " " + When.Year;
			Words = new string[Count];
			Lines = new List<Line>();
			for (int i = 0; i < Count; i++)
			{
				Words[i] = Word;
				// Word must have at least Count characters: Word "hi" with Count 2 gives "h" and
				// then "hi".
				Lines.Add(new Line { Text = Word.Substring(0, i + 1) });
			}
			// Needs Count of at least 1; with Count 2, Last is the "hi" line.
			Last = Lines[Count - 1];
		}
	}

	[PellelixObject]
	[PellelixMonitor(Interval = 1)]
	public class SampleMonitor
	{
		[PellelixInput]
		public string Word { get; set; }

		[PellelixOutput]
		public string Seen { get; private set; }

		[PellelixMethod]
		public void Run()
		{
			Seen = Word;
		}
	}

	[PellelixObject]
	public class DynamicActivity : IPellelixObject
	{
		public void Design(IPellelixDesigner designer)
		{
			designer.AddInput("Query").NotRequired();
			designer.AddOutput("Rows").AsNumber();
			// Line's outputs follow Rows, giving Rows, Text, Length.
			designer.AddCorellatedData(typeof(Line));
		}

		public void Execute(IPellelixRequest request, IPellelixResponse response)
		{
			// With Query "abc" this publishes Rows=3.
			response.Publish("Rows", request.Inputs["Query"].AsString().Length);
			response.Publish(new Line { Text = "q" });
		}
	}

	/// <summary>
	/// Has no zero-argument constructor, an input with no setter and a method that takes a
	/// parameter: the three problems the validation test expects.
	/// </summary>
	public class Malformed
	{
		public Malformed(int seed)
		{
		}

		[PellelixInput]
		public string Unsettable
		{
			get { return ""; }
		}

		[PellelixMethod]
		public void Run(int times)
		{
		}
	}
}
