namespace Eco.Shared.Serialization
{
    /// <summary>
    /// A value serialized once, so that it can be sent many times without serializing it again.
    /// </summary>
    public class BSONCachedValue
    {
        private BSONCachedValue(BSONValue value)
        {
            this.Value = value;
            this.Bytes = value.ToBytes();
        }

        /// <summary>
        /// The value that was serialized.
        /// </summary>
        public BSONValue Value { get; }

        /// <summary>
        /// Its BSON bytes, made when it was cached.
        /// </summary>
        public byte[] Bytes { get; }

        /// <summary>
        /// Serializes the value now and keeps the result.
        /// </summary>
        public static BSONCachedValue Cache(BSONValue value)
        {
            return new BSONCachedValue(value ?? BSONValue.Null);
        }

        /// <summary>
        /// The text of the cached value.
        /// </summary>
        public override string ToString()
        {
            return this.Value.ToString();
        }
    }
}
