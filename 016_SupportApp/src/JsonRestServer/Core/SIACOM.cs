/*
 * Declares a callback type for timestamped event readings and a two-value connection state.
 */
using System;
using System.Net.Sockets;

namespace App.ServerHost
{
    public delegate void ReadingCallback(DateTime dateTh, int eventPointer, short eventInterfaceNr,
        						           short eventAddressNr, int elbuschEventCode1, short elbuschEventCode2,
                                           int lngNewEventCode1, int lngNewEventCode2);

    /// <summary>
    /// No intermediate or error state exists.
    /// </summary>
    public enum ConnectionState
    {
        Disconnected,
        Connected
    };
}
