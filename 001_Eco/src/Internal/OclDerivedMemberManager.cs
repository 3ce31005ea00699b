namespace Eco.Internal
{
    using System;
    using Eco.Framework;
    using Eco.ObjectRepresentation;
    using Eco.Services;
    using Eco.Subscription;
    using Eco.UmlRt;
    using Eco.UmlRt.Impl;

    /// <summary>
    /// Computes a derived member from its derivation OCL on the member's object each time it is read,
    /// so it follows its inputs. The evaluation subscribes to the inputs it reads: when one of them
    /// changes, the member's own subscribers are told that the member changed.
    /// </summary>
    public class OclDerivedMemberManager : IDerivedMemberManager
    {
        private readonly IOclService oclService;

        /// <summary>Sets the service that evaluates the derivations.</summary>
        public OclDerivedMemberManager(IOclService oclService)
        {
            this.oclService = oclService;
        }

        /// <summary>The value of the derivation of the member on its object.</summary>
        public object GetMemberValue(IProperty member)
        {
            var owner = (DefaultFrontsideLocator)((TBoldMemberPropertyAdapter)member).get_Owner();
            var changed = new InputChanged(owner, member.StructuralFeature);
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
