/*
 * Declares the point-of-sale enumerations; none names a member, so each one's default is an
 * unnamed zero.
 */
namespace NordaRio
{
    public enum POSTYPE
    {
    }
    public enum PrinterType
    {
    }
    public enum ItemType
    {
    }
    public enum TaxType
    {
    }
    public enum ChangeType
    {
    }
    public enum PaymentType
    {
    }
    public enum TableShapeType
    {
    }
    public enum TableSizeType
    {
    }
}
