// Stand-in for the host program that runs activities, which is not part of this project. It does
// the host's part and no more: finds the activities in this assembly, designs each into a
// PellelixDesigner and prints the design, then runs it with the Name=value command-line arguments
// as its inputs and prints what it publishes.
using System;
using System.Collections;
using System.Collections.Generic;
using Pellelix.QuickIntegrationKit;
using Pellelix.QuickIntegrationKit.Framework.Core;

namespace Example
{
	public enum Greeting
	{
		Hello,
		Goodbye
	}

	[PellelixData]
	public class Letter
	{
		[PellelixOutput(Description = "A letter of the name")]
		public string Character { get; set; }

		[PellelixOutput(Description = "Its place in the name, from 1")]
		public int Position { get; set; }
	}

	[PellelixObject(Name = "Greeter", Description = "Greets a name a number of times and spells it")]
	public class Greeter
	{
		[PellelixInput(Default = "World")]
		public string Name { get; set; } = "World";

		[PellelixInput(Default = 1)]
		public int Count { get; set; } = 1;

		[PellelixInput(Default = Greeting.Hello)]
		public Greeting Greeting { get; set; }

		[PellelixOutput(Description = "The greetings")]
		public string Message { get; private set; }

		[PellelixOutput(Description = "Letters in the name")]
		public int Length { get; private set; }

		[PellelixOutput]
		public List<Letter> Letters { get; private set; }

		[PellelixMethod]
		public void Greet()
		{
			var greetings = new List<string>();
			for (int i = 0; i < Count; i++)
			{
				greetings.Add(Greeting + ", " + Name + "!");
			}
			Message = String.Join(" ", greetings);
			Length = Name.Length;
			Letters = new List<Letter>();
			for (int i = 0; i < Name.Length; i++)
			{
				Letters.Add(new Letter { Character = Name[i].ToString(), Position = i + 1 });
			}
		}
	}

	public class Program : IPellelixRequest, IPellelixResponse
	{
		private readonly StandardInputCollection _inputs = new StandardInputCollection();

		public IInputCollection Inputs
		{
			get { return _inputs; }
		}

		public static int Main(string[] args)
		{
			var host = new Program();
			foreach (string arg in args)
			{
				int split = arg.IndexOf('=');
				if (split < 0)
				{
					Console.Error.WriteLine("Each argument is an input, Name=value: " + arg);
					return 1;
				}
				host._inputs.Add(arg.Substring(0, split), arg.Substring(split + 1));
			}

			foreach (PellelixObjectType objectType in QikFramework.GetObjectTypes(typeof(Program).Assembly.GetTypes()))
			{
				Console.WriteLine("{0}: {1}", objectType.Name, objectType.Description);
				var designer = new PellelixDesigner();
				QikFramework.MakeInternalPellelixObject(objectType).Design(designer);
				foreach (PellelixInput input in designer.Inputs)
				{
					Console.WriteLine("  input {0}: default '{1}', browser {2}{3}", input.Name, input.DefaultValue,
						input.BrowserStyle, input.Options.Count > 0 ? ", options " + String.Join(", ", input.Options) : "");
				}
				foreach (PellelixOutput output in designer.Outputs)
				{
					Console.WriteLine("  output {0}: {1}", output.Name, output.OutputType);
				}

				Console.WriteLine("Run:");
				try
				{
					QikFramework.MakeInternalPellelixObject(objectType).Execute(host, host);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine(new PellelixObjectException(e).Message);
					return 1;
				}
			}
			return 0;
		}

		/// <summary>
		/// A correlated value, published without a name: its own outputs are read and printed.
		/// </summary>
		public void Publish(object value)
		{
			QikFramework.MakePellelixObject(value).Execute(this, this);
		}

		public void Publish(string name, object value)
		{
			Console.WriteLine("  {0} = {1}", name, value);
		}

		public void PublishRange(IEnumerable values)
		{
			foreach (object value in values)
			{
				Publish(value);
			}
		}

		public void PublishRange(string name, IEnumerable values)
		{
			foreach (object value in values)
			{
				Publish(name, value);
			}
		}

		/// <summary>
		/// A console run sets no filters.
		/// </summary>
		public IPellelixResponse WithFiltering()
		{
			return this;
		}
	}
}
