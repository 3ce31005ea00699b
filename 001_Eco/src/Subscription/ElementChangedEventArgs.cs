namespace Eco.Subscription
{
    using System;
    using Eco.ObjectRepresentation;

    /// <summary>Tells a subscriber which element changed.</summary>
    public class ElementChangedEventArgs : EventArgs
    {
        /// <summary>Sets the element.</summary>
        public ElementChangedEventArgs(IElement element)
        {
            Element = element;
        }

        /// <summary>The changed element.</summary>
        public IElement Element { get; }
    }
}
