/*
 * Holds the core's user-scoped settings through ApplicationSettingsBase: segment counts and a
 * download folder, read and written by key through the base indexer and persisted only when Save
 * is called.
 */
using System;
using System.Configuration;

namespace DownloadManagerGold.Core.Properties
{
    /// <summary>
    /// The core's user settings, kept with Save().
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// One synchronized instance shared by all callers, so reads and writes from different
        /// threads go through the base class's lock.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("10")]
        public int MaxSegments
        {
            get { return (int)this["MaxSegments"]; }
            set { this["MaxSegments"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("4")]
        public int DefaultSegments
        {
            get { return (int)this["DefaultSegments"]; }
            set { this["DefaultSegments"] = value; }
        }

        /// <summary>
        /// The user's documents folder until another is set.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DownloadFolder
        {
            get
            {
                string folder = (string)this["DownloadFolder"];
                // An empty stored value, which is the default, falls back to the documents folder
                // on each read, so setting the folder back to empty restores that behaviour.
                return folder.Length == 0 ? Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) : folder;
            }
            set { this["DownloadFolder"] = value; }
        }
    }
}
