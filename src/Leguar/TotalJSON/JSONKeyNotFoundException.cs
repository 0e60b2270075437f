using Leguar.TotalJSON.Internal;
using System;
using System.Collections.Generic;

namespace Leguar.TotalJSON
{
	/// <summary>
	/// Wrapper around <see cref="KeyNotFoundException"/> specific for <see cref="JObject"/> key not found exceptions
	/// </summary>
	public class JSONKeyNotFoundException : KeyNotFoundException
	{
		/// <summary>
		/// Derives from KeyNotFoundException, so handlers written for dictionary lookups also catch
		/// missing JObject keys.
		/// </summary>
		internal JSONKeyNotFoundException( string msg ) : base( msg )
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
