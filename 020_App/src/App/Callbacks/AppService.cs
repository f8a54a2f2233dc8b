using Net2SrvBase;
using log4net;
using Strings;
using App.Grid;

namespace App.Callbacks { 
    public class AppService : ServiceBase<App.Grid.ServiceContext> {
    }
}
