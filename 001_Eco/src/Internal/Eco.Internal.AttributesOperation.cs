/*
 * Evaluates an OCL operation that takes a type and returns a string list of its attribute names.
 * Init declares one type parameter and a string-list result. Evaluate builds a fresh list and
 * fills it from the class's structural features, raising a runtime error when the classifier is
 * not a class.
 */
using System;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Eco.Ocl.Support;
using Eco.UmlRt;
using Eco.ObjectRepresentation;
using Eco.Internal;
namespace Eco.Internal
{
    /// <summary>
    /// Backing class for the 'attributes' Ocl operation
    /// </summary>
    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpAttributes")]
    internal class AttributesOperation : OclOperationBase
    {
        protected override void Init()
        {
            // Declares exactly one parameter, which Evaluate reads as Values[0].
            InternalInit("attributes", new IOclType[]
            {
                base.Support.TypeType
            }, base.Support.StringListType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // The empty list is attached before filling, so a class without attributes yields an
            // empty list.
            Params.Result.SetOwnedElement(base.Support.CreateNewVariable(Params.Result.OclType));
            if (Params.Values[0].ClassifierValue.ClassifierType == ClassifierType.instance)
            {
                IClass LClass;
                LClass = (IClass)(Params.Values[0].ClassifierValue);
                for (int i = 0; i <= LClass.AllStructuralFeatures.Count - 1; i++)
                {
                    IFeature LAtt;
                    LAtt = (LClass).AllStructuralFeatures[i];
                    // Features of any other kind are skipped.
                    if (LAtt.FeatureType == FeatureType.AttributeType)
                    {
                        // Each name is wrapped in a new string variable so it can join the result
                        // collection.
                        IElement Temp = (IElement)(base.Support.CreateNewVariable(base.Support.StringType));
                        Temp.AsObject = (Object)(LAtt.Name);
                        ((IElementCollection)(object)Params.Result.Element).Add(Temp);
                    };

                };

            }
            else
            {
                // The error message includes the classifier's name.
                throw new EBoldOclRunTimeError(Borland.Delphi.Units.System.LoadResourceString(typeof(Eco.Internal.Units.BoldOclError), "Eco.Internal.BoldOclError:borteNonClassAttribute"), new object[] { (byte)0, Params.Values[0].ClassifierValue.Name }, default(EBoldOCLError.ErrorOptions));
            };
        }
    }
}
