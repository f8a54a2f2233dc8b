/*
 * Reads a user's image by querying with the user id and decoding the first column of the first row
 * from base64. A missing result set throws AppException, and no row or a blank value gives null.
 * Invalid base64 makes Convert.FromBase64String throw FormatException.
 */
using System;
using System.Data;
using a;
using B;
using AppException = App.Admin.AppException;
using DataRowReader = AcuClient.RowValueReader;
using Net2JsonRestServer.DAOs;

namespace App.ServerHost
{
	using AcuClient = global::AcuClient.AcuManager;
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
			DataSet dataSet = m_client.QueryDb<QueryGetUserImage>(query);
			if (dataSet == null || dataSet.Tables.Count <= 0)
			{
				throw new AppException(Config.StringTable.Text16());
			}
			DataRowCollection rows = dataSet.Tables[0].Rows;
			if (rows.Count > 0)
			{
				string image = DataRowReader.GetString(rows[0], 0, null);
				if (!string.IsNullOrWhiteSpace(image))
				{
					return Convert.FromBase64String(image);
				}
			}
			return null;
		}
	}
}
