namespace Eco.Internal
{
    using Eco.ObjectRepresentation;
    using Eco.Persistence;
    using Eco.Services;

    /// <summary>The stored objects that meet a condition, as objects of the space.</summary>
    public class PersistenceServiceImpl : IPersistenceService
    {
        private readonly TBoldSystemPersistenceHandler handler;
        private readonly DefaultFrontsidePolicy frontside;

        /// <summary>Sets the handler that asks the store and the front side that gives the objects.</summary>
        public PersistenceServiceImpl(TBoldSystemPersistenceHandler handler, DefaultFrontsidePolicy frontside)
        {
            this.handler = handler;
            this.frontside = frontside;
        }

        /// <summary>The stored objects that meet a condition, at most maxAnswers (-1: all) from offset.</summary>
        public IObjectList GetAllWithCondition(AbstractCondition condition, int maxAnswers, int offset)
        {
            return frontside.LocatorCollectionToIObjectList(handler.GetAllWithCondition(condition, maxAnswers, offset), null);
        }
    }
}
