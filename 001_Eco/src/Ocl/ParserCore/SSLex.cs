namespace Eco.Ocl.ParserCore
{
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using Eco.Internal;
    using Eco.Internal.Units;

    /// <summary>The lexer: cuts a text into lexemes by the rules of a lexer table.</summary>
    public class SSLex
    {
        private readonly SSLexTable fTable;

        /// <summary>A lexer over a table.</summary>
        public SSLex(SSLexTable table)
        {
            fTable = table;
        }

        /// <summary>
        /// The lexemes of the text, ending with one of kind EndOfText. An unterminated string and a
        /// character that starts no token are errors at their offset.
        /// </summary>
        public List<SSLexLexeme> Scan(string text)
        {
            List<SSLexLexeme> result = new List<SSLexLexeme>();
            int pos = 0;
            while (pos < text.Length)
            {
                Match found = null;
                int token = 0;
                foreach (KeyValuePair<int, Regex> rule in fTable.Rules)
                {
                    Match m = rule.Value.Match(text, pos);
                    if (m.Success && m.Length > 0)
                    {
                        found = m;
                        token = rule.Key;
                        break;
                    }
                }
                if (found == null)
                {
                    if (text[pos] == '\'')
                    {
                        throw new EBoldOCLAbort(Borland.Delphi.Units.System.LoadResourceString(typeof(BoldOclError), BoldOclError.boeUnterminatedQuote), new object[] { pos }, EBoldOCLError.ErrorOptions.None);
                    }
                    throw new EBoldOCLAbort(Borland.Delphi.Units.System.LoadResourceString(typeof(BoldOclError), BoldOclError.boeInvalidCharacter), new object[] { pos, text[pos] }, EBoldOCLError.ErrorOptions.None);
                }
                if (token != SSLexTable.Skip)
                {
                    string lexeme = found.Groups.Count > 1 && found.Groups[1].Success ? found.Groups[1].Value : found.Value;
                    result.Add(new SSLexLexeme(token, lexeme, pos));
                }
                pos += found.Length;
            }
            result.Add(new SSLexLexeme(SSLexTable.EndOfText, "", text.Length));
            return result;
        }
    }
}
