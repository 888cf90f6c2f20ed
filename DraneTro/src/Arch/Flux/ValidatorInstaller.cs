/*
 * Calls the validator-installing step of every installed module that implements it, in install
 * order, so dependencies go first. A failing module's exception is logged with its type name, and
 * the remaining modules still install.
 */
using UnityEngine;
using System;

namespace DraneTro.Arch.Flux {
    public static class ValidatorInstaller {
        public static void Run(FluxModulesInstaller runner, ValidatorMiddleware validatorMiddleware) {
            var context = runner.GetContext();

            foreach (var installer in runner.GetInstallers()) {
                if (installer is IValidatorInstaller validatorInstaller) {
                    try {
                        validatorInstaller.InstallValidators(context, validatorMiddleware);
                    } catch (Exception e) {
                        Debug.LogException(e);
                        Debug.LogErrorFormat("Failed to install {0} module validators", installer.GetType().Name);
                    }
                }
            }
        }
    }
}
