using System;

namespace Pellelix.QuickIntegrationKit.Framework.Core
{
	public static class DomainManager
	{
		/// <summary>
		/// Creates the object with its public zero-argument constructor.
		/// </summary>
		public static object CreateInstance(Type type)
		{
			return Activator.CreateInstance(type);
		}
	}
}
