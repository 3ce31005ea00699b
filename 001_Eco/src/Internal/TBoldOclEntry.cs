/*
 * Holds one parsed OCL expression with its text, checked context, self binding and flags TBoldOcl
 * uses to share cached entries and check or evaluate constants once.
 */
namespace Eco.Internal {
using Borland.Delphi;
using Eco.UmlRt;
using Eco.ObjectRepresentation;
using Eco.Services;

/* TBoldOclEntry */
public class TBoldOclEntry {

  public TBoldOclEntry(string Str, TBoldOclNode OclNode) 
  {
    this.firstSemanticPass = true;
    this.OclString = Str;
    this.Ocl = OclNode;
  }

  public string OclString;
  public TBoldOclVariableBinding SelfVar;
  public IEcoTypeSystem Model;
  public IClassifier Context;
  public bool firstSemanticPass=true;
  public bool EvaluatedOnce;
  public bool OwnedByDictionary;
  public TBoldOclNode Ocl; 
  /// <summary>
  /// Called when releasing a dictionary-owned entry after evaluation.
  /// </summary>
  public void ClearReferencedValues() {
    SelfVar.ClearReferencedValues();
    Ocl.ClearReferencedValues();
  }
  public bool UsedByOtherEvaluation;
  public void Free() {
    TObjectHelper.Free(this);
  }
}
} // namespace
