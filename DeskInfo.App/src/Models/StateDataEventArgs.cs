/*
 * Passes one StateData to event handlers through the settable Data property.
 */
using System;

namespace DeskInfo.App.Models
{
    public class StateDataEventArgs : EventArgs
    {
        public StateDataEventArgs(StateData data)
        {
            Data = data;
        }

        public StateData Data { get; set; }
    }
}
