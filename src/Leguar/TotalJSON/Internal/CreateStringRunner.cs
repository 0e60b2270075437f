/*
 * Accumulates JSON text in one StringBuilder, adding spaces, line breaks and indentation only when
 * the settings ask for human-readable output. Callers append pieces in output order and use the
 * appendNL variants to move the shared indentCount by a signed step. When all output is appended,
 * build returns the text.
 */
using System.Text;
using UnityEngine;

namespace Leguar.TotalJSON.Internal
{
	internal class CreateStringRunner
	{

		private readonly CreateStringSettings settings;

		private readonly StringBuilder builder;
		private readonly string indent;
		private int indentCount;
		private readonly string newLine;

		internal CreateStringRunner( CreateStringSettings settings )
		{
			this.settings = settings;
			builder = new StringBuilder();
			if( settings.HumanReadable )
			{
				if( settings.IndentUsingTab )
				{
					indent = "\t";
				}
				else
				{
					// With IndentSpaceCount 4, indent is four spaces, so each indent level adds
					// four spaces.
					indent = new string( ' ', settings.IndentSpaceCount );
				}
				indentCount = 0;
			}
			newLine = getNewLine();
		}

		internal void append( char c )
		{
			builder.Append( c );
		}

		internal void appendCS( char c, bool spaceAfter )
		{
			builder.Append( c );
			if( spaceAfter && settings.HumanReadable )
			{
				builder.Append( ' ' );
			}
		}

		internal void append( string s )
		{
			builder.Append( s );
		}

		internal void appendCS( char c1, char c2 )
		{
			builder.Append( c1 );
			if( settings.HumanReadable )
			{
				builder.Append( ' ' );
			}
			builder.Append( c2 );
		}

		/// <summary>
		/// Appends c, then (in readable mode only) a line break and the adjusted indent; with
		/// indentCount 1 and indentChange 1, two indent units follow.
		/// </summary>
		internal void appendNL( char c, int indentChange )
		{
			builder.Append( c );
			if( settings.HumanReadable )
			{
				builder.Append( newLine );
				indentCount += indentChange;
				for( int i = 0 ; i < indentCount ; i++ )
				{
					builder.Append( indent );
				}
			}
		}

		/// <summary>
		/// Reverses the other appendNL: the break and re-indent come before c, so a negative change
		/// dedents the line that c starts.
		/// </summary>
		internal void appendNL( int indentChange, char c )
		{
			if( settings.HumanReadable )
			{
				builder.Append( newLine );
				indentCount += indentChange;
				for( int i = 0 ; i < indentCount ; i++ )
				{
					builder.Append( indent );
				}
			}
			builder.Append( c );
		}

		internal bool doEscapeForwardSlashes()
		{
			return settings.EscapeForwardSlashes;
		}

		internal string build()
		{
			return builder.ToString();
		}

		private string getNewLine()
		{
			if( settings.NewLine == CreateStringSettings.NewLineTypes.SYSTEM )
			{
				return System.Environment.NewLine;
			}
			else if( settings.NewLine == CreateStringSettings.NewLineTypes.LF )
			{
				return "\n";
			}
			else if( settings.NewLine == CreateStringSettings.NewLineTypes.CR_LF )
			{
				return "\r\n";
			}
			else
			{
				Debug.LogError( "Leguar.TotalJSON: CreateStringRunner.getNewLine(): Internal error: Unspecified new line type" );
				return System.Environment.NewLine;
			}
		}

	}
}
