/*
 * Checks three rules: how option text is split, which output type a property type maps to, and
 * which relations and browser a filter receives from its output's type.
 */
using System;
using Pellelix.QuickIntegrationKit.Framework.Core;
using Xunit;

namespace Pellelix.QuickIntegrationKit.Tests
{
	public class RuleTests
	{
		[Fact]
		public void OptionsAreSplitOnCommasAndTrimmed()
		{
			// " a, ,b," is expected to give "a", "", "b". The blank middle entry survives trimming
			// as an empty option, while nothing comes after the trailing comma.
			Assert.Equal(new[] { "a", "", "b" }, QikFramework.GetOptions(new PellelixInputAttribute { Options = " a, ,b," }));
		}

		[Theory]
		[InlineData(typeof(decimal), OutputType.Number)]
		[InlineData(typeof(DateTime), OutputType.DateTime)]
		[InlineData(typeof(bool), OutputType.String)]
		public void OutputTypeFollowsThePropertyType(Type type, OutputType expected)
		{
			// decimal maps to Number and DateTime to DateTime; bool, with no case of its own,
			// falls to String.
			Assert.Equal(expected, PellelixOutputProperty.GetOutputType(type));
		}

		[Theory]
		[InlineData(OutputType.DateTime, Relation.EqualTo | Relation.NotEqualTo | Relation.Before | Relation.After, BrowserStyle.DateTime)]
		[InlineData(OutputType.Number, Relation.EqualTo | Relation.NotEqualTo | Relation.LessThan | Relation.LessThanOrEqualTo
			| Relation.GreaterThan | Relation.GreaterThanOrEqualTo, BrowserStyle.None)]
		[InlineData(OutputType.String, Relation.EqualTo | Relation.NotEqualTo | Relation.Contains | Relation.DoesNotContain
			| Relation.StartsWith | Relation.EndsWith | Relation.Matches | Relation.DoesNotMatch, BrowserStyle.None)]
		public void FilterOfAnOutputOffersTheRelationsOfItsType(OutputType type, Relation relations, BrowserStyle browser)
		{
			var designer = new PellelixDesigner();
			var output = designer.AddOutput("Value");
			// The type is set before WithFilter so the filter takes the relations of that type.
			// Only a DateTime output also gets the DateTime browser; Number and String get none.
			if (type == OutputType.DateTime)
			{
				output.AsDateTime().WithFilter();
			}
			else if (type == OutputType.Number)
			{
				output.AsNumber().WithFilter();
			}
			else
			{
				output.AsString().WithFilter();
			}

			var filter = Assert.Single(designer.Filters);
			Assert.Equal("Value", filter.Name);
			Assert.Equal(relations, filter.Relations);
			Assert.Equal(browser, filter.BrowserStyle);
		}
	}
}
