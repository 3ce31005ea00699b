namespace Eco.Ocl.ParserCore
{
    using System.Collections;

    /// <summary>
    /// A parser stack element of the OCL grammar: a syntax-tree node, a name, a list of elements, a
    /// declarator's type or a range, with the offset of the text it stands for.
    /// </summary>
    public class BoldOclStackElement : SSYaccStackElement
    {
        /// <summary>The character offset in the source text.</summary>
        public int Offset;

        /// <summary>A list of stack elements.</summary>
        public ArrayList List;

        /// <summary>The syntax-tree node built for this element.</summary>
        public object Node;

        /// <summary>A name.</summary>
        public string Name = "";

        /// <summary>The type path of a declarator.</summary>
        public ArrayList DeclaratorTypeList;

        /// <summary>Whether the declarator's type is an enumeration written as literals.</summary>
        public bool SimpleTypeSpecifierIsEnum;

        /// <summary>The start node of a range.</summary>
        public object Start;

        /// <summary>The stop node of a range.</summary>
        public object Stop;

        /// <summary>An element at an offset.</summary>
        public BoldOclStackElement(int offset)
        {
            Offset = offset;
        }

        /// <summary>A shallow copy.</summary>
        public BoldOclStackElement Clone()
        {
            return (BoldOclStackElement)MemberwiseClone();
        }
    }
}
