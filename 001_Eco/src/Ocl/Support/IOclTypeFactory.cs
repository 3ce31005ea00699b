namespace Eco.Ocl.Support
{
    using Eco.UmlRt;

    /// <summary>Makes OCL types.</summary>
    public interface IOclTypeFactory
    {
        /// <summary>The OCL type of a model type.</summary>
        IOclType TypeForClassifier(IClassifier classifier);

        /// <summary>The type of type values.</summary>
        IOclType get_TypeType();
    }
}
