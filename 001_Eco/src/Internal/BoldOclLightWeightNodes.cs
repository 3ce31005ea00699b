/*
 * Defines two lightweight OCL syntax nodes: one refers to a variable binding, and one carries a
 * type name with a TopSortedIndex. Both store their constructor arguments in fields and expose
 * them as read-only properties. Both join visitor traversal by calling the base node's
 * AcceptVisitor before their own type-specific Visit callback.
 */
namespace Eco.Internal {
  using System;
  using System.ComponentModel;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using Borland.Delphi;

  using Eco;
  using Eco.Internal;
  using Eco.Ocl.Support;




  [Serializable()]
  [TUnitNameAttribute("Eco.Internal.BoldOclLightWeightNodes")]
  public class TBoldOLWVariableReference : TBoldOLWNode {
    
    /// <summary>
    /// Set only in the constructor and exposed through the read-only VariableBinding property.
    /// </summary>
    private TBoldOLWVariableBinding fVariableBinding;

    public TBoldOLWVariableReference(
      int Position,
      TBoldOLWVariableBinding VariableBinding
    ) : 
      base(Position) {
      fVariableBinding = VariableBinding;
    }

    /// <summary>
    /// The base node's AcceptVisitor runs before VisitTBoldOLWVariableReference, so the visitor
    /// receives the base callback first.
    /// </summary>
    public override void AcceptVisitor(TBoldOLWNodeVisitor V) {
      base.AcceptVisitor(V);
      V.VisitTBoldOLWVariableReference(this);
    }

    #region Properties

    [Browsable(false)]
    public TBoldOLWVariableBinding VariableBinding {
      get {
        TBoldOLWVariableBinding result;
        result = fVariableBinding;
        return result;
      }
    }

    #endregion

    /// <summary>
    /// Forces the unit class's type initializer to run before this type is first used.
    /// </summary>
    static TBoldOLWVariableReference() {
      RuntimeHelpers.RunClassConstructor(typeof(Eco.Internal.Units.BoldOclLightWeightNodes).TypeHandle);
    }
  }

  [Serializable()]
  [TUnitNameAttribute("Eco.Internal.BoldOclLightWeightNodes")]
  public class TBoldOLWTypeNode : TBoldOLWNode {
    
    private string fTypeName;
    /// <summary>
    /// Stored exactly as passed; the node does no range check on it.
    /// </summary>
    private int fTopSortedIndex;

    public TBoldOLWTypeNode(
      int Position,
      [In]string TypeName,
      int TopSortedIndex
    ) : 
      base(Position) {
      fTypeName = TypeName;
      fTopSortedIndex = TopSortedIndex;
    }

    /// <summary>
    /// Same order as the variable reference: the base AcceptVisitor first, then
    /// VisitTBoldOLWTypeNode.
    /// </summary>
    public override void AcceptVisitor(TBoldOLWNodeVisitor V) {
      base.AcceptVisitor(V);
      V.VisitTBoldOLWTypeNode(this);
    }

    #region Properties

    [Browsable(false)]
    public string TypeName {
      get {
        string result;
        result = fTypeName;
        return result;
      }
    }

    [Browsable(false)]
    public int TopSortedIndex {
      get {
        int result;
        result = fTopSortedIndex;
        return result;
      }
    }

    #endregion

    static TBoldOLWTypeNode() {
      RuntimeHelpers.RunClassConstructor(typeof(Eco.Internal.Units.BoldOclLightWeightNodes).TypeHandle);
    }
  }


}
