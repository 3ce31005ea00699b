namespace Eco.DataRepresentation
{
    using System;

    /// <summary>Stored value of a single-valued association end: the linked id and its order number.</summary>
    [Serializable]
    public class SingleAssociationEnd
    {
        /// <summary>Sets the linked id and order number.</summary>
        public SingleAssociationEnd(ObjectId id, int orderNo)
        {
            Id = id;
            OrderNo = orderNo;
        }

        /// <summary>The linked object, or null.</summary>
        public ObjectId Id { get; }

        /// <summary>Position in the opposite ordered end, or -1.</summary>
        public int OrderNo { get; }
    }

    /// <summary>Stored value of a multi-valued association end: the linked ids.</summary>
    [Serializable]
    public class MultiAssociationEnd
    {
        /// <summary>Sets the linked ids.</summary>
        public MultiAssociationEnd(ObjectIdList ids)
        {
            Ids = ids;
        }

        /// <summary>The linked objects.</summary>
        public ObjectIdList Ids { get; }
    }

    /// <summary>Stored value of a single end realised through a link object.</summary>
    [Serializable]
    public class IndirectSingleAssociationEnd
    {
        /// <summary>Sets the link object and the linked object.</summary>
        public IndirectSingleAssociationEnd(ObjectId linkObjectId, ObjectId linkedId)
        {
            LinkObjectId = linkObjectId;
            LinkedId = linkedId;
        }

        /// <summary>The link object.</summary>
        public ObjectId LinkObjectId { get; }

        /// <summary>The linked object.</summary>
        public ObjectId LinkedId { get; }
    }

    /// <summary>Stored value of a multi-valued end realised through link objects.</summary>
    [Serializable]
    public class IndirectMultiAssociationEnd
    {
        /// <summary>Sets the link objects and the linked objects (same order).</summary>
        public IndirectMultiAssociationEnd(ObjectIdList linkObjectIds, ObjectIdList linkedIds)
        {
            LinkObjectIds = linkObjectIds;
            LinkedIds = linkedIds;
        }

        /// <summary>The link objects.</summary>
        public ObjectIdList LinkObjectIds { get; }

        /// <summary>The linked objects.</summary>
        public ObjectIdList LinkedIds { get; }
    }
}
