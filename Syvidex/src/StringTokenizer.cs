using System;

namespace Syvidex
{
    /// <summary>
    /// String tokenizer.
    /// </summary>
    public class StringTokenizer
    {
        private string data = "";
        private string golbaltoken = " ";
        /// <summary>
        /// '\0' means no quoting is applied.
        /// </summary>
        private char globalqualifier = '\0';
        private int len = 0;
        private int pos = 0;

        public StringTokenizer() { }

        /// <summary>
        /// Creates a new tokenizer and assigns data to be processed.
        /// </summary>
        /// <param name="data">The tokenizing string.</param>
        public StringTokenizer(string data)
        {
            SetData(data);
        }

        /// <summary>
        /// Creates a new tokenizer and assigns data and a token to be used.
        /// </summary>
        /// <param name="data">The string to be processed.</param>
        /// <param name="token">The token used to detemine sub-string positions.</param>
        public StringTokenizer(string data, string token) : this(data)
        {
            this.golbaltoken = token;
        }

        /// <summary>
        /// Creates a new tokenizer and assigns data, a token and a qualifier to be used.
        /// </summary>
        /// <param name="data">The string to be processed.</param>
        /// <param name="token">The token used to determine sub-string positions.</param>
        /// <param name="qualifier">The string qualifier used to indicate a quoted string.</param>
        public StringTokenizer(string data, string token,char qualifier) : this(data,token)
        {
            globalqualifier = qualifier;
        }

        /// <summary>
        /// Assigns the tokenizer to a new string.
        /// </summary>
        public void SetData(string data)
        {
            this.data = data;
            this.pos = 0;
            this.len = data.Length;
        }

        /// <summary>
        /// Get the value indicating whether the end of the string has been reached.
        /// </summary>
        public bool EndReached
        {
            // This is also true right away for an empty string.
            get { return (this.pos == this.len); }
        }

        /// <summary>
        /// Returns the next convenient token.
        /// </summary>
        /// <returns>A string containing the token.</returns>
        public string GetNext()
        {
            return Extract(golbaltoken, globalqualifier);
        }

        /// <summary>
        /// Extracts the next convenient token using the token spacified in this method.
        /// </summary>
        /// <returns>A string containing the extracted token.</returns>
        public string GetNext(string token)
        {
            return Extract(token, globalqualifier);
        }

        /// <summary>
        /// Extracts the next convenient token using the token and qualifier spacified in this method.
        /// </summary>
        /// <returns>A string containing the extracted token.</returns>
        public string GetNext(string token, char qualifier)
        {
            return Extract(token, qualifier);
        }

        public char PeekChar()
        {
            if (this.pos < this.len)
                return this.data[this.pos];
            else
                return '\0';
        }

        public void Trim()
        {
            // PeekChar returns '\0' at the end, which is not whitespace, so the loop also stops
            // there.
            while (char.IsWhiteSpace(this.PeekChar()) && (this.pos < this.len))
                this.pos++;
        }

        /// <summary>
        /// Extracts a token.
        /// </summary>
        private string Extract(string token,char qualifier)
        {
            // At the end this returns "", the same as an empty token between adjacent separators.
            // Check EndReached to tell them apart.
            if (this.pos == this.len) return "";			// At end of line

            string result;

            if ((qualifier != '\0') && (data[pos] == qualifier))			// If at quoted string
            {
                string s = data.Substring(pos);
                result = Function.UnQuote(ref s, qualifier);

                // Skips the quoted content plus the opening and closing qualifier.
                this.pos += result.Length + 2;
                // The result is discarded. The call consumes any text up to and including the next
                // separator, so the following call starts at the next token. With token "," the
                // input "\"a b\",c" yields "a b", then "c".
                Extract(token, '\0');

            }
            else
            {
                int pos2 = this.data.IndexOf(token, this.pos);			// Find next token

                if (pos2 >= 0)							// If found...
                {
                    result = this.data.Substring(this.pos, pos2 - this.pos);	// ...return token
                    // Moves past the whole separator, whatever its length.
                    this.pos = pos2 + token.Length;
                }
                else										// ...else...
                {
                    result = this.data.Substring(this.pos);					// ...return last token
                    this.pos = this.len;       // Indicate that there are no more tokens
                }
            }
            return result;
        }

        public override string ToString()
        {
            return this.data;
        }
    }
}
