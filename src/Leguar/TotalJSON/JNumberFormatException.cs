using Leguar.TotalJSON.Internal;
using System;

namespace Leguar.TotalJSON
{
	/// <summary>
	/// Wrapper around <see cref="FormatException"/> specific for <see cref="JNumber"/> format exceptions
	/// </summary>
	public class JNumberFormatException : FormatException
	{
		/// <summary>
		/// For a floating point value read as an integer type; readType names the type that was
		/// requested.
		/// </summary>
		internal JNumberFormatException( string value, string readType ) : base( "JNumber value (" + value + ") is floating point number and can't be returned as " + readType )
		{
		}

		/// <summary>
		/// For text that does not parse as a decimal number at all.
		/// </summary>
		internal JNumberFormatException( string value ) : base( "JNumber value (" + value + ") is not valid decimal number" )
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
