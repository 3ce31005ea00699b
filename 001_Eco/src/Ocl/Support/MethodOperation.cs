/*
 * Wraps a .NET method as an OCL operation. Init declares the name and parameter types given to the
 * constructor, and takes the result type from the first argument's element type when none is
 * given. Evaluate reads each argument slot's value and swaps in the whole collection for
 * IElementCollection parameters. It then converts values to the parameter types, invokes the
 * method and stores the result as a new constant.
 */
namespace Eco.Ocl.Support
{
    using System;
    using System.Reflection;
    using Eco.ObjectRepresentation;
    using Eco.UmlRt;

    /// <summary>
    /// An operation that calls a .NET method: a static method takes all arguments, an instance
    /// method is called on the first argument (the receiver) with the others. A parameter of type
    /// IElementCollection takes a collection as it is; a method returning object (with no result
    /// type given) returns a value of the element type of its first argument.
    /// </summary>
    internal class MethodOperation : OclOperationBase
    {
        private readonly string fOclName;
        private readonly MethodInfo fMethod;
        private readonly IOclType[] fParameters;
        private readonly IOclType fResult;

        public MethodOperation(string oclName, MethodInfo method, IOclType[] parameters, IOclType result)
        {
            fOclName = oclName;
            fMethod = method;
            fParameters = parameters;
            fResult = result;
        }

        protected override void Init()
        {
            if (fResult == null)
            {
                // Used for a method returning object over a collection, such as maxValue, so that
                // the result has the list's element type.
                InternalInit(fOclName, fParameters, OclResultTypeDeduceMethod.rdmSameTypeAsListElemOfArg1);
            }
            else
            {
                InternalInit(fOclName, fParameters, fResult);
            }
            // For example, "+" over (int, int) is infix, while "unary-" and "abs" are not.
            IsInfix = fOclName.Length > 0 && !char.IsLetter(fOclName[0]) && fParameters.Length == 2;
        }

        public override bool ResultIsReadOnly(bool[] args)
        {
            // The result is always a new constant, never a writable slot of an argument.
            return true;
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            object[] values = new object[fParameters.Length];
            for (int i = 0; i < values.Length; i++)
            {
                // An empty slot gives null.
                values[i] = Params.Values[i].Element?.AsObject;
            }
            ParameterInfo[] formals = fMethod.GetParameters();
            for (int i = 0; i < formals.Length; i++)
            {
                if (formals[i].ParameterType == typeof(IElementCollection))
                {
                    // For an instance method, formal i is argument slot i+1, because slot 0 holds
                    // the receiver.
                    values[i + (fMethod.IsStatic ? 0 : 1)] = Support.GetAsList(Params.Values[i + (fMethod.IsStatic ? 0 : 1)]);
                }
            }
                        int first = fMethod.IsStatic ? 0 : 1;
            for (int i = 0; i < formals.Length; i++)
            {
                object value = values[i + first];
                Type target = formals[i].ParameterType;
                // For example, an int 3 passed to a double parameter becomes 3.0, while a value
                // already of the parameter type is left as it is.
                if (value is IConvertible && !target.IsInstanceOfType(value) && typeof(IConvertible).IsAssignableFrom(target))
                {
                    values[i + first] = Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            object result;
            try
            {
                if (fMethod.IsStatic)
                {
                    result = fMethod.Invoke(null, values);
                }
                else
                {
                    object[] rest = new object[values.Length - 1];
                    Array.Copy(values, 1, rest, 0, rest.Length);
                    // A null receiver yields a null result without calling the method.
                    result = values[0] == null ? null : fMethod.Invoke(values[0], rest);
                }
            }
            catch (TargetInvocationException e) when (e.InnerException is DivideByZeroException)
            {
                // Division by zero, as in div(1, 0), becomes an OCL run-time error at the call's
                // offset in the expression.
                throw new Eco.Internal.EBoldOclRunTimeError(Borland.Delphi.Units.System.LoadResourceString(typeof(Eco.Internal.Units.BoldOclError), Eco.Internal.Units.BoldOclError.borteDivisionByZero), new object[] { Params.pos }, Eco.Internal.EBoldOCLError.ErrorOptions.None);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the method's own exception with its original stack trace instead of the
                // reflection wrapper.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            SetResult(Params, result);
        }
    }
}
