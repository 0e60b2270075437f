using Leguar.TotalJSON.Internal;
using System;

namespace Leguar.TotalJSON
{
	/// <summary>
	/// Wrapper around <see cref="OverflowException"/> specific for <see cref="JNumber"/> overflow exceptions
	/// </summary>
	public class JNumberOverflowException : OverflowException
	{
		/// <summary>
		/// The bounds are strings so one message fits every numeric type, e.g. "outside byte range
		/// [0..255]".
		/// </summary>
		internal JNumberOverflowException( string value, string compareType, string min, string max ) : base( "JNumber value (" + value + ") is outside " + compareType + " range [" + min + ".." + max + "]" )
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
