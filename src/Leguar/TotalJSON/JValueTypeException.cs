using Leguar.TotalJSON.Internal;
using System;

namespace Leguar.TotalJSON
{
	/// <summary>
	/// Wrapper around <see cref="InvalidCastException"/> specific for <see cref="JValue"/> cast exceptions
	/// </summary>
	public class JValueTypeException : InvalidCastException
	{
		/// <summary>
		/// v must be non-null because GetType is called on it; its runtime type names the actual
		/// value in the message.
		/// </summary>
		internal JValueTypeException( string key, JValue v, string castType, string additional ) : base( "Can not cast value mapped to key \"" + key + "\" to " + castType + ", value type is " + v.GetType() + additional )
		{
		}

		/// <summary>
		/// Array variant with the same non-null requirement on v.
		/// </summary>
		internal JValueTypeException( int index, JValue v, string castType ) : base( "Can not cast array element at index " + index + " to " + castType + ", element type is " + v.GetType() )
		{
		}

		/// <summary>
		/// <see cref="InvalidCastException"/>
		/// </summary>
		protected JValueTypeException( String s ) : base( s )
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
