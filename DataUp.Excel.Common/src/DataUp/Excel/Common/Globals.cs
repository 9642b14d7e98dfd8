/*
 * Exposes one shared TraceSource named DataUpAddin, created once when the class initializes, so
 * every caller writes to it.
 */
using System.Diagnostics;

namespace DataUp.Excel.Common
{
    public static class Globals
    {
        private static readonly TraceSource addinTraceSource = new TraceSource("DataUpAddin");

        public static TraceSource AddinTraceSource
        {
            get
            {
                return addinTraceSource;
            }
        }
    }
}
