// Stand-in for WPF's font values (PresentationCore), with the members 012's presentation model
// calls: a weight and a stretch are their OpenType numbers.
namespace System.Windows
{
    public struct FontWeight
    {
        private int _weight;

        public static FontWeight FromOpenTypeWeight(int weight) => new FontWeight { _weight = weight };

        public int ToOpenTypeWeight() => _weight;
    }

    public static class FontWeights
    {
        public static FontWeight Normal => FontWeight.FromOpenTypeWeight(400);
    }

    public struct FontStretch
    {
        private int _stretch;

        public static FontStretch FromOpenTypeStretch(int stretch) => new FontStretch { _stretch = stretch };

        public int ToOpenTypeStretch() => _stretch;
    }

    public static class FontStretches
    {
        public static FontStretch Normal => FontStretch.FromOpenTypeStretch(5);
    }
}
