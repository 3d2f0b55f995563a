// Stand-in for the public Westwind.Utilities configuration classes (namespace
// Westwind.Utilities.Configuration), written from how this program calls them: not the library's
// code. A settings class derives from AppConfiguration; Initialize asks OnCreateDefaultProvider
// for a provider and reads the stored settings into the object's public properties; Write saves
// them. JsonFileConfigurationProvider<T> keeps them in a JSON file (Newtonsoft.Json), with the
// properties named in PropertiesToEncrypt stored AES-encrypted (base64) under EncryptionKey.
using System;
using Newtonsoft.Json;

namespace Westwind.Utilities.Configuration
{
    /// <summary>Reads settings into, and writes them from, a configuration object.</summary>
    public interface IConfigurationProvider
    {
        string ConfigurationSection { get; set; }

        /// <summary>The last error text, or null.</summary>
        string ErrorMessage { get; }

        /// <summary>Fills the object's public properties from the store; writes the object when nothing is stored yet.</summary>
        bool Read(AppConfiguration config);

        /// <summary>Saves the object's public properties to the store.</summary>
        bool Write(AppConfiguration config);
    }

    /// <summary>Base of a settings class whose public properties are the settings.</summary>
    public abstract class AppConfiguration
    {
        /// <summary>The provider that reads and writes this object (set by Initialize).</summary>
        [JsonIgnore]
        public IConfigurationProvider Provider { get; set; }

        /// <summary>
        /// Picks the provider (the one given, else OnCreateDefaultProvider's) and reads the stored
        /// settings into this object. A store that cannot be read throws.
        /// </summary>
        public void Initialize(IConfigurationProvider provider = null, string sectionName = null, object configData = null)
        {
            if (provider == null)
                provider = OnCreateDefaultProvider(sectionName, configData);
            if (provider == null)
                throw new InvalidOperationException("No configuration provider: override OnCreateDefaultProvider or pass one.");
            if (sectionName != null)
                provider.ConfigurationSection = sectionName;
            Provider = provider;
            Provider.Read(this);
        }

        /// <summary>Saves the settings through the provider; false when there is none or saving failed.</summary>
        public bool Write()
        {
            if (Provider == null) return false;
            return Provider.Write(this);
        }

        /// <summary>Creates the provider Initialize uses when none is passed; the base has none.</summary>
        protected virtual IConfigurationProvider OnCreateDefaultProvider(string sectionName, object configData)
        {
            return null;
        }
    }
}
