namespace Eco.Core.Controller
{
    /// <summary>A server object whose synced properties clients see; its id names it to them.</summary>
    public interface IController
    {
        /// <summary>The id clients know the controller by; 0 until it is first sent.</summary>
        ref int ControllerID { get; }
    }
}
