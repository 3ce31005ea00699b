namespace Eco.UmlRt
{
    /// <summary>Converts a value of one model type to another.</summary>
    public interface ITypeConverter
    {
        /// <summary>The converted value.</summary>
        object Convert(object value);
    }
}
