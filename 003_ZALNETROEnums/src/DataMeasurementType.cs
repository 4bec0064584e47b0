namespace ZALNETRO.Enums
{
    /// <summary>
    /// Measurement types
    /// </summary>
    public enum DataMeasurementType
    {
        /// <summary>
        /// Byte
        /// </summary>
        Byte,

        /// <summary>
        /// Kilobyte
        /// </summary>
        Kilobyte,
        
        /// <summary>
        /// Megabyte
        /// </summary>
        Megabyte,

        /// <summary>
        /// Gigabyte
        /// </summary>
        Gigabyte,

        /// <summary>
        /// Terabyte
        /// </summary>
        Terabyte,

        /// <summary>
        /// Petabyte
        /// </summary>
        Petabyte,
    }
}
