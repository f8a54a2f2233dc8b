/*
 * Service host type bound to ServiceContext, adding no members of its own.
 */
using Net2SrvBase;
using log4net;
using Strings;
using App.Grid;

namespace App.Callbacks { 
    public class AppService : ServiceHostBase<App.Grid.ServiceContext> {
    }
}
