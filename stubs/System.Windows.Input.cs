// Stands in for the Windows Phone SDK: Silverlight's touch input.
using System;
using System.Collections.ObjectModel;

namespace System.Windows.Input
{
    public delegate void TouchFrameEventHandler(object sender, TouchFrameEventArgs e);

    public static class Touch
    {
        public static event TouchFrameEventHandler FrameReported;

        // The phone reports one touch point.
        public static void Report(TouchAction action, double x, double y)
        {
            if (FrameReported != null)
                FrameReported(null, new TouchFrameEventArgs(new TouchPoint(action, new Point(x, y))));
        }
    }

    public class TouchFrameEventArgs : EventArgs
    {
        private TouchPoint touchPoint;

        public TouchFrameEventArgs(TouchPoint touchPoint)
        {
            this.touchPoint = touchPoint;
        }

        // The page fills the screen, so a position relative to it is the screen's.
        public TouchPointCollection GetTouchPoints(UIElement relativeTo)
        {
            return new TouchPointCollection { touchPoint };
        }
    }

    public class TouchPointCollection : Collection<TouchPoint>
    {
    }

    /// <summary>
    /// Carries only action and position; Silverlight's TouchPoint also has Size and TouchDevice.
    /// </summary>
    public class TouchPoint
    {
        public TouchAction Action { get; private set; }

        public Point Position { get; private set; }

        public TouchPoint(TouchAction action, Point position)
        {
            Action = action;
            Position = position;
        }
    }

    public enum TouchAction { Down, Move, Up }
}
