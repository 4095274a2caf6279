namespace Pellelix.QuickIntegrationKit.Framework.Core
{
	/// <summary>
	/// A named design element.
	/// </summary>
	public class PellelixDesignElement
	{
		private string _name;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Pellelix.QuickIntegrationKit.Framework.Core.PellelixDesignElement"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		public PellelixDesignElement(string name)
		{
			// The name is stored as given; null is not rejected, and the Name setter can replace
			// it later.
			_name = name;
		}

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
	}
}
