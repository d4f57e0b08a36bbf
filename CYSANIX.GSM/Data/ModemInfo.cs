/*
 * Holds modem identity and network state passed to TerminalInfoHandler subscribers; setters are
 * internal, so only this assembly fills it.
 */
namespace CYSANIX.GSM.Data
{
	public class ModemInfo
	{
		public string Name { get; internal set; } = string.Empty;

		public bool UsingPIN { get; internal set; } = false;

		public string HardVersion { get; internal set; } = string.Empty;

		public string SoftVersion { get; internal set; } = string.Empty;

		public string IMEI { get; internal set; } = string.Empty;

		public int Signal { get; internal set; } = 0;

		public RegistrationType RegistrationStatus { get; internal set; } = RegistrationType.No;

		public string OperatorName { get; internal set; } = string.Empty;

		/// <summary>
		/// True only when the name, both versions and the IMEI are non-empty; PIN, signal,
		/// registration and operator don't count.
		/// </summary>
		public bool IsInit {
            get
            {
				return (Name.Length > 0 && HardVersion.Length > 0 && SoftVersion.Length > 0 && IMEI.Length > 0);
			}
		}

		/// <summary>
		/// Resets every property to its initializer value.
		/// </summary>
		internal void Clear()
		{
			Name = string.Empty;
			UsingPIN = false;
			HardVersion = string.Empty;
			SoftVersion = string.Empty;
			IMEI = string.Empty;
			Signal = 0;
			RegistrationStatus = RegistrationType.No;
			OperatorName = string.Empty;
		}

	}

}
