/*
 * Event data pairing a toggle button with a button status and an optional numeric value. The
 * two-argument constructor leaves Value at 0.0.
 */
using System;

using static WpfCustomControls.Constants;

namespace WpfCustomControls {
    public class StatusEventArgs : EventArgs {
        public readonly ToggleButton Type = ToggleButton.Direction;
        public readonly ButtonStatus Status = ButtonStatus.IPROJ_GROUND_PLAN;
        public readonly double Value = 0.0;

        public StatusEventArgs(ToggleButton type, ButtonStatus status) {
            this.Type = type;
            this.Status = status;
        }

        public StatusEventArgs(ToggleButton type, ButtonStatus status, double value) {
            this.Type = type;
            this.Status = status;
            Value = value;
        }
    }
}
