namespace Eco.Ocl.Support
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Eco.Services;
    using Eco.UmlRt;

    /// <summary>
    /// Installs operations into a type service: single operations, the methods of the model's
    /// value types, and static .NET methods. A method is installed only when the model has a type
    /// for each of its parameters and for its result; the .NET operator names (op_Addition, …)
    /// give the OCL operator symbols. A parameter of type IElementCollection takes any collection.
    /// </summary>
    public class OclTypeMethodInstaller
    {
        private static readonly Dictionary<string, string> Operators = new Dictionary<string, string>
        {
            { "op_Addition", "+" }, { "op_Subtraction", "-" }, { "op_Multiply", "*" }, { "op_Division", "/" },
            { "op_UnaryNegation", "unary-" }, { "op_Equality", "=" }, { "op_Inequality", "<>" },
            { "op_LessThan", "<" }, { "op_GreaterThan", ">" }, { "op_LessThanOrEqual", "<=" }, { "op_GreaterThanOrEqual", ">=" },
        };

        private static readonly Type[] ValueTypes = { typeof(string), typeof(DateTime), typeof(TimeSpan) };

        private readonly ITypeService fTypeService;
        private readonly IEcoTypeSystem fTypeSystem;

        /// <summary>An installer for a type service over a model.</summary>
        public OclTypeMethodInstaller(ITypeService typeService, IEcoTypeSystem typeSystem)
        {
            fTypeService = typeService;
            fTypeSystem = typeSystem;
        }

        /// <summary>Installs one operation.</summary>
        public void InstallOperation(IOclOperation operation)
        {
            fTypeService.InstallOperation(operation);
        }

        /// <summary>Installs the public instance methods of the model's string, date and time types.</summary>
        public void InstallTypeMethods()
        {
            foreach (Type type in ValueTypes)
            {
                if (TypeFor(type) == null)
                {
                    continue;
                }
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (!method.IsSpecialName)
                    {
                        InstallMethod(method);
                    }
                }
            }
        }

        /// <summary>Installs the public static methods of a .NET type.</summary>
        public void InstallStaticMethodsForType(Type type)
        {
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                InstallMethod(method);
            }
        }

        private void InstallMethod(MethodInfo method)
        {
            if (method.IsGenericMethodDefinition || method.ReturnType == typeof(void))
            {
                return;
            }
            List<IOclType> parameters = new List<IOclType>();
            if (!method.IsStatic)
            {
                parameters.Add(TypeFor(method.DeclaringType));
            }
            foreach (ParameterInfo parameter in method.GetParameters())
            {
                parameters.Add(parameter.ParameterType.IsByRef ? null : TypeFor(parameter.ParameterType));
            }
            IOclType result = TypeFor(method.ReturnType);
            bool elementResult = method.ReturnType == typeof(object) && parameters.Count > 0 && parameters[0] != null && parameters[0].IsListType();
            if ((result == null && !elementResult) || parameters.Contains(null))
            {
                return;
            }
            string name = Operators.TryGetValue(method.Name, out string symbol) ? symbol : method.Name;
            try
            {
                InstallOperation(new MethodOperation(name, method, parameters.ToArray(), result));
            }
            catch (Eco.Internal.EBoldOCLError)
            {
                // An overload with the same model types (e.g. Math.Abs for two .NET types that map
                // to one model type) keeps the first one installed.
            }
        }

        private IOclType TypeFor(Type type)
        {
            if (type == typeof(Eco.ObjectRepresentation.IElementCollection))
            {
                return Eco.Internal.TOclType.AnyListType();
            }
            IClassifier classifier = fTypeSystem?.GetClassifierByType(type);
            return classifier == null ? null : new Eco.Internal.TOclType(classifier);
        }
    }
}
