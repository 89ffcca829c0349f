/*
 * Logs, in one Info entry, every loaded assembly that is not dynamic, sorted by module name, with
 * its file version and its assembly version.
 */
using System;
using System.Linq;
using System.Text;
using NLog;
using System.Diagnostics;
using System.Reflection;

namespace ObleRel.Server
{
    public static class LibraryTools
    {
        public static void GetAssembliesVersion(Logger log)
        {
            StringBuilder sb = new StringBuilder();
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            int count = 0;

            sb.AppendLine("Nb assemblies: {0}");
            foreach (Assembly assembly in assemblies.OrderBy(l => l.ManifestModule.Name))
            {
                if (!assembly.IsDynamic)
                {
                    sb.AppendLine($"{assembly.ManifestModule.Name} ==> {FileVersionInfo.GetVersionInfo(assembly.Location).FileVersion} ==> {assembly.GetName().Version}");
                    count++;
                }
            }

            // The count is passed as the message argument, filling the {0} placeholder on the
            // first line.
            log.Info(sb.ToString(), count);
        }
    }
}
