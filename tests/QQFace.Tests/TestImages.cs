using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

// QQFaceFile unpacks into ./temp under the working folder, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Solnetro.Tests
{
    internal static class TestImages
    {
        /// <summary>
        /// Writes small PNG images of different colours into a new folder and returns their paths.
        /// </summary>
        public static string[] Create(params string[] names)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string[] paths = new string[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                paths[i] = Path.Combine(folder, names[i] + ".png");
                using (Bitmap bmp = new Bitmap(32, 32))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.Clear(Color.FromArgb(255, 40 * i, 100, 200 - 40 * i));
                    }
                    bmp.Save(paths[i], ImageFormat.Png);
                }
            }
            return paths;
        }
    }
}
