using System.CodeDom.Compiler;
using System.Configuration;
using System.Runtime.CompilerServices;


namespace AlarmButtonMonitor.Properties
{
	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
	public sealed class Settings : ApplicationSettingsBase
	{
		public static Settings Default
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return Settings.defaultInstance;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Settings()
		{
		}

		private static Settings defaultInstance;

		[MethodImpl(MethodImplOptions.NoInlining)]
		static Settings()
		{
			Settings.defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());
		}
	}
}
