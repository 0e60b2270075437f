using Leguar.TotalJSON.Internal;
using System;

namespace Leguar.TotalJSON
{
	/// <summary>
	/// Exception thrown when parameter object is unknown type
	/// </summary>
	public class UnknownObjectTypeException : JArgumentException
	{
		/// <summary>
		/// o must be non-null; the type name forms the message and msg fills the paramName slot.
		/// </summary>
		internal UnknownObjectTypeException( object o, string msg ) : base( "Parameter object is unknown type '" + o.GetType() + "'", msg )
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
