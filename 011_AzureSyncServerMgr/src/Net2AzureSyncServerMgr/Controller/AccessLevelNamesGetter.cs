/*
 * Declares a parameterless callback type that returns a list of strings on demand.
 */
using System.Collections.Generic;

namespace Net2AzureSyncServerMgr.Controller;

public delegate List<string> AccessLevelNamesGetter();
