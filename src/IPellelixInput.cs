using System;
using System.Collections;

namespace Pellelix.QuickIntegrationKit
{
	/// <summary>
	/// A declared input; each call returns the input, so calls chain.
	/// </summary>
	public interface IPellelixInput
	{
		IPellelixInput PasswordProtect();

		IPellelixInput NotRequired();

		IPellelixInput WithListBrowser(IEnumerable options);

		IPellelixInput WithListBrowser(params object[] options);

		IPellelixInput WithDefaultValue(object defaultValue);

		IPellelixInput WithEnumBrowser(Type enumType);

		IPellelixInput WithBooleanBrowser();

		IPellelixInput WithComputerBrowser();

		IPellelixInput WithDateTimeBrowser();

		IPellelixInput WithFileBrowser();

		IPellelixInput WithFolderBrowser();
	}
}
