/*
 * Builds the per-user settings folder path under the profile's Application Data folder and makes
 * sure that folder exists; the XML settings and print code call DirectoryCheck before using the
 * path.
 */
using System;
using System.IO;

namespace AutomaticOutlookPrint
{
    class ConfigDirectoryCheck
    {
        #region Variables
            /// <summary>
            /// The path ends in a directory separator.
            /// </summary>
            private string m_sConfigurationsPath = Path.Combine(Environment.GetEnvironmentVariable("USERPROFILE"),
                "Application Data", "Automatic Outlook Print") + Path.DirectorySeparatorChar;
        #endregion Variables

        #region Properties
        public string ConfigurationsPath { get { return m_sConfigurationsPath; } }
        #endregion Properties

        #region Directory check function
        public bool DirectoryCheck()
        {
            try
            {
                if (!Directory.Exists(m_sConfigurationsPath)) Directory.CreateDirectory(m_sConfigurationsPath);
            }
            catch { }

            // Existence is checked again afterwards, so a folder that already existed and one just
            // created both return true, and any creation error is swallowed.
            return Directory.Exists(m_sConfigurationsPath);
        }
        #endregion Directory check function
    }
}
