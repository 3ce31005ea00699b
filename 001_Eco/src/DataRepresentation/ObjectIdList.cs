namespace Eco.DataRepresentation
{
    using System;
    using System.Collections.Generic;

    /// <summary>A list of object ids.</summary>
    [Serializable]
    public class ObjectIdList : List<ObjectId>
    {
    }
}
