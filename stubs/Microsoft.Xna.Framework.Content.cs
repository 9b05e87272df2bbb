// Stands in for the Windows Phone SDK: XNA's content manager, reading the pictures and font descriptions under its root.
using System;
using System.Buffers.Binary;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        private IServiceProvider serviceProvider;

        public string RootDirectory { get; set; }

        public ContentManager(IServiceProvider serviceProvider, string rootDirectory)
        {
            this.serviceProvider = serviceProvider;
            RootDirectory = rootDirectory;
        }

        // A Texture2D from <name>.png, a SpriteFont from <name>.spritefont; a missing file fails, naming the asset.
        public T Load<T>(string assetName)
        {
            string path = Path.Combine(AppContext.BaseDirectory, RootDirectory, assetName);
            if (typeof(T) == typeof(SpriteFont))
            {
                XDocument font = XDocument.Load(path + ".spritefont");
                return (T)(object)new SpriteFont(Number(font, "Size"), Number(font, "Spacing"));
            }
            IGraphicsDeviceService graphics = (IGraphicsDeviceService)serviceProvider.GetService(typeof(IGraphicsDeviceService));
            // A PNG's width and height stand big-endian at bytes 16 and 20 of its header.
            byte[] png = File.ReadAllBytes(path + ".png");
            return (T)(object)new Texture2D(graphics.GraphicsDevice, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)),
                                            BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))) { Name = assetName };
        }

        private static float Number(XDocument font, string name)
        {
            return float.Parse(font.Descendants(name).First().Value, CultureInfo.InvariantCulture);
        }
    }
}
