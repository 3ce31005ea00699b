namespace Eco.Ocl.Support
{
    /// <summary>An enumeration literal written #name, resolved by the type it is compared with.</summary>
    public interface IOclNamedEnumLiteral : IOclValue
    {
        /// <summary>The literal's name without the #.</summary>
        string Name { get; }
    }
}
