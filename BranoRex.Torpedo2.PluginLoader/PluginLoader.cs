/*
 * Loads an assembly from a file path and returns an instance of the first exported type that
 * implements a named plugin interface and has a public parameterless constructor, or null if no
 * type qualifies. Deriving from MarshalByRefObject lets callers create the loader in another
 * application domain and call it through a proxy. Both methods run the same scan, each for a
 * different interface.
 */
using System;
using System.Reflection;
using System.Runtime.Remoting;
using System.Security.Permissions;
using BranoRex.Torpedo2.TMObjectModel.Interfaces;

namespace BranoRex.Torpedo2.PluginLoader {
    public class PluginLoader : MarshalByRefObject {
        public IThreatModelPlugin LoadImportExportPlugin(string assemblyFile) {
            Assembly currentAssembly = Assembly.LoadFrom(assemblyFile);
            IThreatModelPlugin oThreatModelPlugIn = null;
            Type[] foundTypes = currentAssembly.GetExportedTypes();
            for (int iAssemblyType = 0; iAssemblyType < foundTypes.Length; ++iAssemblyType) {
                Type currentType = foundTypes[iAssemblyType];
                // FilterTypeName matches the interface's simple name, not its namespace-qualified
                // name, so an interface with that name in any namespace counts.
                if (currentType.FindInterfaces(Module.FilterTypeName, "IThreatModelPlugin").Length == 1) {
                    // A type without a public parameterless constructor is skipped, and the scan
                    // moves on to the next type.
                    ConstructorInfo ctor = currentType.GetConstructor(new System.Type[] { });
                    if (ctor != null) {
                        oThreatModelPlugIn = (IThreatModelPlugin)ctor.Invoke(null);
                        return oThreatModelPlugIn;
                    }
                }
            }
            // Also reached when the assembly exports no types.
            return null;
        }

        public ICalculateRisk LoadRiskPlugin(string assemblyFile) {
            Assembly currentAssembly = Assembly.LoadFrom(assemblyFile);
            ICalculateRisk risk = null;
            Type[] foundTypes = currentAssembly.GetExportedTypes();
            for (int iAssemblyType = 0; iAssemblyType < foundTypes.Length; ++iAssemblyType) {
                Type currentType = foundTypes[iAssemblyType];
                // This uses the same simple-name match as the import/export loader, here for
                // ICalculateRisk.
                if (currentType.FindInterfaces(Module.FilterTypeName, "ICalculateRisk").Length == 1) {
                    ConstructorInfo ctor = currentType.GetConstructor(new System.Type[] { });
                    if (ctor != null) {
                        risk = (ICalculateRisk)ctor.Invoke(null);
                        return risk;
                    }
                }
            }
            return null;
        }
    }
}
