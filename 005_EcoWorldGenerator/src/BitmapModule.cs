/*
 * Turns an image into a height source for a noise graph. Assigning a file name loads the image at
 * once, and the red channel is rescaled into a float grid. GetValue samples that grid by x and z
 * and ignores y.
 */
using System;
using SharpNoise;
using SharpNoise.Modules;

namespace Eco.WorldGenerator
{
    using System.Drawing;
    using Eco.Shared.Math;
    using Eco.Shared.Utils;
    using Color = System.Drawing.Color;

    public class BitmapModule : Module
    {
        private string filename;

        public string Filename
        {
            get => filename;
            set
            {
                filename = value;
                LoadImage();
            }
        }

        private Array2D<float> heightmap;

        public BitmapModule()
            : base(0)
        {
        }

        public BitmapModule(string filename)
            : this()
        {
            Filename = filename;
        }

        public void LoadFromBitmap(Bitmap bitmap)
        {
            if (bitmap == null)
            {
                this.heightmap = null;
                return;
            }

            this.heightmap = new Array2D<float>(new Vector2i(bitmap.Width, bitmap.Height));
            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    Color pixel = bitmap.GetPixel(x, y);

                    // Red 0 maps to -1, 255 to 1, and 128 to about 0.004. Green and blue are
                    // ignored.
                    float height = ((pixel.R / 255f) * 2) - 1;
                    this.heightmap[x, y] = height;
                }
            }
        }

        private void LoadImage()
        {
            // A file that loads but isn't a Bitmap gives null here, which clears the grid.
            using (var image = Image.FromFile(this.Filename) as Bitmap)
            {
                LoadFromBitmap(image);
            }
        }

        public override double GetValue(double x, double y, double z)
        {
            if (this.heightmap == null)
                return 0;

            // Scaling by the size and taking the absolute value modulo the size tiles the image.
            // With width 512, x = 1.25 gives 640 % 512 = 128, and x = -0.25 also gives 128, so
            // negative coordinates mirror.
            int px = Math.Abs((int)(x * this.heightmap.Size.x)) % this.heightmap.Size.x;
            int pz = Math.Abs((int)(z * this.heightmap.Size.y)) % this.heightmap.Size.y;

            return this.heightmap[px, pz];
        }
    }
}
