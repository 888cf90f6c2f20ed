/*
 * Calls the saga-installing step of every installed module that implements it, in install order,
 * so dependencies go first. An exception from one module is logged with its type name, and the
 * loop goes on.
 */
using UnityEngine;
using System;

namespace DraneTro.Arch.Flux {
    public static class SagaInstaller {
        public static void Run(FluxModulesInstaller runner, SagaMiddleware sagaMiddleware) {
            var context = runner.GetContext();

            foreach (var installer in runner.GetInstallers()) {
                if (installer is ISagaInstaller sagaInstaller) {
                    try {
                        sagaInstaller.InstallSagas(context, sagaMiddleware);
                    } catch (Exception e) {
                        Debug.LogException(e);
                        Debug.LogErrorFormat("Failed to install {0} module sagas", installer.GetType().Name);
                    }
                }
            }
        }
    }
}
