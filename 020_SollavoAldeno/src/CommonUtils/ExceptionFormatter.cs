using System;
using System.Collections.Generic;
using System.Text;

namespace Sollavo.Aldeno.CommonUtils
{
	/// <summary>
	/// Exception formatter.  Iterates recursive through the exceptions,
	/// joining them in a StringBuilder class of System.Text namespace.
	/// </summary>
	public static class ExceptionFormatter
	{
		/// <summary>
		/// Initial method to formatting the exception to text.
		/// </summary>
		/// <param name="exception">Exception to format.</param>
		/// <returns>Formatted exception.</returns>
		public static string Format( Exception exception )
		{
			// The exception's own Source is passed as sender, so the Sender and Source lines show
			// the same text.
			return Format( exception.Source, exception, false );
		}

		/// <summary>
		/// Initial method to formatting the exception to text, 
		/// allows you to specify the sender.
		/// </summary>
		/// <param name="sender">Sender object that has invoked the method.</param>
		/// <param name="exception">Exception object to format to text.</param>
		/// <returns>Formatted exception.</returns>
		public static string Format( string sender, Exception exception )
		{
			return Format( sender, exception, false );
		}

		/// <summary>
		/// Formats the given exception.  Allows to set parent exceptions.
		/// </summary>
		/// <param name="sender">Sender object that has invoked the method.</param>
		/// <param name="exception">Exception object to format to text.</param>
		/// <param name="innerException">True if inner exception, otherwise false.</param>
		/// <returns>Formatted exception.</returns>
		private static string Format( string sender, Exception exception, bool innerException )
		{
			StringBuilder result = new StringBuilder();

			if ( innerException )
			{
				result.AppendLine().Append( "===INNER EXCEPTION===  " );
			}
			else
			{
				// Only the outermost block gets a timestamp; inner blocks get the INNER marker
				// instead.
				result.Append( "==EXCEPTION==  " ).AppendLine( DateTime.Now.ToString( "G", System.Globalization.DateTimeFormatInfo.CurrentInfo ) );
			}
			result.AppendLine().Append( "MESSAGE: " ).AppendLine( exception.Message );
			result.AppendLine().Append( "Exception Type: " ).AppendLine( exception.GetType().Name );
			if ( !String.IsNullOrEmpty( sender ) )
			{
				result.Append( "Sender: " ).AppendLine( sender );
			}
			if ( exception.Source != null )
			{
				result.Append( "Source: " ).AppendLine( exception.Source );
			}
			if ( exception.TargetSite != null )
			{
				result.Append( "Method: " ).AppendLine( exception.TargetSite.Name );
			}
			if ( !String.IsNullOrEmpty( exception.StackTrace ) )
			{
				result.Append( "Stack trace:" ).AppendLine().AppendLine( exception.StackTrace );
			}
			if ( exception.Data.Count > 0 )
			{
				result.AppendLine( "User Data:" );
				foreach ( System.Collections.DictionaryEntry item in exception.Data )
				{
					result.AppendLine( string.Format( "Key: {0}, Value: {1}",
						item.Key == null ? "<null>" : item.Key.ToString(),
						item.Value == null ? "<null>" : item.Value.ToString() ) );
				}
			}

			if ( innerException )
			{
				result.AppendLine( "===END INNER EXCEPTION===" );
			}
			else
			{
				result.AppendLine( "==END EXCEPTION==" );
			}

			//Process inner exception
			if ( exception.InnerException != null )
			{
				// Recursion walks the whole InnerException chain, each level nested inside its
				// parent's text.
				result.AppendLine( Format( exception.InnerException.Source, exception.InnerException, true ) );
			}

			if ( innerException )
			{
				// Adds a tab after every line break of this block, including nested blocks that
				// are already tabbed, so each nesting level adds one more tab.
				result.Replace( Environment.NewLine, Environment.NewLine + "\t" );
			}

			//Remove trailing tabulation
			while ( result[result.Length - 1] == '\t' || result[result.Length - 1] == '\r' || result[result.Length - 1] == '\n' )
			{
				// The tab insertion leaves tabs and line breaks at the end. All of them are
				// stripped and exactly one newline is appended. The header text keeps the builder
				// from ever becoming empty here.
				result.Length--;
			}

			//Insurance
			result.AppendLine();

			return result.ToString();
		}
	}
}
