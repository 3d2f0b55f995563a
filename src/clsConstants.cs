namespace CabineTRACK.CALVENEX.RGStation
{
    /// <summary>
    /// Patterns and fixed values the main form's start-up and recode screens share. The first three
    /// are the literals the form already spells out elsewhere (the reader port test of the run
    /// configuration, ValidateItemNum).
    /// </summary>
    internal static class clsConstants
    {
        /// <summary>A reader setting that matches this is a COM port name, otherwise a serial number.</summary>
        public const string WstrComPortRegex = @"^COM\d+$";

        /// <summary>A scanned item number starts with "-" or two spaces; the two characters are stripped.</summary>
        public const string WstrItemNumPrefixRegex = "^(-| {2})";

        /// <summary>An item number starts with seven digits.</summary>
        public const string WstrItemNumRegex = @"^\d{7}";

        /// <summary>
        /// The port text the options dialog stores when a USB badge reader is chosen (the same
        /// hidden-string entry it writes), so the two always agree.
        /// </summary>
        public static readonly string WstrBadgeReaderDefaultPort = HiddenStrings.StringTable.GetString(4714);

        /// <summary>A clamp code: one to four capital letters or digits, spaces allowed only around it.</summary>
        public const string WstrCodeRegex = @"\A *[A-Z0-9]{1,4} *\Z";

        /// <summary>A process code is one byte, written as one to three digits.</summary>
        public const string WstrProcessCodeRegex = @"^\d{1,3}$";
    }
}
