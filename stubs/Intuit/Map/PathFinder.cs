// Stand-in for the vendor framework's path resolver (not the real library).
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Intuit.Ctg.Map
{
    /// <summary>Path macros ("$(Name)") and paths next to the calling assembly.</summary>
    public static class PathFinder
    {
        private static readonly Dictionary<string, string> myMacros = new Dictionary<string, string>();

        /// <summary>Defines (or redefines) the macro $(name).</summary>
        public static void AddMacroDefinition(string name, string value)
        {
            lock (myMacros)
            {
                myMacros[name] = value;
            }
            Logger.Instance().Info("Path macro " + name + "=" + value);
        }

        /// <summary>The relative path (macros expanded) joined to the folder of the calling assembly.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string CombineWithAbsolutePathOfCallingAssembly(string relativePath)
        {
            string folder = Path.GetDirectoryName(Assembly.GetCallingAssembly().Location);
            return Path.Combine(folder, Expand(relativePath));
        }

        private static string Expand(string path)
        {
            lock (myMacros)
            {
                foreach (KeyValuePair<string, string> macro in myMacros)
                {
                    path = path.Replace("$(" + macro.Key + ")", macro.Value);
                }
            }
            return path;
        }
    }
}
