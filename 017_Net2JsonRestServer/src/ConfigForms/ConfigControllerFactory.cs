/*
 * Factory subclass whose private static helper builds a new MainJsonRestConfigFormCtrl on every
 * call.
 */
using Net2JsonRestServerMgr.Controller;

namespace ConfigForms
{
	internal class ConfigControllerFactory : ConfigControllerFactoryBase
	{
		private static MainJsonRestConfigFormCtrl CreateController()
		{
			return new MainJsonRestConfigFormCtrl();
		}

		public ConfigControllerFactory()
		{
		}
	}
}
