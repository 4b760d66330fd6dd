/*
 * Each getter builds a new blank 32×32 bitmap on every call, so two reads of the same property
 * return two separate images.
 */
using System.Drawing;

namespace WizardModa
{
    /// <summary>
    /// The wizard's category pictures: blank placeholders for the missing art.
    /// </summary>
    internal static class Resource1
    {
        internal static Image WIN32ConsolleApplication { get { return new Bitmap(32, 32); } }
        internal static Image WIN32CConsolleApplication { get { return new Bitmap(32, 32); } }
        internal static Image MFCApplication { get { return new Bitmap(32, 32); } }
        internal static Image ConsoleApplicationCS { get { return new Bitmap(32, 32); } }
        internal static Image CSAPP { get { return new Bitmap(32, 32); } }
        internal static Image WIN32ConsolleApplication2003 { get { return new Bitmap(32, 32); } }
    }
}
