/*
 * Declares ImageActionType, whose four members name image actions: IDLE, ADD, UPDATE and DELETE,
 * implicitly numbered 0 to 3 in that order.
 */
using System.Net.Sockets;
using Newtonsoft.Json;
using log4net;
using log4net.Appender;
using log4net.Layout;
using log4net.Core;
using log4net.Config;
using System.IO.Ports;

namespace Net2AzureSyncServer.DAOs
{
    public enum ImageActionType
    {
        IDLE,
        ADD,
        UPDATE,
        DELETE
    }
}
