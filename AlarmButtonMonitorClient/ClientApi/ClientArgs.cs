/*
 * Three data holders for client events (connection status, an alarm from a device, and a
 * verifier's report); two derive from EventArgs, and each constructor starts every string property
 * as empty.
 */
using System;


namespace AlarmButtonMonitorClient.ClientApi
{
	public class ClientStatusArgs : EventArgs
	{
		public ClientStatus ConnectionStatus { get; private set; }

		public string Message { get; private set; }

		/// <summary>
		/// Message defaults to an empty string, but an explicit null passed as msg is stored as
		/// null.
		/// </summary>
		public ClientStatusArgs(ClientStatus status, string msg = "") : base()
		{
			Message = string.Empty;
			ConnectionStatus = status;
			Message = msg;

		}

	}

	public class DataAlarmArgs : EventArgs
	{
		public bool IsApp { get; set; }

		/// <summary>
		/// 设备在数据表里的ID号
		/// </summary>
		public string DeviceID { get; set; }

		/// <summary>
		/// 设备名称
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// 设备地点
		/// </summary>
		public string Location { get; set; }

		public DataAlarmArgs() : base()
		{
			// IsApp starts true until a caller sets it.
			IsApp = true; DeviceID = string.Empty;
			Name = string.Empty;
			Location = string.Empty;

		}


	}

	//发送通知验证信息
	public class DataReportArgs
	{
		public bool IsFail { get; set; }


		/// <summary>
		/// 验证员的电话号码
		/// </summary>
		public string Phone { get; set; }
		/// <summary>
		/// 验证员姓名
		/// </summary>
		public string Name { get; set; }
		public DataReportArgs() : base()
		{
			// A new report counts as failed until IsFail is set false.
			IsFail = true;
			Phone = string.Empty;
			Name = string.Empty;

		}

	}
}
