using Mono.Cecil;
using Mono.Cecil.Cil;

namespace Eco.Fody.Extensions
{
	public static class MethodExtensions
	{
		/// <summary>
		/// True when the constructor calls another constructor of its own type, as a this(...)
		/// chain does. Only plain call opcodes are checked, and types are compared by reference.
		/// </summary>
		public static bool HasThisConstructorCall(this MethodDefinition constructor)
		{
			foreach(Instruction instruction in constructor.Body.Instructions)
			{
				if(instruction.OpCode.Code != Code.Call) continue;
				if(!(instruction.Operand is MethodReference operand)) continue;
				if(operand.Name != ".ctor") continue;
				if(operand.DeclaringType != constructor.DeclaringType) continue;
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Copies the signature and attributes but leaves the body empty. Parameters get fresh
		/// definitions, and generic parameters are owned by the clone.
		/// </summary>
		public static MethodDefinition CopyWithoutBody(this MethodDefinition method, string newName)
		{
			MethodDefinition clone = new MethodDefinition(newName, method.Attributes, method.ReturnType);
			foreach(CustomAttribute attribute in method.CustomAttributes)
			{
				clone.CustomAttributes.Add(attribute.Copy());
			}

			foreach(ParameterDefinition parameter in method.Parameters)
				clone.Parameters.Add(new ParameterDefinition(parameter.Name, parameter.Attributes, parameter.ParameterType));
		
			foreach(GenericParameter parameter in method.GenericParameters)
				clone.GenericParameters.Add(new GenericParameter(parameter.Name, clone));
		
			return clone;
		}
		
		/// <remarks>
		/// Copy bodies of two methods is quite unsafe operation.
		/// Original method's body must be replaced with new one and all previous body must be marked as invalid.
		/// However we know that new body using instructions from old body and if they are disposed weaving is failed with NullReferenceException.
		/// The proper solution should more complex that would be correctly use data from old body.
		/// Here we reuse some data from old body assuming it's safe because old body of the field getter will never be executed.
		/// </remarks>
		public static void SetBodyUnsafe(this MethodDefinition method, MethodBody sourceBody)
		{
			// The new body takes over the source body's instruction, variable and handler objects
			// rather than copies, so the source body must not be emitted again.
			MethodBody result = method.Body = new MethodBody(method);
			foreach(Instruction instruction in sourceBody.Instructions)
				result.Instructions.Add(instruction);
			if(sourceBody.HasVariables)
				foreach(VariableDefinition variable in sourceBody.Variables)
					result.Variables.Add(variable);
			if(sourceBody.HasExceptionHandlers)
				foreach(ExceptionHandler handler in sourceBody.ExceptionHandlers)
					result.ExceptionHandlers.Add(handler);
			result.InitLocals = sourceBody.InitLocals;
			result.MaxStackSize = sourceBody.MaxStackSize;
			// Stack size and local token are copied as they are, since the instructions are
			// unchanged.
			result.LocalVarToken = sourceBody.LocalVarToken;
		}
	}
}
