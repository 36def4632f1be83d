/*
 * Returns the types an assembly can load. If some types fail to load, it returns those that did
 * load instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Extensions
{
    public static class AssemblyExtensions
    {
        public static Type[] GetLoadedTypes(this Assembly assembly)
        {
            IEnumerable<Type> types = new List<Type>();
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException exception)
            {
                // When loading fails partway, the exception's Types array holds null for each type
                // that failed to load, so those entries are filtered out.
                types = exception.Types.Where(item => item != null);
            }
            return types.ToArray();
        }
    }
}
