/*
 * Reads the Shop and broken example models from their attributes, prints the Shop model's
 * packages, classes, members, state machines, associations, converters and errors, then only the
 * broken model's errors, and runs each demo in turn. Main returns 0 only when the Shop model has
 * no errors and the broken model reports at least one, and 1 otherwise.
 */
namespace Eco.Example
{
    using System;
    using System.Linq;
    using Eco.UmlRt;
    using Eco.UmlRt.Impl;

    /// <summary>Loads the example models from their attributes and prints what the framework read.</summary>
    public static class Program
    {
        /// <summary>Prints the Shop model, then the errors the reader reports for the broken model.</summary>
        public static int Main()
        {
            // Both models are loaded before any demo runs; the demos load the Shop model again
            // through DemoSpace.LoadModel.
            EcoTypeSystem shop = Load(typeof(ShopSpace));
            PrintModel(shop);
            Console.WriteLine();
            Console.WriteLine("Model with a mistake (" + typeof(BrokenSpace).Name + "):");
            EcoTypeSystem broken = Load(typeof(BrokenSpace));
            PrintErrors(broken);
            ObjectsDemo.Run();
            OclDemo.Run();
            StateMachineDemo.Run();
            UndoDemo.Run();
            PersistenceDemo.Run();
            // Worked: a Shop model with 0 errors and a broken model with 2 give 0; any Shop error,
            // or 0 broken errors, gives 1.
            return shop.Errors.Count == 0 && broken.Errors.Count > 0 ? 0 : 1;
        }

        private static EcoTypeSystem Load(Type ecoSpaceType)
        {
            // Builds the type system from the attributes on the given space type and casts it to
            // EcoTypeSystem for its concrete members.
            return (EcoTypeSystem)new TypeSystemServiceImpl(ecoSpaceType).get_TypeSystem();
        }

        private static void PrintModel(EcoTypeSystem model)
        {
            Console.WriteLine("Model " + model.Name);
            foreach (Package package in model.Packages)
            {
                Console.WriteLine("  package " + package.Name + " (" + package.Classes.Count + " classes, " + package.Associations.Count + " associations)");
            }
            // Classes are walked in TopSortedClasses order, the same order DemoSpace hands to the
            // cache.
            foreach (UmlClass c in model.TopSortedClasses)
            {
                Console.WriteLine("  class " + c.Name + (c.SuperClass != null ? " : " + c.SuperClass.Name : string.Empty));
                foreach (IFeature feature in c.Features)
                {
                    Console.WriteLine("    " + Describe(feature));
                }
                if (c.StateMachine != null)
                {
                    PrintStateMachine(c.StateMachine);
                }
            }
            foreach (UmlAssociation association in model.AllAssociations)
            {
                Console.WriteLine("  association " + association.Name + ": " + End(association[0]) + " <-> " + End(association[1]));
            }
            // Asks three fixed source and target type pairs whether the model has a converter, the
            // last two for assignment.
            Console.WriteLine("  converters: Int32 -> Double " + Has(model, typeof(int), typeof(double), false)
                + ", Double -> Single on assignment " + Has(model, typeof(double), typeof(float), true)
                + ", String -> Char on assignment " + Has(model, typeof(string), typeof(char), true));
            PrintErrors(model);
        }

        private static string Describe(IFeature feature)
        {
            // Chooses a format by the feature's kind: attributes, association ends and methods
            // each get their own line, anything else prints its name alone.
            switch (feature)
            {
                case IAttribute attribute:
                    // The derivation is shown only for derived attributes and the length only when
                    // above 0, so a plain attribute prints just its name, type and nullability.
                    string derived = attribute.IsDerived ? " derived = " + ((StructuralFeature)attribute).DerivationOcl.Body : string.Empty;
                    string state = attribute.IsStateAttribute ? " (state attribute)" : string.Empty;
                    string length = attribute.Length > 0 ? " length " + attribute.Length : string.Empty;
                    return "attribute " + attribute.Name + " : " + attribute.Type_.Name + (attribute.AllowNull ? " (may be null)" : string.Empty) + length + derived + state;
                case IAssociationEnd end:
                    return "association end " + end.Name + " -> " + end.Class_.Name + " [" + end.Multiplicity + "]"
                        + (end.Ordering == OrderingKind.Ordered ? " ordered" : string.Empty)
                        + (end.DeleteAction == DeleteAction.Cascade ? " cascade delete" : string.Empty)
                        + ", type " + end.Type_.Name + ", opposite " + end.OppositeEnd.Name;
                case IMethod method:
                    // A parameter without a type prints with nothing after the colon, because
                    // p.Type?.Name is null then.
                    return "method " + method.Name + "(" + string.Join(", ", method.Parameters.Cast<IParameter>().Select(p => p.Name + " : " + p.Type?.Name)) + ")"
                        + (method.IsTrigger ? " trigger" : string.Empty);
                default:
                    return feature.Name;
            }
        }

        private static void PrintStateMachine(IEcoStateMachine machine)
        {
            Console.WriteLine("    state machine " + machine.Name + ", state attributes: " + string.Join(", ", machine.AllStateAttributes.Cast<IAttribute>().Select(a => a.Name)));
            foreach (IRegion region in machine.Regions)
            {
                Console.WriteLine("      initial state " + region.InitialState.Name);
                foreach (IState state in region.AllStates)
                {
                    string representation = string.Join(", ", state.Representation.Cast<IStateRepresentationPart>().Select(p => p.Attribute.Name + " = " + p.Value));
                    Console.WriteLine("      state " + state.Name + (state.IsFinalState ? " (final)" : string.Empty) + (representation.Length > 0 ? " [" + representation + "]" : string.Empty));
                }
                // The initial state is put ahead of AllStates so transitions leaving it, such as
                // Start to Open in Order's machine, are listed too.
                foreach (IVertex vertex in new[] { region.InitialState }.Concat(region.AllStates.Cast<IVertex>()))
                {
                    foreach (ITransition t in vertex.Outgoing)
                    {
                        // Trigger, guard and effect are added only when present; a null or empty
                        // guard or effect body adds nothing.
                        Console.WriteLine("      transition " + t.Source.Name + " -> " + t.Target.Name
                            + (t.Trigger != null ? " on " + t.Trigger.Name : string.Empty)
                            + (string.IsNullOrEmpty(t.Guard?.Body) ? string.Empty : " [" + t.Guard.Body + "]")
                            + (string.IsNullOrEmpty(t.Effect?.Body) ? string.Empty : " / " + t.Effect.Body));
                    }
                }
            }
        }

        private static string End(AssociationEndNormal end)
        {
            // An end prints as its owner's name, a dot and its own name, with a marker when it
            // cannot be navigated.
            return end.Owner.Name + "." + end.Name + (end.IsNavigable ? string.Empty : " (not navigable)");
        }

        private static string Has(EcoTypeSystem model, Type source, Type target, bool forAssignment)
        {
            // Prints yes when GetConverter returns a converter and no when it returns null.
            return model.GetConverter(source, target, forAssignment) != null ? "yes" : "no";
        }

        private static void PrintErrors(EcoTypeSystem model)
        {
            Console.WriteLine("  errors: " + model.Errors.Count);
            foreach (string error in model.Errors)
            {
                // Only the first line of each error is printed, with trailing whitespace such as a
                // carriage return trimmed.
                Console.WriteLine("    " + error.Split('\n')[0].TrimEnd());
            }
        }
    }
}
