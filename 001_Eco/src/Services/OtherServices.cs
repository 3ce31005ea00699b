namespace Eco.Services
{
    /// <summary>Creates objects.</summary>
    public interface IObjectFactoryService
    {
    }

    /// <summary>Maps objects to external ids and back.</summary>
    public interface IExternalIdService
    {
    }

    /// <summary>Lists all objects of a class.</summary>
    public interface IExtentService
    {
    }

    /// <summary>Fetches and stores objects.</summary>
    public interface IPersistenceService
    {
    }

    /// <summary>Reads objects as they were at earlier versions.</summary>
    public interface IVersionService
    {
    }
}
