/*
 * Three levels of compatibility, from fully compatible to incompatible.
 */
namespace ZALNETRO.Console.ViewModel.Tabs
{
    public enum CompatibilityType
    {
        Compatible,
        PartiallyCompatible,
        Incompatible
    }
}
