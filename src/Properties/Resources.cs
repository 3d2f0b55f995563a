/*
 * Supplies the forms' fixed texts, format strings and images through static read-only properties.
 * Every getter builds its value again on each read, and nothing is cached or shared between calls.
 * Each read of an image property therefore returns a new bitmap. Format strings carry {n} slots
 * that callers fill in, while the plain status texts are shown as they are.
 */
using System.Drawing;

namespace CabineTRACK.CALVENEX.RGStation.Properties
{
    /// <summary>
    /// The program's resources: texts and numbers the forms show, and images. The original art is
    /// missing, so every image is a blank placeholder bitmap.
    /// </summary>
    internal class Resources
    {
        /// <summary>Placeholder art: a blank (transparent) bitmap of the given size.</summary>
        private static Bitmap Placeholder(int width, int height)
        {
            // The Bitmap(width, height) constructor uses a 32-bit ARGB pixel format. That format
            // has an alpha channel, so clearing to Color.Transparent leaves every pixel fully
            // transparent rather than black.
            Bitmap bmp = new Bitmap(width, height);
            // The Graphics object is disposed before the bitmap is returned. The bitmap itself
            // goes to the caller, and because every read makes a new one, the caller owns it and
            // should dispose it.
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.Transparent);
            }
            return bmp;
        }

        // Images (placeholder art)
        internal static Bitmap PageUp { get { return Placeholder(32, 32); } }
        /// <summary>
        /// Each read allocates a separate 32x32 bitmap, so reading PageDown twice gives two
        /// distinct objects.
        /// </summary>
        internal static Bitmap PageDown { get { return Placeholder(32, 32); } }
        /// <summary>
        /// These two images are 16x16, half the size of the page images, and are also newly created
        /// on every read.
        /// </summary>
        internal static Bitmap CheckSmall { get { return Placeholder(16, 16); } }
        internal static Bitmap DeleteSmall { get { return Placeholder(16, 16); } }

        // Numbers shown in text boxes
        internal static string DefaultMaxTags { get { return "1"; } }

        // Status texts
        internal static string StatusWriting { get { return "Writing tag..."; } }
        internal static string StatusWriteSuccess { get { return "Tag written successfully"; } }
        /// <summary>
        /// This text has no {0} slot and ends in ": ", so the error detail has to be appended to it
        /// rather than formatted into it.
        /// </summary>
        internal static string StatusWriteError { get { return "Write error: "; } }
        internal static string msgNotAuthorized { get { return "You are not authorized to perform this action."; } }
        internal static string hdrInformation { get { return "Information"; } }
        internal static string CurrentModeMulti { get { return "Current mode: Multi-tag"; } }
        internal static string CurrentModeSingle { get { return "Current mode: Single tag"; } }
        internal static string ERROR___Invalid_user_badge___Scan_tag_w_lead_head { get { return "ERROR - Invalid user badge - Scan tag with lead head"; } }
        internal static string LIST_BUTTON_NOT_READY_TO_RUN { get { return "Not ready to run"; } }
        internal static string NO_TAG_WRITTEN { get { return "No tag written"; } }
        internal static string INVALID_KILL_RESPONSE { get { return "Invalid kill response"; } }

        // Format strings ({n} as their callers pass them; DISPLAY is called with 1 to 3 values)
        internal static string DISPLAY { get { return "{0}"; } }
        /// <summary>
        /// Takes three values in order. For example, formatting with "A", "12" and "3" gives "Mfr A
        /// / Plant 12 / Station 3".
        /// </summary>
        internal static string PLANT_STATION_CODE_DISPLAY { get { return "Mfr {0} / Plant {1} / Station {2}"; } }
        internal static string BADGE_CONTROL_SCANNED_BADGE__0 { get { return "BadgeControl scanned badge: {0}"; } }
        internal static string DUPLICATE_TAG { get { return "Duplicate tag: {0}"; } }
        internal static string DUPLICATE_TAG_CAPTION { get { return "Duplicate Tag"; } }
        internal static string DUPLICATE_TAG_PRODUCED__0 { get { return "Duplicate tag produced: {0}"; } }

        // Log messages (an exception or message follows)
        internal static string ON_CONNECTION_STATUS_CHANGED_ON_LOG_IN { get { return "OnConnectionStatusChanged (log in) exception: {0}"; } }
        internal static string ON_DUPLICATE_TAG_PRODUCED { get { return "OnDuplicateTagProduced exception: {0}"; } }
        internal static string ON_TAG_OBSERVATION_SENT { get { return "OnTagObservationSent exception: {0}"; } }
        internal static string ON_TAG_OBSERVATION_STORED { get { return "OnTagObservationStored exception: {0}"; } }
        internal static string ON_ANTENNA_CONNECTION_STATUS_CHANGED { get { return "OnAntennaConnectionStatusChanged exception: {0}"; } }
        internal static string ON_MXE_CONTROL_STATUS_CHANGED { get { return "OnMxeControlStateChanged exception: {0}"; } }
        /// <summary>
        /// Unlike the log texts around it, this one and the next end without a {0} slot.
        /// string.Format leaves them unchanged, so the exception text has to be concatenated.
        /// </summary>
        internal static string ON_READER_INFORMATION_CHANGED { get { return "OnReaderInformationChanged exception: "; } }
        internal static string ON_RFID_TAGS_READ { get { return "OnRFIDTagsRead exception: "; } }
        internal static string ON_KILL_TAG_RESPONSE { get { return "OnKillTagResponse exception: {0}"; } }
    }
}
