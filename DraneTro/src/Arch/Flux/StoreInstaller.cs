/*
 * Calls the store-installing step of every installed module that implements it, in install order,
 * so dependencies go first. An exception is logged with the module's type name, and the loop
 * continues.
 */
using UnityEngine;
using System;

namespace DraneTro.Arch.Flux {
    public static class StoreInstaller {
        public static void Run(FluxModulesInstaller runner) {
            var context = runner.GetContext();

            foreach (var installer in runner.GetInstallers()) {
                if (installer is IStoreInstaller storeInstaller) {
                    try {
                        storeInstaller.InstallStores(context);
                    } catch (Exception e) {
                        Debug.LogException(e);
                        Debug.LogErrorFormat("Failed to install {0} module stores", installer.GetType().Name);
                    }
                }
            }
        }
    }
}
