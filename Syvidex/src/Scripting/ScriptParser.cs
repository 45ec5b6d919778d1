/*
 * Reads a source string through a forward-moving cursor: pos advances while len stays fixed, and
 * every instance member peeks at or consumes text from pos onward. The word, number and free-text
 * readers skip whitespace after what they consume, as the constructor does at the start. The
 * static helpers instead take a string by reference and cut the consumed characters off its front.
 */
using System;
using System.Text;

namespace Syvidex.Scripting
{
	public class ScriptParser
	{
		/// <summary>
		/// '-' and '.' count as number characters, so a run like '1-2' is gathered whole and left
		/// to Function.ParseDouble.
		/// </summary>
		public static readonly string CHAR_NUMBERS = "0123456789-.";
		public static readonly string CHAR_LETTERS = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ_";
		public static readonly string CHAR_IDENT = CHAR_LETTERS + "0123456789."; 
		public static readonly string CHAR_WHITESPACE = " \t\r\n";

		public static bool IsNumber(char c)
		{
			return CHAR_NUMBERS.IndexOf(c) > -1;
		}

		public static bool IsLetter(char c)
		{
			return CHAR_LETTERS.IndexOf(c) > -1;
		}

		public static bool IsIdentifier(char c)
		{
			return CHAR_IDENT.IndexOf(c) > -1;		
		}

		/// <summary>
		/// Removes the leading run of number characters from line and parses it.
		/// </summary>
		public static double ExtractNumber(ref string line)
		{
			string s = string.Empty;
			while (line.Length > 0 && CHAR_NUMBERS.IndexOf(line[0]) > -1)
			{
				s += line[0];
				line = line.Remove(0, 1);
			}
			return Function.ParseDouble(s);
		}

		public static string ExtractIdentifier(ref string line)
		{
			string s = string.Empty;
			while (line.Length > 0 && CHAR_IDENT.IndexOf(line[0]) > -1)
			{
				s += line[0];
				line = line.Remove(0, 1);
			}
			return s;
		}

		#region Instance
		public ScriptParser(string source)
		{
			this.source = source;
			len = source.Length;
			Trim();
		}

		public override string ToString()
		{
			return source.Substring(pos);
		}

		public int Length
		{
			get { return len - pos;	}
		}

		public bool IsEmpty 
		{
			get { return Length == 0; }
		}

		public void Remove()
		{
			pos++;
		}

		public void Remove(int length)
		{
			pos += length;
		}

		public void Clear()
		{
			pos = len;
		}

		public void Trim()
		{
			while (!IsEmpty && IsWhiteSpace) pos++;
		}
		
		public char Peek()
		{
			return pos < len ? source[pos] : '\0';
		}

        /// <summary>
        /// The offset is relative to the cursor and is not checked, unlike Peek(), which returns
        /// '\0' at the end.
        /// </summary>
        public char Peek(int pos)
        {
            return source[this.pos + pos];
        }

		/// <summary>
		/// Throws if fewer than length characters remain, which is why LineScript checks IsEmpty
		/// before peeking.
		/// </summary>
		public string PeekString(int length)
		{
			return source.Substring(pos, length);
		}

        public bool StartsWith(string s)
        {
            return Length >= s.Length && PeekString(s.Length) == s;
        }

		public char Get()
		{
			char c = Peek();
			pos++;
			return c;
		}

		public string GetString(int length)
		{
			string r = PeekString(length);			
			pos += length;
			return r;
		}

		public string GetWord()
		{
			StringBuilder builder = new StringBuilder();
			while (!IsEmpty && CHAR_IDENT.IndexOf(Peek()) > -1) 
				builder.Append(Get());
			Trim();
			return builder.ToString();
		}

		/// <summary>
		/// Reads up to the first stop character, consumes that stop without returning it, then
		/// skips whitespace.
		/// </summary>
		public string GetText(params char[] stops)
		{
			StringBuilder builder = new StringBuilder();
			while (!IsEmpty && !Function.ArrayContains<char>(Peek(), stops)) 
				builder.Append(Get());
			if (!IsEmpty) Remove();
			Trim();
			return builder.ToString();
		}

		/// <summary>
		/// Skips the opening quote at the cursor. A doubled quote inside stands for one quote, so
		/// 'it''s' reads as it's, and an unterminated text takes the rest.
		/// </summary>
		public string GetQuotedText(char quote)
		{
			StringBuilder builder = new StringBuilder();
			Remove();
			while (!IsEmpty)
			{
				char c = Get();
				if (c == quote)
				{
					if (!IsEmpty && Peek() == quote)
					{
						builder.Append(c);
						Remove();
					}
					else break;
				}
				else builder.Append(c);
			}
			return builder.ToString();
		}

		public double GetNumber()
		{
			StringBuilder builder = new StringBuilder();
			while (!IsEmpty && CHAR_NUMBERS.IndexOf(Peek()) > -1) 
				builder.Append(Get());
			Trim();
			return Function.ParseDouble(builder.ToString());
		}

		public bool IsWhiteSpace
		{
			get { return CHAR_WHITESPACE.IndexOf(Peek()) > -1; }
		}

		public bool IsNumber_
		{
			get { return CHAR_NUMBERS.IndexOf(Peek()) > -1; }
		}

		public bool IsLetter_
		{
			get { return CHAR_LETTERS.IndexOf(Peek()) > -1; }
		}

		/// <summary>
		/// The result is an offset from the cursor, not from the start of source.
		/// </summary>
		public int IndexOfAny(char[] chars)
		{
			return source.Substring(pos).IndexOfAny(chars);
		}

		public bool ContainsAny(char[] chars)
		{
			return IndexOfAny(chars) > -1;
		}

		#endregion

		#region fields
		private string source;
		private int pos, len;
		#endregion
	}

	
}
