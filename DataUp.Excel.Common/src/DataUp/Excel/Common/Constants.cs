using System;
using System.IO;

namespace DataUp.Excel.Common
{
    public static class Constants
    {
        /// <summary>
        /// A user's own list of standard units, one unit a line; when present it is read instead of
        /// the StandardUnits.txt that ships with the add-in.
        /// </summary>
        public static readonly string StandardUnitsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DataUp", "StandardUnits.txt");

        /// <summary>
        /// Address of the demo video that the ribbon's Demo button opens.
        /// </summary>
        public const string DemoVideoLink = "https://dataup.example.org/demo";
    }
}
