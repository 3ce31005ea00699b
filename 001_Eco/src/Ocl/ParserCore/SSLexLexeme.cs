namespace Eco.Ocl.ParserCore
{
    /// <summary>A token read by the lexer: its kind, its text and its offset in the source.</summary>
    public class SSLexLexeme
    {
        private readonly char[] fText;

        /// <summary>A token of a kind with its text at an offset.</summary>
        public SSLexLexeme(int token, string text, int offset)
        {
            Token = token;
            fText = text.ToCharArray();
            Offset = offset;
        }

        /// <summary>The token kind (a BoldOclLexTable constant).</summary>
        public int Token { get; }

        /// <summary>The character offset of the token in the source text.</summary>
        public int Offset { get; }

        /// <summary>The token text.</summary>
        public char[] lexeme()
        {
            return fText;
        }

        /// <summary>The token text as a string.</summary>
        public override string ToString()
        {
            return new string(fText);
        }
    }
}
