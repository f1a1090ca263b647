// Stands in for Android.Graphics.Color (Mono.Android).
namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b, int a)
        {
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
            A = (byte)a;
        }

        public byte R { get; }

        public byte G { get; }

        public byte B { get; }

        public byte A { get; }

        public static Color Rgb(int red, int green, int blue)
        {
            return new Color(red, green, blue, 255);
        }
    }
}
