namespace Eco.Shared.Items
{
    /// <summary>What a user wants to do on property that an authorization check is about.</summary>
    public enum AccessType
    {
        None,
        /// <summary>Enter and use what stands there.</summary>
        CanAccess,
        /// <summary>Act as the owner.</summary>
        FullAccess,
    }
}
