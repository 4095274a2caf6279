/*
 * Drives the sample activities through QikFramework with RecordingRequest and RecordingResponse.
 * It checks discovery, validation, design, execution, conversion errors, monitor timing, input
 * lookup and exception messages. Make builds the object type first and then the runnable object
 * from it.
 */
using System;
using System.Linq;
using Pellelix.QuickIntegrationKit.Framework.Core;
using Xunit;

namespace Pellelix.QuickIntegrationKit.Tests
{
	public class JobTests
	{
		private static IInternalPellelixObject Make(Type type)
		{
			return QikFramework.MakeInternalPellelixObject(QikFramework.MakePellelixObjectType(type));
		}

		[Fact]
		public void DiscoveryListsTheMarkedClassesWithTheirAttributes()
		{
			// Line and string carry no [PellelixObject], so only two types are expected, in the
			// order given. SampleMonitor keeps its class name because its attribute gives none.
			var types = QikFramework.GetObjectTypes(new[] { typeof(SampleActivity), typeof(Line), typeof(string), typeof(SampleMonitor) });

			Assert.Equal(new[] { "Sample", "SampleMonitor" }, types.Select(t => t.Name));
			Assert.Equal("Repeats a word", types[0].Description);
			Assert.False(types[0].IsMonitor);
			Assert.True(types[1].IsMonitor);
			Assert.Equal(1, types[1].MonitorInterval);
		}

		[Fact]
		public void ValidationNamesEachProblemOfAMalformedClass()
		{
			// All three problems are expected in one exception's message, not only the first.
			var e = Assert.Throws<InvalidServiceException>(() => Make(typeof(Malformed)));

			Assert.Contains("should have a public zero-argument constructor", e.Message);
			Assert.Contains("Run(Int32) should not take any parameters", e.Message);
			Assert.Contains("Unsettable should have a public set method", e.Message);
		}

		[Fact]
		public void DesignDeclaresInputsOutputsAndFilters()
		{
			var designer = new PellelixDesigner();
			Make(typeof(SampleActivity)).Design(designer);

			var inputs = designer.Inputs;
			// Host, the Settings input, is not among the declared inputs; the rest follow the
			// order in which the properties are declared.
			Assert.Equal(new[] { "Count", "Secret", "Colour", "Word", "Loud", "When" }, inputs.Select(i => i.Name));
			Assert.Equal("2", inputs[0].DefaultValue);
			Assert.Equal(BrowserStyle.None, inputs[0].BrowserStyle);
			Assert.False(inputs[0].PasswordProtected || inputs[0].Optional);
			Assert.True(inputs[1].PasswordProtected && inputs[1].Optional);
			Assert.Equal(BrowserStyle.List, inputs[2].BrowserStyle);
			Assert.Equal(new[] { "Red", "Green", "Blue" }, inputs[2].Options);
			Assert.Equal(BrowserStyle.List, inputs[3].BrowserStyle);
			Assert.Equal(new[] { "hi", "bye" }, inputs[3].Options);
			Assert.Equal(BrowserStyle.Boolean, inputs[4].BrowserStyle);
			Assert.Equal(BrowserStyle.DateTime, inputs[5].BrowserStyle);

			var outputs = designer.Outputs;
			// Lines (a List<Line>) and Last (a Line) both carry Line's outputs, so Text and Length
			// each appear twice. Words, a string array, is a single output.
			Assert.Equal(new[] { "Total", "Summary", "Words", "Text", "Length", "Text", "Length" }, outputs.Select(o => o.Name));
			Assert.Equal(OutputType.Number, outputs.Find("Total").OutputType);
			Assert.Equal("Words written", outputs.Find("Total").Description);
			// A string array is typed by its element, so it is String.
			Assert.Equal(OutputType.String, outputs.Find("Words").OutputType);
			Assert.Equal("The text", outputs.Find("Text").Description);
			Assert.Equal(OutputType.Number, outputs.Find("Length").OutputType);

			var filter = Assert.Single(designer.Filters);
			Assert.Equal("State", filter.Name);
			Assert.Equal(Relation.EqualTo | Relation.NotEqualTo, filter.Relations);
			Assert.Equal(BrowserStyle.List, filter.BrowserStyle);
			Assert.Equal(new[] { "open", "closed" }, filter.Options);
		}

