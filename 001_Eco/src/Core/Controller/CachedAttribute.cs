using System;

namespace Eco.Core.Controller
{
    /// <summary>
    /// Marks a read-only property whose getter result is kept until a property it reads is set;
    /// the build-time weaver adds the cache.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class CachedAttribute : Attribute
    {
    }
}
