using Leguar.TotalJSON.Internal;
using System;

namespace Leguar.TotalJSON
{
	/// <summary>
	/// Wrapper around <see cref="ArgumentOutOfRangeException"/> specific for <see cref="JArray"/> index out of range
	/// </summary>
	public class JArrayIndexOutOfRangeException : ArgumentOutOfRangeException
	{
		/// <summary>
		/// The bad index becomes ActualValue on ArgumentOutOfRangeException, so handlers can read
		/// it without parsing the message.
		/// </summary>
		internal JArrayIndexOutOfRangeException( string paramName, int index, string msg ) : base( paramName, index, msg )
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
