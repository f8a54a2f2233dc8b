/*
 * Defines an event-style callback that takes a sender object and a text message.
 */
namespace AzureSyncGui;

public delegate void NotificationHandler(object sender, string message);
