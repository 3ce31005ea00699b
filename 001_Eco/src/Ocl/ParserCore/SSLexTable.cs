namespace Eco.Ocl.ParserCore
{
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    /// <summary>
    /// A lexer table: the token rules in the order they are tried. A rule's lexeme is its first
    /// group when it has one, else the whole match; rules of token kind Skip read nothing.
    /// </summary>
    public abstract class SSLexTable
    {
        /// <summary>The token kind of text that is skipped (blanks, comments).</summary>
        public const int Skip = -1;

        /// <summary>The token kind of the end of the text.</summary>
        public const int EndOfText = 0;

        private readonly List<KeyValuePair<int, Regex>> fRules = new List<KeyValuePair<int, Regex>>();

        /// <summary>The rules in the order they are tried.</summary>
        public IList<KeyValuePair<int, Regex>> Rules
        {
            get { return fRules; }
        }

        /// <summary>Adds a rule; the pattern is matched at the current position only.</summary>
        protected void AddRule(int token, string pattern)
        {
            fRules.Add(new KeyValuePair<int, Regex>(token, new Regex(@"\G(?:" + pattern + ")", RegexOptions.CultureInvariant)));
        }
    }
}
