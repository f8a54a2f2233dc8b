/*
 * Hosts the main expo configuration form on the base Bw type and supplies it with its controller.
 */
using System.Drawing.Printing;
using System.Windows.Forms;
using B;
using Microsoft.Win32;
using Net2Base;
using Net2Base.Net2;
using Net2ExpoServerMgr.Controller;
using Net2ExpoServerMgr.Resources;

namespace App.Settings.Controls
{
	internal class MainExpoConfigFormHost : Bw
	{
		/// <summary>
		/// Create the controller.
		/// </summary>
		private static MainExpoConfigFormCtrl CreateController() {
			// Each call returns a new, unshared controller instance.
			return new MainExpoConfigFormCtrl();
		}
	}
}
