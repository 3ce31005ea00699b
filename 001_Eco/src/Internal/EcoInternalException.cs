/*
 * Assembly-internal exception type whose constructors forward an optional message and inner
 * exception to System.Exception.
 */
using System;

namespace Eco.Internal
{
    class EcoInternalException : Exception {
        public EcoInternalException() { }
        public EcoInternalException(string message) : base(message) { }
        public EcoInternalException(string message, Exception innerException) : base(message, innerException) { }
    }
}
