/*
 * Collects what an activity declares into three lists (inputs, outputs and filters) and hands back
 * a builder for each new element, which writes its settings onto the stored element.
 * AddCorellatedData designs another type into this same designer, so its declarations follow those
 * already made.
 */
using System;
using System.Collections.Generic;

namespace Pellelix.QuickIntegrationKit.Framework.Core
{
	/// <summary>
	/// Keeps what an activity declares, in the order declared, so the host can read it back.
	/// </summary>
	public class PellelixDesigner : IPellelixDesigner
	{
		private readonly List<PellelixInput> _inputs = new List<PellelixInput>();

		private readonly List<PellelixOutput> _outputs = new List<PellelixOutput>();

		private readonly List<PellelixFilter> _filters = new List<PellelixFilter>();

		/// <summary>
		/// Made once in the constructor from _outputs; the tests read outputs added after
		/// construction through it.
		/// </summary>
		private readonly PellelixOutputCollection _outputCollection;

		public PellelixDesigner()
		{
			_outputCollection = new PellelixOutputCollection(_outputs);
		}

		public IList<PellelixInput> Inputs
		{
			// AsReadOnly wraps the live list, so readers see later additions but can only add
			// through AddInput.
			get { return _inputs.AsReadOnly(); }
		}

		public PellelixOutputCollection Outputs
		{
			get { return _outputCollection; }
		}

		public IList<PellelixFilter> Filters
		{
			get { return _filters.AsReadOnly(); }
		}

		public IPellelixInput AddInput(string name)
		{
			var input = new PellelixInput(name);
			_inputs.Add(input);
			// The input is stored before the builder returns, so a bare AddInput("Query") with
			// nothing chained is still listed.
			return new PellelixInputBuilder(input);
		}

		public IPellelixOutput AddOutput(string name)
		{
			var output = new PellelixOutput(name);
			_outputs.Add(output);
			// RuleTests expect WithFilter on the returned output to add a filter to this
			// designer's Filters.
			return new PellelixOutputBuilder(this, output);
		}

		public IPellelixFilter AddFilter(string name)
		{
			var filter = new PellelixFilter(name);
			_filters.Add(filter);
			return new PellelixFilterBuilder(filter);
		}

		public void AddCorellatedData(Type type)
		{
			// Nothing here checks whether the type was already added.
			new PellelixObject(type).Design(this);
		}
	}
}
