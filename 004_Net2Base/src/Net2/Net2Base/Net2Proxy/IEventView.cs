/*
 * Read-only view of one logged event: where it happened (address, subaddress, device, I/O board,
 * input, output), who was involved (user and card), and when it happened. Types and subtypes
 * appear as short codes, as enum values and as text descriptions.
 */
using System;

namespace Net2Base.Net2Proxy
{
  public interface IEventView
  {
    int Address { get; }

    int CardNumber { get; }

    string Details { get; }

    int EventId { get; }

    string EventDescription { get; }

    string EventSubDescription { get; }

    short EventSubType { get; }

    EventViewEnums.Net2EventSubTypes EventSubTypeEnumerated { get; }

    DateTime EventDateTime { get; }

    string EventDate { get; }

    string EventTime { get; }

    short EventType { get; }

    EventViewEnums.Net2EventTypes EventTypeEnumerated { get; }

    string EventTypeDescription { get; }

    int InputId { get; }

    int IoBoardId { get; }

    string DeviceName { get; }

    int OutputId { get; }

    short SubAddress { get; }

    string Username { get; }

    int UserId { get; }

    int LinkedEvent { get; }

    bool OnLineInd { get; }

    short AcuStatus { get; }
  }
}
