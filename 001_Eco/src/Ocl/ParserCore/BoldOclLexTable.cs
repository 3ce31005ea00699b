namespace Eco.Ocl.ParserCore
{
    /// <summary>The tokens of OCL.</summary>
    public class BoldOclLexTable : SSLexTable
    {
        /// <summary>A name (also keywords).</summary>
        public const int Name = 1;

        /// <summary>An integer literal.</summary>
        public const int Int = 2;

        /// <summary>A real literal.</summary>
        public const int Float = 3;

        /// <summary>A string literal 'text' (the lexeme is the text between the quotes).</summary>
        public const int String = 4;

        /// <summary>A date literal #YYYY-MM-DD#.</summary>
        public const int Date = 5;

        /// <summary>A date and time literal #YYYY-MM-DD HH:MM[:SS]#.</summary>
        public const int DateTime = 6;

        /// <summary>A time literal #HH:MM[:SS]#.</summary>
        public const int Time = 7;

        /// <summary>An enumeration literal #name.</summary>
        public const int EnumLiteral = 8;

        /// <summary>An operator or punctuation.</summary>
        public const int Symbol = 9;

        /// <summary>The OCL token rules.</summary>
        public BoldOclLexTable()
        {
            AddRule(Skip, @"\s+");
            AddRule(Skip, @"--[^\r\n]*");
            AddRule(DateTime, @"#(\d{4}-\d{2}-\d{2} \d{2}:\d{2}(?::\d{2})?)#");
            AddRule(Date, @"#(\d{4}-\d{2}-\d{2})#");
            AddRule(Time, @"#(\d{2}:\d{2}(?::\d{2})?)#");
            AddRule(EnumLiteral, @"#[A-Za-z_][A-Za-z0-9_]*");
            AddRule(String, @"'((?:[^'\\]|\\[\s\S])*)'");
            AddRule(Float, @"\d+\.\d+(?:[eE][+-]?\d+)?|\d+[eE][+-]?\d+");
            AddRule(Int, @"\d+");
            AddRule(Name, @"[A-Za-z_][A-Za-z0-9_]*");
            AddRule(Symbol, @"->|::|:=|\.\.|<=|>=|<>|[-+*/=<>()\[\]{},.|:@]");
        }
    }
}
