using System.Reflection;

namespace App.Admin
{
	/// <summary>
	/// The Windows service of the running program (set once by the program or its manager).
	/// </summary>
	public static class ServiceSettings
	{
		private static string serviceName;
		private static Assembly serviceAssembly;

		public static void SetService(string name, Assembly assembly)
		{
			serviceName = name;
			serviceAssembly = assembly;
		}

		public static string GetServiceName()
		{
			return serviceName;
		}

		public static Assembly GetServiceAssembly()
		{
			return serviceAssembly;
		}
	}
}
