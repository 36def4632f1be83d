namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    /// <summary>
    /// Reads typed application settings by key.
    /// </summary>
    public interface ISettingsService
    {
        /// <summary>
        /// Gets the value of a key, converted to T.
        /// </summary>
        T GetValue<T>(string key);

        /// <summary>
        /// Gets the value of a key, converted to T, or defaultValue when the key is missing.
        /// </summary>
        T GetValue<T>(string key, T defaultValue);
    }
}
