using Microsoft.Win32;

namespace CalneZa
{
    /// <summary>
    /// The add-in's settings, kept under HKCU in the key that Consts.OptionsKey names for the add-in.
    /// </summary>
    class Options
    {
        internal static Options Instance = new Options();

        private string keyName;

        internal string HashParam { get; set; }
        internal bool RememberMe { get; set; }

        /// <summary>
        /// A missing key or value gives the defaults: nothing remembered.
        /// </summary>
        internal void Load(string name)
        {
            keyName = string.Format(Consts.OptionsKey, name);
            HashParam = string.Empty;
            RememberMe = false;
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyName))
            {
                if (key != null)
                {
                    HashParam = Utils.RegGetValue(key, "HashParam", string.Empty);
                    RememberMe = Utils.RegGetValue(key, "RememberMe", false);
                }
            }
        }

        /// <summary>
        /// Writes to the key of the last Load; before any Load there is nothing to save.
        /// </summary>
        internal void Save()
        {
            if (keyName == null) return;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyName))
            {
                key.SetValue("HashParam", HashParam ?? string.Empty);
                key.SetValue("RememberMe", RememberMe ? 1 : 0, RegistryValueKind.DWord);
            }
        }
    }
}
