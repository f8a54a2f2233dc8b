using System;
using System.Data;
using a;
using B;
using Net2JsonRestServer.DAOs;

namespace App.ServerHost
{
	public class UserImageLoader
	{
		private AcuClient m_client;

		public UserImageLoader(AcuClient client)
		{
			m_client = client;
		}

		public byte[] GetUserImage(int userId)
		{
			string query = string.Format(Config.StringTable.Text15(), userId);
			DataSet dataSet = m_client.b<QueryGetUserImage>(query);
			if (dataSet == null || dataSet.Tables.Count <= 0)
			{
				throw new AppException(Config.StringTable.Text16());
			}
			DataRowCollection rows = dataSet.Tables[0].Rows;
			if (rows.Count > 0)
			{
				string image = DataRowReader.A(rows[0], 0, null);
				if (!string.IsNullOrWhiteSpace(image))
				{
					return Convert.FromBase64String(image);
				}
			}
			return null;
		}
	}
}
