/*
 * Holds one sighted RFID tag: its original and optional new EPC encodings, a status, and first and
 * last-seen times used to age it out. A record built from only the original tag starts as
 * WrongItemNumber, while one with a new encoding starts as Read. Update refreshes LastSeen and
 * sets the status, and IsExpired turns true 2.5 seconds after the last refresh.
 */
using System;
using RenleTro.CabineTRACK.CALVENEX;
using RenleTro.RFID.EPCglobal.TDS;

namespace CabineTRACK.CALVENEX.RGStation
{
    //=====================================================
    // Public access to this record for display and status
    //=====================================================
    #region public class TagRecord

    public class TagRecord
    {
        public enum TagStatus
        {
            None,
            Read,
            WriteError,
            WriteSuccess,
            Expired,
            WrongItemNumber,
            Success,
            Visibility,
            RecodeLookupFailed,
            WouldRequireConversion
        };

        #region Data Members

        /// <summary>
        /// A record last seen at 10:00:00.000 reads as expired from just after 10:00:02.500.
        /// </summary>
        private const int ExpireLimitMS                     = 2500;

        string          _TagId;
        EPCEncoding     _OriginalTag                        = null;
        EPCEncoding     _NewTag                             = null;
        DateTime        _FirstSeen;
        DateTime        _LastSeen;
        string          _LastError;

        TagStatus       _Status;

        #endregion

        #region Constructors

        public TagRecord(EPCEncoding OriginalTag)
        {
            // The id has no setter, so it stays fixed as the manager's dictionary key however
            // often Status changes.
            _TagId                                          = OriginalTag.GetHexStringFull();
            _OriginalTag                                    = EPCEncodingFactory.Create(OriginalTag);
            _NewTag                                         = null;
            _FirstSeen                                      = DateTime.Now;
            _LastSeen                                       = DateTime.Now;
            // Without a new encoding the record starts as WrongItemNumber; the two-argument
            // constructor starts at Read.
            _Status                                         = TagStatus.WrongItemNumber;
        }

        public TagRecord(EPCEncoding OriginalTag, EPCEncoding NewTag)
        {
            _TagId                                          = OriginalTag.GetHexStringFull();
            _OriginalTag                                    = EPCEncodingFactory.Create(OriginalTag);
            _NewTag                                         = EPCEncodingFactory.Create(NewTag);
            _FirstSeen                                      = DateTime.Now;
            _LastSeen                                       = DateTime.Now;
            _Status                                         = TagStatus.Read;
        }

        #endregion
        
        #region Properties

        public bool IsExpired
        {
            // Measured from LastSeen, so every Update or LastSeen set pushes expiry back another
            // 2500 ms.
            get{ return DateTime.Now.Subtract(_LastSeen).TotalMilliseconds > ExpireLimitMS; }
        }

        public TagStatus Status
        {
            get{ return _Status; }
            set{ _Status = value; }
        }

        public DateTime FirstSeen
        {
            get{ return _FirstSeen; }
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

        public string TagId
        {
            get{ return _TagId; }
        }

        public IAWCTag OriginalTag
        {
            // An encoding that does not implement IAWCTag yields null here, and Numbits then
            // reports 0.
            get{ return _OriginalTag as IAWCTag; }
        }

        public IAWCTag NewTag
        {
            get{ return _NewTag as IAWCTag; }
        }

        public Int32 Numbits
        {
            // Casts the interface back to EPCEncoding to read NumBits; with no usable original tag
            // the result is 0.
            get{ return (OriginalTag == null) ? 0 : ((EPCEncoding)OriginalTag).NumBits; }
        }

        public int NumWordsToWrite
        {   
            // 128-bit encodings get 5 words; any other size, including 0 bits, gets 3.
            get { return Numbits == 128 ? 5 : 3; }
        }

        #endregion

        #region Update methods

        public void Update(TagStatus NewStatus)
        {
            // Refreshing LastSeen here is what keeps a tag that is read again from expiring.
            _LastSeen = DateTime.Now;
            _Status = NewStatus;
        }

        #endregion
    }

    #endregion public class TagRecord

}
