namespace ZALNETRO.Enums
{
    /// <summary>
    /// State of enby
    /// </summary>
    public enum ItemStateEnum
    {
        /// <summary>
        /// Enabled
        /// </summary>
        Enabled,

        /// <summary>
        /// Disabled
        /// </summary>
        Disabled,
    }
}
