// Stands in for the Windows Phone SDK: XNA's math, its timer and the phone's shared graphics device.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework
{
    public struct Vector2
    {
        public float X, Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2 Zero { get { return new Vector2(0, 0); } }

        public float Length()
        {
            return (float)Math.Sqrt(X * X + Y * Y);
        }

        public void Normalize()
        {
            float length = Length();
            X /= length;
            Y /= length;
        }

        public static float Distance(Vector2 value1, Vector2 value2)
        {
            return (value1 - value2).Length();
        }

        public static Vector2 operator +(Vector2 value1, Vector2 value2)
        {
            return new Vector2(value1.X + value2.X, value1.Y + value2.Y);
        }

        public static Vector2 operator -(Vector2 value1, Vector2 value2)
        {
            return new Vector2(value1.X - value2.X, value1.Y - value2.Y);
        }

        public static Vector2 operator *(float scale, Vector2 value)
        {
            return new Vector2(scale * value.X, scale * value.Y);
        }
    }

    public struct Rectangle
    {
        public int X, Y, Width, Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public override string ToString()
        {
            return X + "," + Y + " " + Width + "x" + Height;
        }
    }

    public struct Color
    {
        public byte R, G, B, A;

        public Color(int r, int g, int b, int a)
        {
            // The casts wrap values outside 0 to 255, so 300 becomes 44, where XNA clamps them
            // into that range.
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
            A = (byte)a;
        }

        public static Color White { get { return new Color(255, 255, 255, 255); } }

        public static Color CornflowerBlue { get { return new Color(100, 149, 237, 255); } }

        // Fades the color, alpha included.
        public static Color operator *(Color value, float scale)
        {
            return new Color((int)(value.R * scale), (int)(value.G * scale), (int)(value.B * scale), (int)(value.A * scale));
        }
    }

    public class GameTimerEventArgs : EventArgs
    {
    }

    // Time passes only when the phone runs a frame: each started timer then raises FrameAction, Update and Draw.
    public class GameTimer
    {
        private static List<GameTimer> started = new List<GameTimer>();

        /// <summary>
        /// Ignored here, since time passes only through RunFrame, while the phone raises the
        /// timer's events on its own clock at this interval.
        /// </summary>
        public TimeSpan UpdateInterval { get; set; }

        public event EventHandler<GameTimerEventArgs> FrameAction;

        public event EventHandler<GameTimerEventArgs> Update;

        public event EventHandler<GameTimerEventArgs> Draw;

        public void Start()
        {
            if (!started.Contains(this))
                started.Add(this);
        }

        public void Stop()
        {
            started.Remove(this);
        }

        // The phone runs one frame.
        public static void RunFrame()
        {
            foreach (GameTimer timer in started.ToArray())
            {
                timer.Raise(timer.FrameAction);
                timer.Raise(timer.Update);
                timer.Raise(timer.Draw);
            }
        }

        // A timer stopped during the frame raises nothing more.
        private void Raise(EventHandler<GameTimerEventArgs> handler)
        {
            if (handler != null && started.Contains(this))
                handler(this, new GameTimerEventArgs());
        }
    }

    public static class FrameworkDispatcher
    {
        // Pumps XNA's sound and media events on the phone; this stand-in has none to pump.
        public static void Update()
        {
        }
    }

    // Made from App.xaml; owns the phone's one graphics device.
    public class SharedGraphicsDeviceManager : IGraphicsDeviceService
    {
        public static SharedGraphicsDeviceManager Current { get; private set; }

        public GraphicsDevice GraphicsDevice { get; private set; }

        public SharedGraphicsDeviceManager()
        {
            Current = this;
            GraphicsDevice = new GraphicsDevice();
        }
    }
}
