using System;

namespace DataUp.Excel.Common
{
    public static class EventHandlerExtensions
    {
        /// <summary>
        /// Raises the event when it has subscribers; an event with none is left alone.
        /// </summary>
        public static void OnFire(this EventHandler handler, object sender, EventArgs e)
        {
            if (handler != null)
            {
                handler(sender, e);
            }
        }
    }
}
