using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace DataUp.Excel.Common
{
    public static class Helper
    {
        /// <summary>
        /// Finds the folder holding the add-in manifest under the current user's Office add-in key.
        /// Returns an empty string when the key or its Manifest value is missing, or when one of
        /// the caught exceptions occurs.
        /// </summary>
        public static string GetAppInstallationLocation()
        {
            var appInstallationLocation = string.Empty;

            try
            {
                RegistryKey dataUpAddinRegistry;
                // This registry key contents are defined in setup project
                // Please refer the DataUpSetup project
                using (var hkCu = Registry.CurrentUser)
                    dataUpAddinRegistry = hkCu.OpenSubKey("Software\\Microsoft\\Office\\Excel\\Addins\\DataUp.Addin");

                using (dataUpAddinRegistry)
                if (dataUpAddinRegistry != null && dataUpAddinRegistry.GetValue("Manifest") != null)
                {
                    var manifestPath = dataUpAddinRegistry.GetValue("Manifest").ToString();
                    if (!string.IsNullOrEmpty(manifestPath))
                    {
                        // Only the part of the manifest path before the first "|" is a path; any
                        // suffix after it is dropped.
                        if (manifestPath.Contains("|"))
                        {
                            manifestPath = manifestPath.Substring(0, manifestPath.IndexOf("|", StringComparison.OrdinalIgnoreCase));
                        }

                        appInstallationLocation = Path.GetDirectoryName(manifestPath);
                        // A leading "file:\" prefix (six characters) is removed so the result is a
                        // plain folder path.
                        appInstallationLocation = appInstallationLocation.StartsWith("file:\\") ? appInstallationLocation.Remove(0, 6) : appInstallationLocation;
                    }
                }
            }
            catch (System.Security.SecurityException exception)
            {
                Logger.LogException(exception);
            }
            catch (ArgumentException exception)
            {
                Logger.LogException(exception);
            }
            catch (UnauthorizedAccessException exception)
            {
                Logger.LogException(exception);
            }
            catch (IOException exception)
            {
                Logger.LogException(exception);
            }

            return appInstallationLocation;
        }

        /// <summary>
        /// Retrieves list of standard units.
        /// </summary>
        /// <returns>Collection of standard units</returns>
        public static List<string> GetStandardUnits()
        {
            var units = new List<string>();
            try
            {
                var standardUnitsFile = Constants.StandardUnitsPath;
                string[] standardUnits;
                // A file at Constants.StandardUnitsPath takes precedence; the install folder's
                // StandardUnits.txt is read only when that file is absent.
                if (File.Exists(standardUnitsFile))
                {
                    standardUnits = File.ReadAllLines(standardUnitsFile);
                }
                else
                {
                    var installationLocation = GetAppInstallationLocation();
                    standardUnits = File.ReadAllLines(Path.Combine(installationLocation, "StandardUnits.txt"));
                }

                // Lines are trimmed and lowercased before Distinct, so " Kg" and "kg" collapse to
                // one entry "kg". The result is sorted with the default string comparer.
                units = standardUnits.Select(p => p.Trim().ToLower()).Distinct().OrderBy(p => p).ToList();
            }
            catch
            {
                // do not handle the exception since if there's an problem in reading units, 
                // units textbox will not doing any autocomplete. It doesn't block user to publish data.
            }

            return units;
        }

        /// <summary>
        /// Finds out the column title based on the column number.
        /// </summary>
        /// <remarks>Converts the column number to Excel Sheet Column Name like A, AA, BC ,ABC etc.
        ///    For further readings: (http://stackoverflow.com/questions/181596/how-to-convert-a-column-number-eg-127-into-an-excel-column-eg-aa)
        /// </remarks>
        /// <param name="columnNumber">The column number.</param>
        /// <returns>Equivalent column name (eg: A)</returns>
        public static string GetExcelColumnName(int columnNumber)
        {

            int dividend = columnNumber;
            string columnName = String.Empty;

            // A zero or negative column number skips the loop and returns an empty string.
            while (dividend > 0)
            {
                // Column letters form a base-26 system with no zero digit, so one is subtracted
                // before taking the remainder. 65 is 'A'. For example, 28 gives modulo 1 ('B'),
                // then dividend 1 gives modulo 0 ('A'), so the result is "AB". 26 gives "Z", not
                // "A@".
                int modulo = (dividend - 1) % 26;
                columnName = Convert.ToChar(65 + modulo).ToString() + columnName;
                dividend = (dividend - modulo) / 26;
            }

            return columnName;
        }
    }
}
