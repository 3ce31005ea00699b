namespace Eco.Persistence
{
    using System;
    using Eco.DataRepresentation;

    /// <summary>
    /// A retrieve condition given as an OCL expression over the objects of a class, with the ids of
    /// the objects it starts from and the values of its external variables.
    /// </summary>
    [Serializable]
    public abstract class OclCondition : AbstractCondition
    {
        /// <summary>An external variable of the expression, as the mapper reads it.</summary>
        public interface IExternalVariable
        {
            /// <summary>The variable's name.</summary>
            string get_Name();

            /// <summary>The variable's value.</summary>
            object get_Value();

            /// <summary>The class id of the variable's type.</summary>
            int get_ClassId();
        }

        /// <summary>A condition on the objects of a class.</summary>
        protected OclCondition(int classId, string expression)
        {
            ClassId = classId;
            Expression = expression;
        }

        /// <summary>The class whose objects are retrieved.</summary>
        public int ClassId { get; }

        /// <summary>The expression.</summary>
        public string Expression { get; }

        /// <summary>The ids of the objects the expression starts from (self).</summary>
        public ObjectIdList Context { get; } = new ObjectIdList();

        /// <summary>The number of external variables.</summary>
        public abstract int get_ExternalVariableCount();

        /// <summary>The external variable at a position.</summary>
        public abstract IExternalVariable GetExternalVariable(int index);
    }
}
