namespace Eco.Framework
{
    using System;
    using System.IO;

    /// <summary>A part of an object space that can be switched on and off and saved to a stream.</summary>
    public abstract class EcoSpacePart
    {
        /// <summary>Whether the part is active.</summary>
        public bool Active { get; private set; }

        /// <summary>Switches the part on.</summary>
        public void Activate()
        {
            if (!Active)
            {
                DoActivate();
                Active = true;
            }
        }

        /// <summary>Switches the part off.</summary>
        public void Deactivate()
        {
            if (Active)
            {
                DoDeactivate();
                Active = false;
            }
        }

        /// <summary>Writes the part's state.</summary>
        public void Serialize(Stream target, EcoSpaceSerializationConfig config)
        {
            DoSerialize(target, config);
        }

        /// <summary>Reads the part's state.</summary>
        public void Deserialize(Stream source)
        {
            DoDeserialize(source);
        }

        /// <summary>Work done on activation.</summary>
        protected virtual void DoActivate()
        {
        }

        /// <summary>Work done on deactivation.</summary>
        protected virtual void DoDeactivate()
        {
        }

        /// <summary>Writes the part's state.</summary>
        protected virtual void DoSerialize(Stream target, EcoSpaceSerializationConfig config)
        {
        }

        /// <summary>Reads the part's state.</summary>
        protected virtual void DoDeserialize(Stream source)
        {
        }

        /// <summary>Throws when a property the part needs has not been set.</summary>
        protected void EnsurePropertySet(object value, string propertyName)
        {
            if (value == null)
            {
                throw new InvalidOperationException(GetType().Name + "." + propertyName + " must be set before activation");
            }
        }
    }
}
