/*
 * Callback signature that carries an event's time, id, type, subtype, address, subaddress, user
 * and card number.
 */
using System;

namespace Net2Base.Net2Proxy
{
  public delegate void AcuEventHandler(
    DateTime eventDateTime,
    int eventId,
    short eventType,
    short eventSubType,
    int address,
    short subAddress,
    int userId,
    int cardNumber);
}
