namespace Eco.UmlRt.Impl
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Elements by dotted full name (such as "Machine.Region.State"), also reachable by any trailing
    /// part of the name ("Region.State", "State") as long as that part names a single element.
    /// </summary>
    public class PartialNameDictionary
    {
        private readonly Dictionary<string, object> byFullName = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, List<object>> byPartialName = new Dictionary<string, List<object>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Adds an element under its full name and every trailing part of it.</summary>
        public void Install(string fullName, object element)
        {
            if (fullName == null)
            {
                return;
            }
            byFullName[fullName] = element;
            string partial = fullName;
            while (true)
            {
                if (!byPartialName.TryGetValue(partial, out List<object> list))
                {
                    list = new List<object>();
                    byPartialName.Add(partial, list);
                }
                if (!list.Contains(element))
                {
                    list.Add(element);
                }
                int dot = partial.IndexOf('.');
                if (dot < 0)
                {
                    break;
                }
                partial = partial.Substring(dot + 1);
            }
        }

        /// <summary>The element with the full name, or null.</summary>
        public object ElementByFullName(string fullName)
        {
            return fullName != null && byFullName.TryGetValue(fullName, out object element) ? element : null;
        }

        /// <summary>The one element whose name ends with the partial name, or null when none or several.</summary>
        public object ElementByPartialName(string partialName)
        {
            object exact = ElementByFullName(partialName);
            if (exact != null)
            {
                return exact;
            }
            return partialName != null && byPartialName.TryGetValue(partialName, out List<object> list) && list.Count == 1 ? list[0] : null;
        }
    }
}
