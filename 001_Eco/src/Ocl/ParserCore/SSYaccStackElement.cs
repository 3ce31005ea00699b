namespace Eco.Ocl.ParserCore
{
    /// <summary>An element of the parser's stack; a terminal carries the lexeme it was read from.</summary>
    public class SSYaccStackElement
    {
        private SSLexLexeme fLexeme;

        /// <summary>The lexeme of a terminal, or null.</summary>
        public SSLexLexeme lexeme()
        {
            return fLexeme;
        }

        /// <summary>Sets the lexeme of a terminal.</summary>
        public void setLexeme(SSLexLexeme value)
        {
            fLexeme = value;
        }
    }
}
