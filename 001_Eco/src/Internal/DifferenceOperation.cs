/*
 * Computes an OCL list difference: the result starts as the first list value and loses the
 * elements found in the second. A null first list yields the default value, and a null second list
 * yields the first unchanged.
 */
namespace Eco.Internal
{
  using System;
  using System.Runtime.CompilerServices;
  using Eco.ObjectRepresentation;
  using Eco.Ocl.Support;
  using Eco.Internal.Units;


  [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpdifference")]
  internal class DifferenceOperation : OclOperationBase
  {
    protected override void Init()
    {
      // Takes two list arguments and deduces their common type as the result type.
      base.InternalInit("difference", new IOclType[] { Support.ListType, Support.ListType }, OclResultTypeDeduceMethod.CommonType);
      this.ArgsNeedCommonType = true;
    }


    public override void Evaluate(IOclOperationParameters Params)
    {
      if (Support.GetAsList(Params.Values[0]) == null)
      {
        Params.Result.SetDefaultValue(Support);
        return;
      }

      if (Support.GetAsList(Params.Values[1]) == null)
      {
        Support.TransferOrClone(Params.Values[0], Params.Result);
        return;
      }

      Support.TransferOrClone(Params.Values[0], Params.Result);
      IElementCollection other = Support.GetAsList(Params.Values[1]);
      IElementCollection result = Support.GetAsList(Params.Result);
      int i;
      // A read-only result cannot be edited in place, so it is cloned and stored as the owned
      // result first.
      if (result.ReadOnly)
      {
        result = (IElementCollection)result.CloneValue(false);
        Params.Result.SetOwnedElement(result);
      }
      // Each element of the second list removes at most one occurrence, so [a,a,b] minus [a] gives
      // [a,b].
      for (int itemNr = 0, stop_ = other.Count - 1; itemNr <= stop_; itemNr++)
      {
        i = result.IndexOf(other[itemNr]);
        if (i != -1)
          result.RemoveAt(i);
      }
    }

    static DifferenceOperation()
    {
      // Forces the static constructor of BoldOclSymbolImplementations to run before this type is
      // used.
      RuntimeHelpers.RunClassConstructor(typeof(BoldOclSymbolImplementations).TypeHandle);
    }
  }
}
