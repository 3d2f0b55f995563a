/*
 * Tracks one tag through a write: its original and optional new encodings, TID words, a status and
 * error code, and first and last-seen times. The constructor picks the starting status: an empty
 * record starts at None, an original without a new encoding at AlreadyCALVENEXTag, and one with a
 * new encoding at Read. The error-only constructor carries just a message and code. Update
 * refreshes LastSeen, IsExpired uses a 2.5 second window, and the TID is exposed as text for
 * dictionary keys and as bytes.
 */
using System;
using RenleTro.RFID.EPCglobal.TDS;
using RenleTro.Utility;

namespace CabineTRACK.CALVENEX.RGStation
{
    public class WriteTagRecord
    {
        public enum TagStatus
        {
            None,
            Read,
            WriteError,
            WriteSuccess,
            Verified,
            AlreadyCALVENEXTag,
            NotCALVENEXTag,
            Visibility,
            WrongItemNumber,
            RecodeLookupFailed,
            TooManyTagsPresented,
            Expired,
            CALVENEXEncodingMismatch,
            WouldRequireConversion
        };

        public enum TagError
        {
            None,
            Success,
            NewTagError,
            MultiTagError,
            AlreadyVerified,
            NotCALVENEXTag,
            WrongItemNumber,
            RecodeLookupFailed
        };

        #region Data Members

        /// <summary>
        /// Same window as TagRecord: a record last seen at t reads as expired once more than 2500
        /// ms have passed.
        /// </summary>
        private const int ExpireLimitMS                     = 2500;

        EPCEncoding     _OriginalTag                        = null;
        EPCEncoding     _NewTag                             = null;

        ushort[]        _TagTID;
        TagStatus       _Status;
        TagError        _ErrorCode;

        DateTime        _FirstSeen;
        DateTime        _LastSeen;
        string          _LastError;

        #endregion

        #region Constructors
        public WriteTagRecord()
        {
            _OriginalTag                                    = null;
            _NewTag                                         = null;
            // FirstSeen has a private setter, so the constructors are the only place it is set.
            FirstSeen                                       = DateTime.Now;
            LastSeen                                        = DateTime.Now;
            Status                                          = TagStatus.None;
        }

        /// <summary>
        /// Only the message and code are set: the timestamps stay at DateTime.MinValue, the status
        /// at None and the TID null, so IsExpired is true at once and TIDAsString is null.
        /// </summary>
        public WriteTagRecord(string ErrMsg, TagError ErrorCode)
        {
            this.ErrorCode = ErrorCode;
            this.LastError = ErrMsg;
        }    

        public WriteTagRecord(EPCEncoding OriginalTag, ushort[] TagTID)
        {
            _OriginalTag                                    = EPCEncodingFactory.Create(OriginalTag);
            _TagTID                                         = ArrayEx.Clone(TagTID);
            _NewTag                                         = null;
            FirstSeen                                       = DateTime.Now;
            LastSeen                                        = DateTime.Now;
            // No new encoding is supplied, so this tag is treated as already an CALVENEX tag.
            Status                                          = TagStatus.AlreadyCALVENEXTag;
        }   

        public WriteTagRecord(EPCEncoding OriginalTag, ushort[] TagTID, EPCEncoding NewTag)
        {
            _OriginalTag                                    = EPCEncodingFactory.Create(OriginalTag);
            _TagTID                                         = ArrayEx.Clone(TagTID);
            _NewTag                                         = EPCEncodingFactory.Create(NewTag);
            FirstSeen                                       = DateTime.Now;
            LastSeen                                        = DateTime.Now;
            Status                                          = TagStatus.Read;
        }

        #endregion

        #region Properties

        public void Update(TagStatus NewStatus)
        {
            LastSeen                                        = DateTime.Now;
            Status                                          = NewStatus;
        }

        public bool IsSuccess
        {
            // Both must hold, so a Verified record whose ErrorCode is still the default None does
            // not count as a success.
            get{ return Status == TagStatus.Verified && ErrorCode == TagError.Success; }
        }

        public bool IsExpired
        {
            // Any Update, or any direct set of LastSeen, restarts this window.
            get{ return DateTime.Now.Subtract(LastSeen).TotalMilliseconds > ExpireLimitMS; }
        }

        public TagStatus Status
        {
            get{ return _Status; }
            set{ _Status = value; }
        }

        public TagError ErrorCode
        {
            get{ return _ErrorCode; }
            set{ _ErrorCode = value; }
        }

        public DateTime FirstSeen
        {
            get{ return _FirstSeen; }
            private set{ _FirstSeen = value; }
        }

        public DateTime LastSeen
        {
            get{ return _LastSeen; }
            set{ _LastSeen = value; }
        }

        public string LastError
        {
            get{ return _LastError; }
            set{ _LastError = value; }
        }

        public EPCEncoding OriginalTag
        {
            get{ return _OriginalTag; }
        }

        public string TIDAsString
        {
            // Null for a missing or empty TID, which makes WriteTagManager's upsert throw and log
            // instead of storing the record.
            get{ return _TagTID == null || _TagTID.Length == 0 ? null : _TagTID.AsString("", ""); }
        }

        public byte[] TIDAsBytes
        {
            get
            { 
                // Only a null TID is turned away here; an empty array still goes through the
                // ByteWriter, whereas TIDAsString returns null for it.
                if (_TagTID == null)
                {
                    return null;
                }

                ByteWriter tagbytes = new ByteWriter();
                tagbytes.Write(_TagTID); 
                return tagbytes.Data; 
            }
        }

        public EPCEncoding NewTag
        {
            get{ return _NewTag; }
        }

        #endregion
    }
}
