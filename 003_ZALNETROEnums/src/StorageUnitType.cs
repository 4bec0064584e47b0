namespace ZALNETRO.Enums
{
    /// <summary>
    /// Storage unit
    /// </summary>
    public enum StorageUnitType
    {
        /// <summary>
        /// Internal hdd
        /// </summary>
        InernalHdd,

        /// <summary>
        /// Camera
        /// </summary>
        Camera,

        /// <summary>
        /// Removable storage
        /// </summary>
        RemovableStorage
    }
}
