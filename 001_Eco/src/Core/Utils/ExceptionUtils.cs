namespace Eco.Core.Utils
{
    using System;

    public static class ExceptionUtils
    {
        /// <summary>Finds the first exception of type <typeparamref name="T"/> in the chain: the exception itself, its inner exceptions, and every exception an <see cref="AggregateException"/> holds.</summary>
        public static bool TryFindExceptionOfType<T>(Exception exception, out T found) where T : Exception
        {
            found = null;
            if (exception == null) return false;
            if (exception is T match) { found = match; return true; }
            if (exception is AggregateException aggregate)
                foreach (var inner in aggregate.InnerExceptions)
                    if (TryFindExceptionOfType(inner, out found)) return true;
            return TryFindExceptionOfType(exception.InnerException, out found);
        }
    }
}
