-- Added for the AD sync service (008): the queue of messages per ACU the service waits on (throttling, full licence only).
CREATE TABLE QueuedMessagesPerACU (Address INTEGER PRIMARY KEY, NumMessages INTEGER NOT NULL DEFAULT 0);
