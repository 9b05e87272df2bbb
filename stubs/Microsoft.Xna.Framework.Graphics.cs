// Stands in for the Windows Phone SDK: XNA's graphics, which record each frame's sprites and texts instead of drawing them.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Graphics
{
    public interface IGraphicsDeviceService
    {
        GraphicsDevice GraphicsDevice { get; }
    }

    public class GraphicsDevice
    {
        // The phone's screen, 480 by 800.
        public Viewport Viewport { get; private set; }

        // On while XNA draws the screen instead of the Silverlight page.
        public bool SharingMode { get; private set; }

        // What was drawn since the last Clear.
        public List<Drawn> Frame { get; private set; }

        public GraphicsDevice()
        {
            Viewport = new Viewport { Width = 480, Height = 800 };
            Frame = new List<Drawn>();
        }

        public void SetSharingMode(bool enabled)
        {
            SharingMode = enabled;
        }

        public void Clear(Color color)
        {
            // The color is ignored, and only a new empty Frame is started, where XNA fills the
            // screen with that color.
            Frame = new List<Drawn>();
        }
    }

    // One texture or text on the frame: its asset name or text, and the screen rectangle it covers.
    public class Drawn
    {
        public string Asset;
        public string Text;
        public Rectangle Bounds;

        public override string ToString()
        {
            return (Text == null ? Asset : "\"" + Text + "\"") + " " + Bounds;
        }
    }

    public struct Viewport
    {
        public int Width, Height;
    }

    public class Texture2D
    {
        public GraphicsDevice GraphicsDevice { get; private set; }

        public string Name { get; set; }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public Texture2D(GraphicsDevice graphicsDevice, int width, int height)
        {
            GraphicsDevice = graphicsDevice;
            Width = width;
            Height = height;
        }
    }

    public class SpriteFont
    {
        private float size;
        private float spacing;

        public SpriteFont(float size, float spacing)
        {
            this.size = size;
            this.spacing = spacing;
        }

        // Each character half the font's size wide, plus the spacing.
        public Vector2 MeasureString(string text)
        {
            return new Vector2(text.Length * (size / 2 + spacing), size);
        }
    }

    public enum SpriteSortMode { Deferred, Immediate }

    public enum SpriteEffects { None }

    public class BlendState
    {
        public static readonly BlendState Additive = new BlendState();
    }

    public class SpriteBatch
    {
        private GraphicsDevice graphicsDevice;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            this.graphicsDevice = graphicsDevice;
        }

        /// <summary>
        /// Begin and End do nothing here, so Draw records even outside a Begin–End pair, where XNA
        /// throws.
        /// </summary>
        public void Begin()
        {
        }

        public void Begin(SpriteSortMode sortMode, BlendState blendState)
        {
        }

        public void End()
        {
        }

        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            Draw(texture, position, null, color, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation,
                         Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            // The source rectangle, rotation, color, effects and layer depth are ignored, and the
            // bounds always use the whole texture's size, where XNA draws only the source
            // rectangle, turned and tinted.
            graphicsDevice.Frame.Add(new Drawn
            {
                Asset = texture.Name,
                Bounds = new Rectangle((int)Math.Round(position.X - origin.X * scale), (int)Math.Round(position.Y - origin.Y * scale),
                                       (int)Math.Round(texture.Width * scale), (int)Math.Round(texture.Height * scale))
            });
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            Vector2 size = spriteFont.MeasureString(text);
            graphicsDevice.Frame.Add(new Drawn
            {
                Text = text,
                Bounds = new Rectangle((int)Math.Round(position.X), (int)Math.Round(position.Y), (int)Math.Round(size.X), (int)Math.Round(size.Y))
            });
        }
    }
}