		[Fact]
		public void DynamicObjectDesignsAndPublishesItself()
		{
			var activity = Make(typeof(DynamicActivity));
			var designer = new PellelixDesigner();
			var response = new RecordingResponse();

			activity.Design(designer);
			activity.Execute(new RecordingRequest("Query", "abc"), response);

			Assert.True(Assert.Single(designer.Inputs).Optional);
			Assert.Equal(new[] { "Rows", "Text", "Length" }, designer.Outputs.Select(o => o.Name));
			Assert.Equal(OutputType.Number, designer.Outputs.Find("Rows").OutputType);
			// "abc".Length gives Rows=3. The Line published without a name is turned by
			// RecordingResponse into its own outputs, Text=q and Length=1.
			Assert.Equal(new[] { "Rows=3", "Text=q", "Length=1" }, response.Published);
		}

		[Fact]
		public void ExecutionSetsInputsAndConfigurationRunsMethodsAndPublishesOutputs()
		{
			var request = new RecordingRequest("Host", "example", "Count", "2", "Colour", "Blue", "Word", "hi",
				"Loud", "true", "When", "2026-12-13");
			var response = new RecordingResponse();

			Make(typeof(SampleActivity)).Execute(request, response);

			// Words publishes once per element. Lines gives the "h" and "hi" lines, and Last
			// repeats the "hi" line. Blue is read by member name, and "true" prints as True.
			Assert.Equal(new[]
			{
				"Total=2", "Summary=example Blue True 2026", "Words=hi", "Words=hi",
				"Text=h", "Length=1", "Text=hi", "Length=2", "Text=hi", "Length=2"
			}, response.Published);
		}

		[Fact]
		public void AnInputThatDoesNotConvertIsNamedInTheError()
		{
			var e = Assert.Throws<ApplicationException>(
				() => Make(typeof(SampleActivity)).Execute(new RecordingRequest("Count", "abc"), new RecordingResponse()));

			// The prefix names the failing input; the converter's reason follows it.
			Assert.StartsWith("Failed to set input 'Count'. Reason: ", e.Message);
		}

		[Fact]
		public void MonitorRunsAtOnceThenNotBeforeItsIntervalKeepingItsInputs()
		{
			var monitor = Make(typeof(SampleMonitor));
			var first = new RecordingResponse();
			var second = new RecordingResponse();

			// Expects the second call to wait until the one-second interval has passed. It should
			// still publish the first run's value rather than "two".
			DateTime started = DateTime.UtcNow;
			monitor.Execute(new RecordingRequest("Word", "one"), first);
			Assert.Equal(new[] { "Seen=one" }, first.Published);
			monitor.Execute(new RecordingRequest("Word", "two"), second);

			Assert.True(DateTime.UtcNow - started >= TimeSpan.FromSeconds(1));
			Assert.Equal(new[] { "Seen=one" }, second.Published);
		}

		[Fact]
		public void InputNamesIgnoreCaseAndAMissingInputIsEmpty()
		{
			var inputs = new StandardInputCollection();
			inputs.Add("Host", "example");

			// Lookups ignore case, and a missing name reads as an empty string instead of failing.
			Assert.True(inputs.Contains("HOST"));
			Assert.Equal("example", inputs["host"].AsString());
			Assert.False(inputs.Contains("Port"));
			Assert.Equal("", inputs["Port"].AsString());
		}

		[Fact]
		public void ExceptionMessageListsEachCause()
		{
			var e = new PellelixObjectException(new Exception("A", new Exception("B")));

			// Expects the message of each exception in the inner chain, outer first, joined by
			// spaces after "Cause:".
			Assert.Equal("The Pellelix Integration Framework was unable to process your request. Cause: A B", e.Message);
		}
	}
}
