/*
 * Holds the four page margin values, top, right, bottom and left, as integers.
 */
namespace VELRETEC.StatementDesign
{
    public class pageMargin
    {
        public int top { get; set; }
        public int right { get; set; }
        public int bottom { get; set; }
        public int left { get; set; }
    }
}
