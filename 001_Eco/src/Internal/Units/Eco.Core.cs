/*
 * Holds static helpers for evaluating OCL expressions. CompareNodes and CompareElements order
 * values through IComparable, and DoSortList uses per-element sort keys to rebuild an iteration
 * node's result. FixSQLRegExp turns an SQL LIKE-style pattern into an anchored regular expression.
 * Smaller helpers check persistence of a many-valued association end, map an actual argument index
 * onto a formal parameter, and send trimmed text to conditional tracing. The only shared state is
 * the deduce-name table filled by a static constructor and a public flag.
 */
using System;
using Eco;
using Eco.UmlRt;
using Eco.Persistence;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Eco.Internal.Units;
using Eco.ObjectRepresentation;
using Eco.Cache;
using System.Text.RegularExpressions;
using Borland.Delphi;
using Eco.Support;
using Eco.Ocl.Support;
using Eco.Internal;
using System.Runtime.InteropServices;
using DelphiSystem = Borland.Delphi.Units.System;
namespace Eco.Internal.Units {
    public sealed class BoldOclSymbolImplementations {
        /// <summary>
        /// Compares the first two parameter values and returns CompareTo's sign: negative, zero or
        /// positive. When the two types differ, the value whose type conforms to the other is
        /// converted to that other type first. Types that conform in neither direction raise an
        /// EBoldOCLError.
        /// </summary>
        internal static int CompareNodes(IOclOperationParameters Params, IOclOperationSupport Support) {
            object V1;
            object V2;
            int result;
            Ocl.Support.IOclType T1 = Params.Values[0].OclType;
            Ocl.Support.IOclType T2 = Params.Values[1].OclType;
            // The same type object on both sides means no conversion is needed.
            if (object.ReferenceEquals((object)T1, (object)T2)) {
                V1 = Params.Values[0].Element.AsObject;
                V2 = Params.Values[1].Element.AsObject;
            } else if (T1.ConformsTo(T2)) {
                V1 = Support.ConvertElement(T2, Params.Values[0].Element);
                V2 = Params.Values[1].Element.AsObject;
            } else if (T2.ConformsTo(T1)) {
                V1 = Params.Values[0].Element.AsObject;
                V2 = Support.ConvertElement(T1, Params.Values[1].Element);
            } else {
                // The message text comes from the helper for the sTypesDoNotConform key, with both
                // type names as format arguments.
                string S = DelphiSystem.__n1ed976cf218efd4876055e6d(typeof(BoldOclConst), "Eco.Internal.BoldOclConst:sTypesDoNotConform");
                object[] A = new object[2];
                A[0] = T1.Name();
                A[1] = T2.Name();
                throw new EBoldOCLError(S, A, default(EBoldOCLError.ErrorOptions));
            }
            // Only V1 has to implement IComparable; V2 is passed in as is, so V1's CompareTo
            // decides whether it accepts V2.
            IComparable Cp = V1 as IComparable;
            if (Cp == null) {
                throw new EBoldOCLError(DelphiSystem.__n1ed976cf218efd4876055e6d(typeof(BoldOclConst), "Eco.Internal.BoldOclConst:sIComparableNotImplemented"));
            }
            result = Cp.CompareTo(V2);
            return result;
        }
        /// <summary>
        /// The pattern is escaped before the wildcards are replaced, so other metacharacters stay
        /// literal while the inserted ".*" and "." stay active. Example: "a%b_" escapes unchanged,
        /// becomes "a.*b.", then "^a.*b.$". A literal "." in S becomes "\." and still matches only
        /// a dot. The anchors force a whole-string match.
        /// </summary>
        internal static string FixSQLRegExp(string S) {
            string result;
            result = Regex.Escape(S).Replace("%", ".*");
            result = result.Replace('_', '.');
            result = "^" + result + "$";
            return result;
        }
        public static void InitializeSymbolImplementations() {
        }
    }
    public sealed class BoldOclLightWeightNodeMaker {
        /// <summary>
        /// Returns false for any feature that is not an association end, and for ends that are not
        /// ekHasMany. For a has-many end it returns the Persistent flag of its MainAssociationEnd,
        /// not of the end itself.
        /// </summary>
        internal static bool MainRolePersistent(IStructuralFeature Member) {
            bool result;
            result = false;
            if (((IFeature)Member).FeatureType == FeatureType.ftAssociationEnd) {
                IAssociationEnd A = (IAssociationEnd)(object)Member;
                if (A.AssociationEndKind == AssociationEndKind.ekHasMany) {
                    result = ((IStructuralFeature)A.MainAssociationEnd).Persistent;
                }
            }
            return result;
        }
        public static void InitializeLightWeightNodeMaker() {
        }
    }
    public sealed class BoldOclEvaluator {
        /// <summary>
        /// Compares two key lists position by position and stops at the first nonzero result. List2
        /// must have at least List1.Count entries, and an empty List1 gives 0. A null sorts before
        /// any value. Example: keys (1, "b") against (1, "a") give 0 and then a positive result,
        /// which turns negative if the second key is descending.
        /// </summary>
        internal static int CompareElements(ArrayList List1, ArrayList List2) {
            int result;
            int I = 0;
            result = 0;
            while ((result == 0) && (I < List1.Count)) {
                object Value1 = ((IElement)List1[I]).AsObject;
                object Value2 = ((IElement)List2[I]).AsObject;
                if ((Value1 == null) && (Value2 == null)) {
                    result = 0;
                } else if (Value1 == null) {
                    result = -1;
                } else if (Value2 == null) {
                    result = 1;
                } else {
                    // Throws with the value's runtime type name, formatted under the current
                    // culture.
                    if (!(Value1 is IComparable)) {
                        CultureInfo TheCurrentCulture = System.Globalization.CultureInfo.CurrentCulture;
                        string S = DelphiSystem.__n1ed976cf218efd4876055e6d(typeof(BoldOclConst), "Eco.Internal.BoldOclConst:sIComparableNotImplemented");
                        object[] A = new object[1];
                        A[0] = Value1.GetType().ToString();
                        throw new EBoldOCLError(string.Format(TheCurrentCulture, S, A));
                    }
                    result = ((IComparable)Value1).CompareTo(Value2);
                }
                // Only List1's entry is checked for a direction. The flip also applies to the null
                // cases, so a descending key puts nulls last.
                if ((List1[I] is SortElement) && (((SortElement)List1[I]).Direction == OclSortDirection.osdDescending)) {
                    result = -result;
                }
                ++I;
            }
            return result;
        }
        internal static void DoSortList(TBoldOclIteration Node, IElementCollection BoldList, ArrayList SortKeys, TBoldOCLIteratorSpecifier Order) {
            int I;
            PlainObject SortObj;
            ArrayList SortedObjs = new ArrayList();
            for (I = 0; I <= ((ICollection)BoldList).Count - 1; I++) {
                SortObj = new PlainObject();
                SortObj.SortArg = (ArrayList)SortKeys[I];
                SortObj.SortObj = BoldList[I];
                SortedObjs.Add(SortObj);
            }
            SortedObjs.Sort(new ObjectComparer());
            IElementCollection ElCol = (IElementCollection)(object)Node.Element;
            for (I = 0; I <= ((ICollection)BoldList).Count - 1; I++) {
                ElCol.Add((SortedObjs[I] as PlainObject).SortObj);
            }
        }
        public static void InitializeEvaluator() {
        }
    }
    public sealed class BoldOclSemantics {
        /// <summary>
        /// Holds 19 texts fetched once in the static constructor, and each text's position in the
        /// array is its index.
        /// </summary>
        internal static readonly string[] BoldOclDeduceMethodName;
        static BoldOclSemantics() {
            BoldOclDeduceMethodName = new string[] {
                DelphiSystem.__n1ed976cf218efd4876055e6d(typeof(BoldOclConst), "Eco.Internal.BoldOclConst:sNoDeduceMethod"),
                DelphiSystem.__n1ed976cf218efd4876055e6d(typeof(BoldOclConst), "Eco.Internal.BoldOclConst:sSameTypeAsLoopVar"),
                DelphiSystem.__n1ed976cf218efd4876055e6d(typeof(BoldOclConst), "Eco.Internal.BoldOclConst:sSameTypeAsArg1"),
                DelphiSystem.__n1ed976cf218efd4876055e6d(typeof(BoldOclConst), "Eco.Internal.BoldOclConst:sSameTypeAsListElemOfArg1"),
                DelphiSystem.__n1ed976cf218efd4876055e6d(typeof(BoldOclConst), "Eco.Internal.BoldOclConst:sSameTypeAsArg2"),
                DelphiSystem.__n1ed976cf218efd4876055e6d(typeof(BoldOclConst), "Eco.Internal.BoldOclConst:sSameTypeAsArg3"),
                DelphiSystem.__n1ed976cf218efd4876055e6d(typeof(BoldOclConst), "Eco.Internal.BoldOclConst:sLeastCommonSuperTypeArg1Arg2"),
                DelphiSystem.__n1ed976cf218efd4876055e6d(typeof(BoldOclConst), "Eco.Internal.BoldOclConst:sLeastCommonSuperTypeArg2Arg3"),
                DelphiSystem.__n1ed976cf218efd4876055e6d(typeof(BoldOclConst), "Eco.Internal.BoldOclConst:sSameTypeAsListElemOfArg2"),
                DelphiSystem.__n1ed976cf218efd4876055e6d(typeof(BoldOclConst), "Eco.Internal.BoldOclConst:sTypeIsObjectList"),
                DelphiSystem.__n1ed976cf218efd4876055e6d(typeof(BoldOclConst), "Eco.Internal.BoldOclConst:sTypeIsMetaType"),
                DelphiSystem.__n1ed976cf218efd4876055e6d(typeof(BoldOclConst), "Eco.Internal.BoldOclConst:sTypeIsArg2"),
                DelphiSystem.__n1ed976cf218efd4876055e6d(typeof(BoldOclConst), "Eco.Internal.BoldOclConst:sArg1AsaBag"),
                DelphiSystem.__n1ed976cf218efd4876055e6d(typeof(BoldOclConst), "Eco.Internal.BoldOclConst:sArg1AsaSet"),
                DelphiSystem.__n1ed976cf218efd4876055e6d(typeof(BoldOclConst), "Eco.Internal.BoldOclConst:sArg1AsaSequence"),
                DelphiSystem.__n1ed976cf218efd4876055e6d(typeof(BoldOclConst), "Eco.Internal.BoldOclConst:sArg1AsaOrderedSet"),
                DelphiSystem.__n1ed976cf218efd4876055e6d(typeof(BoldOclConst), "Eco.Internal.BoldOclConst:sListWithTypeOfArg2"),
                DelphiSystem.__n1ed976cf218efd4876055e6d(typeof(BoldOclConst), "Eco.Internal.BoldOclConst:sBoolean_TypesMustShareDomain"),
                DelphiSystem.__n1ed976cf218efd4876055e6d(typeof(BoldOclConst), "Eco.Internal.BoldOclConst:sTypeIsObject")
            };
        }
        /// <summary>
        /// Maps an actual argument index onto a formal parameter. Indexes below the formal count
        /// come back unchanged, and higher ones step back by RepeatParameters until they fall below
        /// it. Example: with 3 formals and RepeatParameters 2, index 5 goes to 3 and then to 1. A
        /// null FormalParameters counts as zero formals.
        /// </summary>
        internal static int GetFormArgIndex(int ActArgIndex, IOclOperation op) {
            int result;
            for (result = ActArgIndex; result >= ((op.FormalParameters != null) ? op.FormalParameters.Length : 0); result -= op.RepeatParameters) {
                ;
            }
            return result;
        }
        public static void InitializeSemantics() {
        }
    }
    public sealed class BoldOclParserCoreBackend {
        public static void InitializeParserCoreBackend() {
        }
    }
    public sealed class BoldOcl {
        public static bool BoldOCLAllowCapitalMembers;
        /// <summary>
        /// Trim is called on s, so s must not be null. The trimmed text is traced only when the
        /// LogOcl switch allows it, under the "Eco.Ocl" category.
        /// </summary>
        public static void BoldOclLog([In] string s) {
            EcoSupport.TraceLogConditional(EcoLogSwitches.LogOcl, s.Trim(), "Eco.Ocl");
        }
        public static void InitializeBoldOcl() {
        }
    }
}
