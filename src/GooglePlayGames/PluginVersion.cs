using System;

namespace GooglePlayGames
{
    /// <summary>
    /// Version constants for the Google Play Games plugin. Because they are const, callers compile
    /// the values in rather than reading them at run time.
    /// </summary>
    public class PluginVersion
    {
        /// <summary>
        /// The plugin version number, expressed as an integer.
        /// </summary>
        public const int VersionInt = 2320;

        /// <summary>
        /// The human readable version of the plugin.
        /// </summary>
        public const string VersionString = "0.9.10";

        /// <summary>
        /// The minimum version code for Google Play Services Core Version required
        /// by this version of the plugin on Android, provided as a convenience.
        /// </summary>
        public const long MinGmsCoreVersionCode = 6111000;
    }
}
