/*
 * Writes one Info log entry that lists every loaded, non-dynamic assembly, sorted by module name,
 * with its file version and its assembly version.
 */
using NLog;
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;

namespace ObleRel.Client
{
    public static class LibraryTools
    {
        public static void GetAssembliesVersion(Logger log)
        {
            StringBuilder sb = new StringBuilder();
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            int i = 0;
            // The logger fills the {0} placeholder with the count i passed at the end, so the
            // header shows how many assemblies were listed.
            sb.AppendLine("Nb assemblies: {0}");
            foreach (Assembly assembly in assemblies.OrderBy(l => l.ManifestModule.Name))
            {
                // Dynamic assemblies have no file location, so FileVersionInfo cannot be read for
                // them.
                if (assembly.IsDynamic == false)
                {
                    sb.AppendLine(String.Format("{0} ==> {1} ==> {2}", assembly.ManifestModule.Name, FileVersionInfo.GetVersionInfo(assembly.Location).FileVersion, assembly.GetName().Version));
                    i++;
                }
            }
            log.Info(sb.ToString(), i);
        }
    }
}
