namespace Eco.Internal
{
    using System;
    using System.Collections.Generic;
    using Eco.Framework;
    using Eco.ObjectRepresentation;
    using Eco.Services;
    using Eco.Subscription;
    using Eco.UmlRt;
    using Eco.UmlRt.Impl;

    /// <summary>
    /// Computes a derived member from its derivation OCL on the member's object each time it is read,
    /// so it follows its inputs. The evaluation subscribes to the inputs it reads: when one of them
    /// changes, the member's own subscribers are told once that the member changed.
    /// </summary>
    public class OclDerivedMemberManager : IDerivedMemberManager
    {
        private readonly IOclService oclService;
        private readonly Dictionary<KeyValuePair<DefaultFrontsideLocator, IStructuralFeature>, InputChanged> watchers = new Dictionary<KeyValuePair<DefaultFrontsideLocator, IStructuralFeature>, InputChanged>();

        /// <summary>Sets the service that evaluates the derivations.</summary>
        public OclDerivedMemberManager(IOclService oclService)
        {
            this.oclService = oclService;
        }

        /// <summary>The value of the derivation of the member on its object.</summary>
        public object GetMemberValue(IProperty member)
        {
            var owner = (DefaultFrontsideLocator)((TBoldMemberPropertyAdapter)member).get_Owner();
            var key = new KeyValuePair<DefaultFrontsideLocator, IStructuralFeature>(owner, member.StructuralFeature);
            if (!watchers.TryGetValue(key, out InputChanged changed) || !changed.IsAlive)
            {
                changed = new InputChanged(owner, member.StructuralFeature);
                watchers[key] = changed;
            }
            return oclService.EvaluateAndSubscribe(owner, ((StructuralFeature)member.StructuralFeature).DerivationOcl.Body, changed, changed).AsObject;
        }

        /// <summary>Tells the member's subscribers once, at the first change of an input read by one evaluation.</summary>
        private sealed class InputChanged : ISubscriber
        {
            private readonly DefaultFrontsideLocator owner;
            private readonly IStructuralFeature feature;

            public InputChanged(DefaultFrontsideLocator owner, IStructuralFeature feature)
            {
                this.owner = owner;
                this.feature = feature;
            }

            public bool IsAlive { get; private set; } = true;

            public void Receive(object sender, EventArgs e)
            {
                if (IsAlive)
                {
                    IsAlive = false;
                    owner.MemberChanged(feature);
                }
            }
        }
    }
}
