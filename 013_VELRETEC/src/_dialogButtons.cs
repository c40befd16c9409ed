using System.Windows.Forms;

namespace VELRETEC
{
    /// <summary>The OK/cancel bar at the bottom of the GL dialogs.</summary>
    internal static class _dialogButtons
    {
        /// <summary>
        /// Docks a bar with ok and cancel (right to left) at the bottom of the form and makes them
        /// its accept and cancel buttons.
        /// </summary>
        public static void _add(Form form, Button ok, Button cancel)
        {
            FlowLayoutPanel __buttons = new FlowLayoutPanel();
            __buttons.Dock = DockStyle.Bottom;
            __buttons.FlowDirection = FlowDirection.RightToLeft;
            __buttons.Height = 36;
            // Sized to their text: Mono leaves a Thai text undrawn in a lower button.
            ok.AutoSize = cancel.AutoSize = true;
            __buttons.Controls.Add(cancel);
            __buttons.Controls.Add(ok);
            form.Controls.Add(__buttons);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
        }
    }
}
