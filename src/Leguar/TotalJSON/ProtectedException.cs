using Leguar.TotalJSON.Internal;
using System;

namespace Leguar.TotalJSON
{
	/// <summary>
	/// Wrapper around generic <see cref="Exception"/> to provide project specific clean stack trace
	/// </summary>
	public class ProtectedException : Exception
	{
		/// <summary>
		/// Plain Exception subclass; the internal constructor means only library code creates it.
		/// </summary>
		internal ProtectedException( string msg ) : base( msg )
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
