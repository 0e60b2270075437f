using Leguar.TotalJSON.Internal;
using System;

namespace Leguar.TotalJSON
{
	/// <summary>
	/// Wrapper around <see cref="ArgumentException"/> specific for <see cref="JSON.Serialize"/> exceptions
	/// </summary>
	public class SerializeException : ArgumentException
	{

		internal SerializeException( string msg ) : base( msg )
		{
		}

		/// <summary>
		/// o must be non-null, since GetType is called on it while the message is built.
		/// </summary>
		internal SerializeException( string msg, object o ) : base( msg + ", object type = " + o.GetType() )
		{
		}

		/// <summary>
		/// msg2 goes into ArgumentException's paramName slot.
		/// </summary>
		internal SerializeException( string msg, object o, string msg2 ) : base( msg + ", object type = " + o.GetType(), msg2 )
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
