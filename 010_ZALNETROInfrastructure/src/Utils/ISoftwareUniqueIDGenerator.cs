namespace ZALNETRO.Infrastructure.Utils
{
    /// <summary>
    /// The software's unique user id; T names the product.
    /// </summary>
    public interface ISoftwareUniqueIDGenerator<T>
    {
        string GetUID();
    }

    public class SoftwareUniqueIDGenerator<T> : ISoftwareUniqueIDGenerator<T>
    {
        public string GetUID() => ZALNETRO.Utils.SoftwareUniqueIDUtils.GetUID();
    }
}
