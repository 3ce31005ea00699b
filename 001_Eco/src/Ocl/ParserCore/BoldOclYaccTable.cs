/*
 * Registers the OCL keywords and six infix binding levels; word operators such as 'and', 'implies'
 * and 'div' also become keywords, so they cannot serve as names.
 */
namespace Eco.Ocl.ParserCore
{
    /// <summary>The keywords and infix operators of OCL.</summary>
    public class BoldOclYaccTable : SSYaccTable
    {
        /// <summary>The OCL table.</summary>
        public BoldOclYaccTable()
        {
            AddKeywords("let", "in", "if", "then", "else", "endif", "not");
            AddInfix(1, ":=");
            AddInfix(2, "implies");
            AddInfix(3, "and", "or", "xor");
            AddInfix(4, "=", "<>", "<", ">", "<=", ">=");
            AddInfix(5, "+", "-");
            AddInfix(6, "*", "/", "div", "mod");
        }
    }
}
