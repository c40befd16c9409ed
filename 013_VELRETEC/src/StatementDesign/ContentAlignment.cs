/*
 * Three horizontal content alignments: Left, Center and Right, numbered 0 to 2.
 */
namespace VELRETEC.StatementDesign
{
    public enum ContentAlignment
    {
        Left, Center, Right
    }
}
