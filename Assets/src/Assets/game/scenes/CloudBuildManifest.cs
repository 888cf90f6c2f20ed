/*
 * Serializable record of a build target name and build number.
 */
using System;

namespace Assets.game.scenes
{
    [Serializable]
    internal class CloudBuildManifest
    {
        public string cloudBuildTargetName;
        public string buildNumber;
    }
}
