/*
 * Distinguishes mobile phone numbers from landline ones.
 */
namespace ED.Shared.Data
{
    public enum PhoneType
    {
        Mobile,
        Landline
    }
}
