/*
 * Holds a page's width and height as two integers.
 */
namespace VELRETEC.StatementDesign
{
    public class pageSize
    {
        public int width { get; set; }
        public int height { get; set; }
    }
}
