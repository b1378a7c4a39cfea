using OpenNETCF.Win32;

namespace BelvoNia
{
	public enum SystemSettingENUM
	{
		LastUsername
	}

	/// <summary>
	/// Settings are string values, named after the enum member, under the program's own key.
	/// </summary>
	public class SystemSettings
	{
		private const string SettingsKey = "\\software\\neoteksystems";

		public static string ReturnSystemSetting(SystemSettingENUM setting, string defaultValue)
		{
			RegistryKey key = Registry.CurrentUser.OpenSubKey(SettingsKey, false);
			if(key == null)
			{
				return defaultValue;
			}
			string value = (string)key.GetValue(setting.ToString(), defaultValue);
			key.Close();
			return value;
		}

		public static void WriteSystemSetting(SystemSettingENUM setting, string value)
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey(SettingsKey);
			key.SetValue(setting.ToString(), value);
			key.Close();
		}
	}
}
