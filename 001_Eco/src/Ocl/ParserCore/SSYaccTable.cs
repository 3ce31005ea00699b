namespace Eco.Ocl.ParserCore
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A parser table: the keywords of the grammar and the infix operators with their binding
    /// levels (higher binds tighter; all infix operators associate to the left).
    /// </summary>
    public abstract class SSYaccTable
    {
        private readonly Dictionary<string, int> fInfix = new Dictionary<string, int>(StringComparer.Ordinal);
        private readonly HashSet<string> fKeywords = new HashSet<string>(StringComparer.Ordinal);

        /// <summary>Declares keywords.</summary>
        protected void AddKeywords(params string[] words)
        {
            foreach (string word in words)
            {
                fKeywords.Add(word);
            }
        }

        /// <summary>Declares infix operators of one binding level.</summary>
        protected void AddInfix(int level, params string[] operators)
        {
            foreach (string op in operators)
            {
                fInfix[op] = level;
                if (char.IsLetter(op[0]))
                {
                    fKeywords.Add(op);
                }
            }
        }

        /// <summary>Whether a name is a keyword.</summary>
        public bool IsKeyword(string name)
        {
            return fKeywords.Contains(name);
        }

        /// <summary>The binding level of an infix operator, or 0 when the text is none.</summary>
        public int InfixLevel(string op)
        {
            return fInfix.TryGetValue(op, out int level) ? level : 0;
        }
    }
}
