using Leguar.TotalJSON.Internal;
using System;

namespace Leguar.TotalJSON
{
	/// <summary>
	/// Wrapper around <see cref="ArgumentNullException"/> to provide project specific clean stack trace
	/// </summary>
	public class JArgumentNullException : ArgumentNullException
	{
		/// <summary>
		/// Argument order is paramName then msg, the reverse of JArgumentException's constructor.
		/// </summary>
		internal JArgumentNullException( string paramName, string msg ) : base( paramName, msg )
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
