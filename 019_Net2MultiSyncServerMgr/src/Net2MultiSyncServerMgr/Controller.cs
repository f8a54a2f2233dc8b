/*
 * Declares a delegate type for callbacks that take a host string and return a Boolean.
 */
using System;

namespace Net2MultiSyncServerMgr.Controller
{
    public delegate Boolean OnCheckSameAsParentHostType(String host);
}
