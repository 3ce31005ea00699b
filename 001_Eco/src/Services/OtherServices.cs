namespace Eco.Services
{
    /// <summary>Creates objects.</summary>
    public interface IObjectFactoryService
    {
    }

    /// <summary>Maps objects to external ids and back.</summary>
    public interface IExternalIdService
    {
        /// <summary>The external id of an object.</summary>
        string IdForObject(Eco.ObjectRepresentation.IObject obj);

        /// <summary>The object with an external id, or null.</summary>
        Eco.ObjectRepresentation.IObject ObjectForId(string id);
    }

    /// <summary>Lists all objects of a class.</summary>
    public interface IExtentService
    {
        /// <summary>All objects of a class and its subclasses.</summary>
        Eco.ObjectRepresentation.IElementCollection AllInstances(Eco.UmlRt.IClass umlClass);
    }

    /// <summary>Fetches and stores objects.</summary>
    public interface IPersistenceService
    {
        /// <summary>The stored objects that meet a condition, at most maxAnswers (-1: all) from offset.</summary>
        Eco.ObjectRepresentation.IObjectList GetAllWithCondition(Eco.Persistence.AbstractCondition condition, int maxAnswers, int offset);
    }

    /// <summary>Reads objects as they were at earlier versions.</summary>
    public interface IVersionService
    {
        /// <summary>The time at which a timestamp (a version number) was made.</summary>
        System.DateTime TimeForTimeStamp(int timeStamp);

        /// <summary>The last timestamp made at or before a time.</summary>
        int TimeStampForTime(System.DateTime time);

        /// <summary>The timestamp of the last change of an object.</summary>
        int ObjectTimeStamp(Eco.ObjectRepresentation.IObject obj);
    }
}
