using Leguar.TotalJSON.Internal;
using System;

namespace Leguar.TotalJSON
{
	/// <summary>
	/// Wrapper around <see cref="ArgumentException"/> specific for <see cref="JObject"/> unique key exceptions
	/// </summary>
	public class JSONKeyAlreadyExistsException : ArgumentException
	{
		/// <summary>
		/// The duplicate key becomes the message and "key" the parameter name, following
		/// ArgumentException(message, paramName).
		/// </summary>
		internal JSONKeyAlreadyExistsException( string key ) : base( key, "key" )
		{
		}

		/// <summary>
		/// <see cref="Exception.StackTrace"/>
		/// </summary>
		public override String StackTrace
		{
			get
			{
				return StackTraceTools.clean( base.StackTrace );
			}
		}

	}
}
