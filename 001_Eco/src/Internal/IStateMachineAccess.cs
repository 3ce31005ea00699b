/*
 * Extends IObject with a way to get the owning instance, set the current state and get an undo
 * service, for use by state-machine code.
 */
using Borland.Delphi;
using Eco.ObjectRepresentation;
using Eco.Cache;
using Eco.Framework;
using Eco.Internal.Units;
using Eco.Services;
using Eco.UmlRt;
namespace Eco.Internal {
    [Borland.Delphi.TUnitNameAttribute("Eco.Internal.StateMachine")]
    public interface IStateMachineAccess : Eco.ObjectRepresentation.IObject {
        IObjectInstance GetOwner();
        void SetState(IState State);
        IUndoService get_UndoService();
    }
}
