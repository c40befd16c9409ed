/*
 * Kinds of printable label object, and units for label measurements.
 */
namespace PriraLor
{
    public enum LabelPrintObjectEnum
    {
        Text,
        Barcode
    }
    public enum _formatUnit
    {
        Centimeter,
        Inch
    }
}
