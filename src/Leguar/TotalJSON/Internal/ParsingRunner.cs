using System;
using System.Text;

namespace Leguar.TotalJSON.Internal
{
	/// <summary>
	/// Cursor over JSON text that tracks line and column for error messages and keeps one step of
	/// history for reserve().
	/// </summary>
	internal class ParsingRunner
	{

		private readonly String str;
		private readonly int strLen;
		private int i;

		private readonly ParsingRunnerState state;

		private char previous;
		private int line;
		private int col;

		private char savedPrevious;
		private int savedLine;
		private int savedCol;

		internal ParsingRunner( String str, int index, ParsingRunnerState state )
		{
			this.str = str;
			strLen = str.Length;
			i = index;
			this.state = state;
			// line is 1-based; col counts characters read on the current line, 0 before the first.
			previous = '\0';
			line = 1;
			col = 0;
		}

		// Used to detect if the string contains any non-whitespace content, without changing parse progress
		internal bool isValueLeft()
		{
			// Scans the whole string from the start and ignores the start index and current
			// position.
			foreach( char c in str )
			{
				if( ! isWhitespace( c ) )
				{
					return true;
				}
			}
			return false;
		}

		// Detect if there is more content available
		// If more data is available returns true and first non-whitespace char is on result, otherwise returns false
		internal bool moreAvailable( out char c )
		{
			// Skips whitespace; on success the returned char is already consumed, so call
			// reserve() to put it back.
			while( true )
			{
				if( i >= strLen )
				{
					c = '\0';
					return false;
				}
				c = next();
				if( ! isWhitespace( c ) )
				{
					break;
				}
			}
			return true;
		}

		// Check next, used in numbers
		internal char checkNext()
		{
			// Unlike moreAvailable(), reaching the end of text throws through next().
			char c;
			do
			{
				c = next();
			}
			while( isWhitespace( c ) );
			return c;
		}

		// Get next char
		// This function must be used EVERYWHERE to detect parse pos
		internal char next()
		{
			if( i >= strLen )
			{
				throw ParseException.next( state );
			}
			// Snapshot for reserve(); only the most recent step can be undone.
			savedPrevious = previous;
			savedLine = line;
			savedCol = col;
			char c = str[ i ];
			i += 1;
			// A CR LF or LF CR pair counts as one break and breaks do not advance col, e.g.
			// "a\r\nb" puts b at line 2, col 1.
			if( c == '\n' || c == '\r' )
			{
				if( ( c == '\n' && previous != '\r' ) || ( c == '\r' && previous != '\n' ) )
				{
					line += 1;
					col = 0;
				}
			}
			else
			{
				col += 1;
			}
			previous = c;
			return c;
		}

		// Used to detect true and false values
		internal bool check( string check )
		{
			foreach( char c in check )
			{
				// A mismatch leaves the cursor past the mismatching character.
				if( next() != c )
				{
					return false;
				}
			}
			return true;
		}

		// Store current parse position
		internal int pos()
		{
			return i;
		}

		// Reverts the index position one step back
		// To reverse previous moreAvailable() ( otherwise reserve does not have too much sense )
		internal void reserve()
		{
			i -= 1;
			previous = savedPrevious;
			line = savedLine;
			col = savedCol;
		}

		// Get string from given pos to current pos
		internal string getFrom( int pos )
		{
			// pos must be a value from pos() taken earlier, no greater than the current index.
			return str.Substring( pos, i - pos );
		}

		// Get line and col info for exceptions
		internal String linecol()
		{
			return "line " + line + ", col " + col;
		}

		// String that contains current char and some surrounding stuff for exceptions
		internal String report( int length )
		{
			// Window of up to length chars ending at i, e.g. i=10, length=20 gives strt=-10,
			// end=10, clamped to str[0..10) plus "..." if more text follows.
			int strt = i - length;
			int end = length;
			if( strt < 0 )
			{
				end += strt;
				strt = 0;
			}
			if( strt + end > strLen )
			{
				end = strLen - strt;
			}
			if( end == 0 )
			{
				return string.Empty;
			}
			StringBuilder sb = new StringBuilder();
			if( strt > 0 )
			{
				sb.Append( "..." );
			}
			sb.Append( str.Substring( strt, end ) );
			if( strt + end < strLen )
			{
				sb.Append( "..." );
			}
			return sb.ToString();
		}

		private bool isWhitespace( char c )
		{
			return c == ' ' || c == '\t' || c == '\r' || c == '\n';
		}

	}
}
