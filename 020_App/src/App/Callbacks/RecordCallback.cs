/*
 * Delegate type receiving one event record's fields and an extra state object.
 */
using System;

namespace App.Callbacks
{
    public delegate void RecordCallback(DateTime eventDate, int eventId, short eventType, short eventSubType, int address, short subAddress, int userId, int cardNo, string details, object state);
}
