using System;

namespace App.Callbacks
{
    public delegate void RecordCallback(DateTime time, int code, short address, short subAddress, int id, short detail, int number, int extra, string text, object state);
}
