using System;
using System.Windows.Forms;

namespace Brarevia.NetResize
{
    /// <summary>
    /// Data of the event raised before a control is resized.
    /// </summary>
    public class BeforeControlResizeEventArgs : EventArgs
    {
        public BeforeControlResizeEventArgs(Control oControl)
        {
            Control = oControl;
        }

        public Control Control { get; }
    }

    /// <summary>
    /// Data of the event raised after a control is resized.
    /// </summary>
    public class AfterControlResizeEventArgs : EventArgs
    {
        public AfterControlResizeEventArgs(Control oControl)
        {
            Control = oControl;
        }

        public Control Control { get; }
    }

    /// <summary>
    /// Data of the event raised when the focus moves to another control.
    /// </summary>
    public class ControlChangedFocusEventArgs : EventArgs
    {
        public ControlChangedFocusEventArgs(Control oControl)
        {
            Control = oControl;
        }

        public Control Control { get; }
    }
}
