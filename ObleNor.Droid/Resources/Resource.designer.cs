// The resource ids that the Android build generates from Resources/ (values as aapt assigns them);
// written out here for the .NET build.
namespace ObleNor.Droid
{
    public partial class Resource
    {
        public partial class Id
        {
            public const int sliding_tabs = 0x7f050000;
            public const int toolbar = 0x7f050001;
        }

        public partial class Layout
        {
            public const int Tabbar = 0x7f030000;
            public const int Toolbar = 0x7f030001;
        }

        public partial class Mipmap
        {
            public const int icon = 0x7f020000;
        }

        public partial class Style
        {
            public const int MainTheme = 0x7f040000;
            public const int MainTheme_Base = 0x7f040001;
        }
    }
}
