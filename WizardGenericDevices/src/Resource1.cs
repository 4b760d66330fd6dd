/*
 * Supplies the wizard's category pictures as blank 32 by 32 bitmaps, built anew each time a
 * property is read.
 */
using System.Drawing;

namespace WizardGenericDevices
{
    /// <summary>
    /// The wizard's category pictures: blank placeholders for the missing art.
    /// </summary>
    internal static class Resource1
    {
        /// <summary>
        /// Two reads of one property give separate Bitmap objects, so comparing these images by
        /// reference never finds a match.
        /// </summary>
        internal static Image Motors { get { return new Bitmap(32, 32); } }
        internal static Image ServoMotors { get { return new Bitmap(32, 32); } }
        internal static Image IR { get { return new Bitmap(32, 32); } }
        internal static Image Gyro { get { return new Bitmap(32, 32); } }
        internal static Image Radio { get { return new Bitmap(32, 32); } }
        internal static Image IRTansmit { get { return new Bitmap(32, 32); } }
    }
}
