/*
 * Reports that a value read by key or by array index is null. The message names the requested type
 * and, for keys, extra text. It is passed to the protected message constructor of
 * JValueTypeException, and the stack trace is cleaned.
 */
using Leguar.TotalJSON.Internal;
using System;

namespace Leguar.TotalJSON
{
	/// <summary>
	/// Wrapper around <see cref="JValueTypeException"/> specific for null values
	/// </summary>
	public class JValueNullException : JValueTypeException
	{
		internal JValueNullException( string key, string castType, string additional ) : base( "Can not read value mapped to key \"" + key + "\" as " + castType + ", value is null" + additional )
		{
		}

		internal JValueNullException( int index, string castType ) : base( "Can not read value at index " + index + " as " + castType + ", value is null" )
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
