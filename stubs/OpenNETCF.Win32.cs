// Stand-in for OpenNETCF.Win32's Registry and RegistryKey on the handheld.
// It hands on to Microsoft.Win32.Registry (under Mono, files below ~/.mono/registry).
namespace OpenNETCF.Win32
{
	public static class Registry
	{
		public static readonly RegistryKey CurrentUser = new RegistryKey(Microsoft.Win32.Registry.CurrentUser);
	}

	public class RegistryKey
	{
		private readonly Microsoft.Win32.RegistryKey key;

		internal RegistryKey(Microsoft.Win32.RegistryKey key)
		{
			this.key = key;
		}

		// Handheld key names start with a backslash, which Microsoft.Win32 does not take.
		public RegistryKey OpenSubKey(string name, bool writable)
		{
			Microsoft.Win32.RegistryKey subKey = key.OpenSubKey(name.TrimStart('\\'), writable);
			return subKey == null ? null : new RegistryKey(subKey);
		}

		public RegistryKey CreateSubKey(string name)
		{
			return new RegistryKey(key.CreateSubKey(name.TrimStart('\\')));
		}

		public object GetValue(string name)
		{
			return key.GetValue(name);
		}

		public object GetValue(string name, object defaultValue)
		{
			return key.GetValue(name, defaultValue);
		}

		public void SetValue(string name, object value)
		{
			key.SetValue(name, value);
		}

		public void Close()
		{
			key.Close();
		}
	}
}
