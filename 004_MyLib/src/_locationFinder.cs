/*
 * Turns a control's position into screen coordinates by summing parent offsets below the form,
 * then letting the form map that sum to the screen.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MyLib
{
    public static class _locationFinder
    {

        public static Point _GetScreenLocation(Control ctl)
        {
            if (ctl == null)
                return new Point(0, 0);

            int x = ctl.Location.X;
            int y = ctl.Location.Y;

            Control p = ctl.Parent;

            // Skips the topmost parent and breaks at a Form, leaving that container's offset to
            // PointToScreen.
            while (p != null && p.Parent != null)
            {
                x += p.Location.X;
                y += p.Location.Y;
                p = p.Parent;

                if (p != null && p is Form)
                {
                    break;
                }
            }

            Form form = ctl.FindForm();
            if (form == null)
                return new Point(x, y);
            return form.PointToScreen(new Point(x, y));
        }
    }
}
