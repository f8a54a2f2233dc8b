using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Net2Reporter.Logic
{
	public static class StringUtils
	{
		/// <summary>
		/// Clean the entire query string
		/// </summary>
		/// <param name="query">query</param>
		/// <returns>cleaned query</returns>
		public static string CleanQuery(string query)
		{
			return StringUtils.StripWhitespace(
				StringUtils.StripComments(query, false, false)
				);
		}
		/// <summary>
		/// Tell whether a query holds a further statement or writes (SELECT ... INTO, INSERT, UPDATE, ...), string literals and comments aside
		/// </summary>
		/// <param name="query">query</param>
		/// <returns>true when the query is not a plain SELECT</returns>
		public static bool HasFurtherStatement(string query)
		{
			string code = StringUtils.StripComments(query, false, true).Trim().TrimEnd(';');
			return code.Contains(";") || Regex.IsMatch(code, @"\b(into|insert|update|delete|merge|drop|alter|create|truncate|exec|execute|grant|revoke)\b", RegexOptions.IgnoreCase);
		}
		private const string CRLF = "\r\n";
		/// <summary>
		/// Strip Whitespace charecters from the query string.
		/// </summary>
		/// <param name="value">query</param>
		/// <returns>cleaned query</returns>
		public static string StripWhitespace(string value)
		{
			if (value == null)
			{
				return value;
			}

			string[] lines = value.Split(new string[] { StringUtils.CRLF }, StringSplitOptions.RemoveEmptyEntries);
			List<string> strippedLines = new List<string>();

			foreach (string line in lines)
			{
				strippedLines.Add(line.Trim());
			}

			return string.Join(StringUtils.CRLF, strippedLines);
		}

		/// <summary>
		/// Stip characters from the ends of the query
		/// </summary>
		/// <param name="value">initial query</param>
		/// <param name="stripChars">chars to strip</param>
		/// <returns>query</returns>
		public static string StripChars(string value, char[] stripChars)
		{
			if (value == null)
			{
				return value;
			}

			string[] lines = value.Split(new string[] { StringUtils.CRLF }, StringSplitOptions.RemoveEmptyEntries);
			List<string> strippedLines = new List<string>();

			foreach (string line in lines)
			{
				strippedLines.Add(line.Trim(stripChars));
			}

			return string.Join(StringUtils.CRLF, strippedLines);
		}

		/// <summary>
		/// Strip code chars such as ";" "+" and quotes
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string StripCodeFragments(string value)
		{
			if (value == null)
			{
				return value;
			}

			return StringUtils.StripWhitespace(
				StringUtils.StripChars(
				StringUtils.StripWhitespace(
				StringUtils.StripChars(
				StringUtils.StripWhitespace(value), new char[] { ';', '+' })
				), new char[] { '"' })
				);

		}

		/// <summary>
		/// Takes a comment augmented SQL string and removes the comments, thereby cleaning the input.
		/// of reserved characters and character sequences. It also strips string literals - replacing 
		/// them with empty string literals. The preserve positions parameter preserves whitespace where
		/// comments are removed. If set to false characdters will move in the string. This will throw
		/// errors for SQL containing -- comments at the ends of lines unless set to true.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="preservePositions"></param>
		/// <returns></returns>		
		public static string StripComments(string value, bool preservePositions, bool removeLiterals = false)
		{

			Regex everythingExceptNewLines = new Regex(@"[^\r\n]");
			string regExprDashDashCommentCrLf = @"--(.*?)\r?\n";
			string regExprDashDashCommentLineEnd = @"--(.*?)$";
			string regExprStringLiteral = @"('(('')|[^'])*')";  // match for the string excluding the opening and closing ' just in case PreservePositions is true 
			string regExprBracketedIdentifier = @"\[((\]\])|[^\]])* \]";		// matches [] from SQL Server like [Cust. Name]
			string regExprQuotedIdentifier = "(\\\"((\\\"\\\")|[^\"])*\\\")";	// matches "" from Oracle, PostgreSQL, and DB2 like "order details"
			string regExprDashDashCommenInnerState = @"/\*
                                 (?>
                                 /\*  (?<LEVEL>)      # On opening push level
                                 | 
                                 \*/ (?<-LEVEL>)     # On closing pop level
                                 |
                                 (?! /\* | \*/ ) . # Match any char unless the opening and closing strings   
                                 )+                         # /* or */ in the lookahead string
                                 (?(LEVEL)(?!))             # If level exists then fail
                                 \*/";
			return Regex.Replace(value,
								 regExprDashDashCommenInnerState + "|" + regExprDashDashCommentCrLf +
									 "|" + regExprDashDashCommentLineEnd + "|" + regExprStringLiteral
									+ "|" + regExprBracketedIdentifier + "|" + regExprQuotedIdentifier,
									new MatchEvaluator(me =>
									{
										if (me.Value.StartsWith("/*") & preservePositions)
										{
											return everythingExceptNewLines.Replace(me.Value, " ");
										}
										else if (me.Value.StartsWith("/*") && !preservePositions) 
										{
											return "";
										}
										else if (me.Value.StartsWith("--") & preservePositions)
										{
											return everythingExceptNewLines.Replace(me.Value, " ");
										}
										else if (me.Value.StartsWith("--") && !preservePositions)
										{
											return everythingExceptNewLines.Replace(me.Value, "");											
										}
										else if (me.Value.StartsWith("[") || me.Value.StartsWith("\""))
										{
											return me.Value; // Replacement unneeded for group $4 or $5 substitute itself
										}
										else if (removeLiterals == false) // literal clause, implies the above matches have already occured
										{
											return me.Value; 
										}
										//else if removeLiterals == true AND I don't want strings to end up next to each other.
										//if a caller needs ti for a semantic reason, then this can be improved
										else if (removeLiterals && preservePositions)
										{
											string internalString = everythingExceptNewLines.Replace(me.Value, " ");
											return "'" + internalString.Substring(1, internalString.Length - 2)  + "'";
										}
										else
										{
											return "''";
										}
									}),
									RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
		}

	}
}
