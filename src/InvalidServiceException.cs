using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Pellelix.QuickIntegrationKit
{
	/// <summary>
	/// The exception that is thrown when a invalid service is specified.
	/// </summary>
	[Serializable]
	public class InvalidServiceException : ApplicationException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:Pellelix.QuickIntegrationKit.InvalidServiceException"/> class.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
		/// <exception cref="T:System.ArgumentNullException">The <paramref name="info"/> parameter is null.</exception>
		/// <exception cref="T:System.Runtime.Serialization.SerializationException">The class name is null or <see cref="P:System.Exception.HResult"/> is zero (0).</exception>
		protected InvalidServiceException (SerializationInfo info, StreamingContext context)
			: base (info, context)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Pellelix.QuickIntegrationKit.InvalidServiceException"/> class.
		/// </summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		/// <param name="innerException">The exception that is the cause of the current exception. If the innerException parameter is not a null reference, the current exception is raised in a catch block that handles the inner exception.</param>
		public InvalidServiceException (string message, Exception innerException)
			: base (message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Pellelix.QuickIntegrationKit.InvalidServiceException"/> class.
		/// </summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		public InvalidServiceException (string message)
			: base (message)
		{
		}
	}
}
