/*
 * Implements the OCL operation named constraints. It evaluates each constraint declared on an
 * object's class and on its supertypes, collecting a constraint-check element per constraint.
 * Evaluate creates an owned list as the result. For a single object, or for each object in a list,
 * it calls AddConstraintsOfClassAndSuperClasses. That method evaluates every constraint body
 * against the object, passing the call's subscriber pair to the OCL service, and then recurses
 * into each supertype.
 */
namespace Eco.Internal {
  using System;
  using System.Collections;
  using System.Runtime.CompilerServices;
  using Borland.Delphi;
  using Eco;
  using Eco.ObjectRepresentation;
  using Eco.Ocl.Support;
  using Eco.Subscription;
  using Eco.UmlRt;

  [TUnitNameAttribute("Eco.Internal.BoldOclConstraintOperations")]
  public class TBOS_Constraints : OclOperationBase {
    /// <summary>
    /// Depth first: a class's own constraints are appended before those of its supertypes, taken in
    /// SuperTypes order. A supertype reachable along two paths is visited once per path.
    /// </summary>
    private void AddConstraintsOfClassAndSuperClasses(IOclOperationParameters Params, IElementCollection ResList, IObjectInstance Subject, IClass ClassTypeInfo, SubscriberPair Subscribers) {
      IEnumerator EnumValue;
      IConstraint aConstraint;
      IElement ConstraintValue;
      int Super;
      int SuperCount;
      EnumValue = ((IEnumerable)((IModelElement) ClassTypeInfo).Constraints).GetEnumerator();
      try {
        while (EnumValue.MoveNext()) {
          aConstraint = EnumValue.Current as IConstraint;
          // An empty or null body counts as satisfied and produces the constant true without
          // calling the OCL service.
          if (string.IsNullOrEmpty(aConstraint.Body.Body)) {
            ConstraintValue = this.Support.VariableFactory.CreateConstant(true);
          }
          else {
            ConstraintValue = this.Support.OclService.EvaluateAndSubscribe(Subject, aConstraint.Body.Body, Subscribers.ValueChangeSubscriber, Subscribers.ResubscribeSubscriber);
          }
          // Only Boolean results become constraint checks. Any other result raises
          // boertInvalidConstraintType with the position, constraint name, body and the result
          // type's name.
          if (ConstraintValue.AsObject is bool) {
            ResList.Add(this.Support.VariableFactory.CreateConstraintCheck(ConstraintValue.AsObject, aConstraint, Subject));
          }
          else {
            throw new EBoldOclRunTimeError(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(Eco.Internal.Units.BoldOclError),"Eco.Internal.BoldOclError:boertInvalidConstraintType"),new object[] { Params.pos, ((IModelElement) aConstraint).Name, aConstraint.Body.Body, ((IModelElement) ConstraintValue.UmlType).Name},EBoldOCLError.ErrorOptions.HandleLocally);
          }
        }
      }
      finally {
        // The enumerator is disposed when it supports IDisposable, even if a constraint throws.
        IDisposable Disposable;
        Disposable = EnumValue as IDisposable;
        if (Disposable != null) {
          Disposable.Dispose();
        }
        Disposable = null;
        EnumValue = null;
      }
      SuperCount = ((ICollection) ((IClassifier) ClassTypeInfo).SuperTypes).Count;
      for (Super = 0; Super < SuperCount; Super++) {
        AddConstraintsOfClassAndSuperClasses(Params, ResList, Subject, (IClass) ((IClassifier) ClassTypeInfo).SuperTypes[Super], Subscribers);
      }
    }

    protected override void Init() {
      // Declares one argument whose declared type is null; the result type is the support's
      // constraint list type.
      base.InternalInit("constraints", new IOclType[] { null }, base.Support.ConstraintListType);
    }

    public override void Evaluate(IOclOperationParameters Params) {
      IElementCollection Result;
      IElement _Self = null;
      IObjectInstance Instance;
      // A fresh variable of the result type is made owned by Params.Result and then fetched back
      // as a list to append to.
      Result = (IElementCollection) this.Support.CreateNewVariable(Params.Result.OclType);
      Params.Result.SetOwnedElement(Result);
      Result = this.Support.GetAsList(Params.Result);
      _Self = Params.Values[0].Element;
      // A null argument element leaves the result as an empty list.
      if (_Self != null) {
        if (_Self.ContentType == ContentType.List) {
          foreach (object Item in (IObjectList)_Self) {
            // A list item may be an object instance itself or an object that wraps one.
            Instance = (Item as IObjectInstance) ?? ((IObject)Item).ObjectInstance;
            AddConstraintsOfClassAndSuperClasses(Params, Result, Instance, ((IObjectContainer) Instance).UmlClass, Params.SubscriberBlock);
          }
        }
        else if (_Self.ContentType == ContentType.ctObject) {
          Instance = (((IObject)_Self).ObjectInstance);
          // An object without an instance adds no checks.
          if (Instance != null) {
            AddConstraintsOfClassAndSuperClasses(Params, Result, Instance, ((IObjectContainer) Instance).UmlClass, Params.SubscriberBlock);
          }
        }
      }
    }

    static TBOS_Constraints() {
      // Runs the BoldOclConstraintOperations unit initializer, the unit named in the class
      // attribute, rather than BoldOclSymbolImplementations.
      RuntimeHelpers.RunClassConstructor(typeof(Eco.Internal.Units.BoldOclConstraintOperations).TypeHandle);
    }

    public TBOS_Constraints() {
    }
  }


}
