/*
 * Adds t to the list, or, if an entry with t's Id already exists, calls Update on that entry
 * instead and leaves t out.
 */
namespace ObleRel.Client
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class InddExtension
    {
        public static void AddOrUpdate(this List<InddItem> list, InddItem t)
        {
            if (list.Count(i => i.Id == t.Id) > 0)
            {
                list.Where(i => i.Id == t.Id).First().Update();
            }
            else
            {
                list.Add(t);
            }
        }
    }
}
