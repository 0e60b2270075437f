using Leguar.TotalJSON.Internal;
using System;

namespace Leguar.TotalJSON
{
	/// <summary>
	/// Wrapper around <see cref="ArgumentException"/> to provide project specific clean stack trace
	/// </summary>
	public class JArgumentException : ArgumentException
	{
		/// <summary>
		/// Internal, so only library code throws it; callers can catch it as an ArgumentException.
		/// </summary>
		internal JArgumentException( string msg, string paramName ) : base( msg, paramName )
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
