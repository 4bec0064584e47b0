namespace ZALNETRO.Utils.Enums
{
    /// <summary>
    /// Members have no explicit values, so reordering changes their numbers.
    /// </summary>
    public enum DeletedExistingTypes
    {
        DeletedOnly,
        Both,
        ExistingOnly,
        Unselected
    }
}
