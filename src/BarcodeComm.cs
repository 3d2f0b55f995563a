/*
 * Connects to a barcode reader over a byte stream, either a serial port or an FTDI USB device,
 * checks that the device answers a probe as expected, and then reports each received line as a
 * scan. The Connect overloads store port settings and pass them through ConnectSerial, which
 * builds a SerialConnection and hands it to Connect(ByteStreamIO); that attaches the line handler,
 * opens the stream and runs VerifyBarcodeReader. While verification runs, incoming lines go to a
 * queue; at other times each line is kept as the last scan under _LockObj and raised through
 * RxBarcode. The static detection methods probe a port or attached devices with a throwaway
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO.Ports;
using RenleTro.Communications;
using RenleTro.Utility;
using RenleTro.Logger;
using RenleTro.FTDI;

namespace CabineTRACK.CALVENEX.RGStation
{
  public class BarcodeComm
  {
    /// <summary>
    /// Raised once for every line received outside verification, with the line as sent by the
    /// stream minus its delimiter handling.
    /// </summary>
    public delegate void RxBarcodeDelegate( BarcodeComm sender, string BarcodeData );
    public delegate void StatusChangedDelegate( BarcodeComm sender, bool IsConnected );

    protected Handshake       _HandShake;
    /// <summary>
    /// Result of the most recent verification; IsConnected needs it as well as an open stream.
    /// </summary>
    protected bool            _ConnectionStatus;
    /// <summary>
    /// Collects reply lines during verification; created with a capacity of 20.
    /// </summary>
    protected BlockingQueue<string> _LineQueue;
    /// <summary>
    /// Guards the last scan and its timestamp so readers always get a matching pair.
    /// </summary>
    protected object          _LockObj;
    protected ByteStreamIO    _Com;
    protected string          _LineDelimiter;
    protected string          _LastBarcodeScan;
    protected DateTime        mLastBarcodeTimestamp;
    /// <summary>
    /// While true, mCom_LineRx queues lines for VerifyBarcodeReader instead of treating them as
    /// scans.
    /// </summary>
    protected bool            _CommandMode;

    #region Properties

    //--[ Port Name ]------------------------------------------------------------
    private string _PortName = null;
    public string PortName
    {
      get { return this._PortName; }
      set { this._PortName = value; }
    }

    //--[ Port Baudrate ]--------------------------------------------------------
    private int _BaudRate;
    public int BaudRate
    {
      get { return this._BaudRate; }
      set { this._BaudRate = value; }
    }

    //--[ Port Parity ]----------------------------------------------------------
    private Parity _Parity;
    public Parity Parity
    {
      get { return this._Parity; }
      set { this._Parity = value; }
    }

    //--[ Port Data Bits ]-------------------------------------------------------
    private int _DataBits;
    public int DataBits
    {
      get { return this._DataBits; }
      set { this._DataBits = value; }
    }

    private StopBits _StopBits;
    public StopBits StopBits
    {
      get { return this._StopBits; }
      set { this._StopBits = value; }
    }

    public bool IsConnected
    {
      // True only when a stream is attached, reports itself open, and the last verification
      // succeeded.
      get { return _Com != null && _Com.IsConnected && _ConnectionStatus; }
    }

    #endregion

    #region - Methods -------------------------------------------------------------------------------

    //Description: Class constructor--------------------------------------------
    public BarcodeComm()
    {
      _LockObj = new object();
      _LineDelimiter = "\r";

      // Defaults are 9600 baud, 8 data bits, no parity, one stop bit, XON/XOFF and a carriage
      // return as the line delimiter.
      BaudRate = 9600;
      Parity = Parity.None;
      DataBits = 8;
      StopBits = StopBits.One;
      _HandShake = Handshake.XOnXOff;
      _LineDelimiter = "\r";
      _LineQueue = new BlockingQueue<string>( 20 );
    }

    private bool OpenChannel()
    {
      // Reset first so a closed stream or a failed probe leaves the status false.
      this._ConnectionStatus = false;
      if ( _Com.IsConnected )
      {
        _ConnectionStatus   = VerifyBarcodeReader();
      }
      return _ConnectionStatus;
    }

    private void AttachByteStream( ByteStreamIO ByteStreamObject )
    {
      _Com                  = ByteStreamObject;
      _Com.LineDelimiter    = _LineDelimiter;
      // Subscribed before the stream is opened so any line arriving right after opening reaches
      // mCom_LineRx.
      _Com.LineRx          += new ByteStreamIO.LineRxDelegate( mCom_LineRx );

      if ( !ByteStreamObject.IsConnected )
        ByteStreamObject.Connect();
    }

    private void ConnectSerial( string PortName, int BaudRate )
    {
      ConnectSerial( PortName, BaudRate, Parity.None, 8, StopBits.One );
    }

    private void ConnectSerial( string PortName, int BaudRate, Parity Parity, int DataBits, StopBits StopBits )
    {
      // Releases any earlier stream and its handler so a reconnect does not leave a second
      // subscription.
      Disconnect();

      SerialConnection comSettings = new SerialConnection( PortName, BaudRate, Parity, DataBits, StopBits );

      Connect( comSettings );
    }

    public void Connect( ByteStreamIO ByteStreamObject )
    {
      AttachByteStream( ByteStreamObject );
      OpenChannel();
    }

    public void Connect()
    {
      ConnectSerial( this.PortName, this.BaudRate, this.Parity, this.DataBits, this.StopBits );
    }

    public void Connect( string PortName )
    {
      this.PortName = PortName;
      Connect();
    }

    public void Connect( string PortName, int BaudRate )
    {
      this.PortName = PortName;
      this.BaudRate = BaudRate;
      Connect();
    }

    /// <summary>
    /// The settings are stored, and the link is opened with them.
    /// </summary>
    public void Connect( string PortName, int BaudRate, Parity Parity, int DataBits, StopBits StopBits, Handshake HandShaking )
    {
      this.BaudRate = BaudRate;
      this.Parity = Parity;
      this.DataBits = DataBits;
      this.StopBits = StopBits;
      _HandShake = HandShaking;
      Connect( PortName );
    }

    public void Disconnect()
    {
      if ( _Com != null )
      {
        // Removing a new delegate works because delegates with the same target and method compare
        // equal.
        _Com.LineRx -= new ByteStreamIO.LineRxDelegate( mCom_LineRx );
        _Com.Disconnect();
        _Com.Dispose();
      }
    }

    public event StatusChangedDelegate StatusChanged;
    public event RxBarcodeDelegate RxBarcode;

    /// <summary>
    /// BarcodeData comes back null when nothing was scanned yet or after ClearLastBarcodeData.
    /// </summary>
    public void GetLastBarcodeData( ref string BarcodeData, ref DateTime BarcodeTimestamp )
    {
      lock ( _LockObj )
      {
        BarcodeData         = _LastBarcodeScan;
        BarcodeTimestamp    = mLastBarcodeTimestamp;
      }
    }

    public void ClearLastBarcodeData()
    {
      lock ( _LockObj )
      {
        _LastBarcodeScan    = null;
        // The timestamp records when the scan was cleared, not when one arrived.
        mLastBarcodeTimestamp = DateTime.Now;
      }
    }

    protected void mCom_LineRx( ByteStreamIO sender, string Line )
    {
      if ( _CommandMode )
      {
        _LineQueue.Enqueue( Line );
      }
      else
      {
        lock ( _LockObj )
        {
          _LastBarcodeScan  = Line; 
          mLastBarcodeTimestamp = DateTime.Now;
        }
        // Raised outside the lock so handlers that call GetLastBarcodeData do not block on it.
        RxBarcode?.Invoke( this, Line );
      }
    }

    /// <summary>
    /// Sends the probe lines with fixed waits, about 1750 ms in all, blocking the caller, then
    /// joins every queued reply and looks for the expected text. Any exception is logged and gives
    /// false; command mode is switched off in every case before returning.
    /// </summary>
    protected bool VerifyBarcodeReader()
    {
      bool Result = false;
      _CommandMode = true;

      if ( _Com.IsConnected )
      {
        try
        {
          _Com.Send( "\r" );
          System.Threading.Thread.Sleep( 500 );
          _Com.Send( "-----\r" );
          System.Threading.Thread.Sleep( 750 );
          _Com.Send( "VER\r" );
          System.Threading.Thread.Sleep( 500 );

          string Data = "";
          // Lines are joined without a separator, so the marker is found even if it appears inside
          // a longer reply.
          while ( _LineQueue.Count > 0)
          {
            Data += _LineQueue.Dequeue();
          }
          if ( Data.Contains( "08140A" ) )
          {
            Result = true;
          }

        }
        catch (Exception e)
        {
          AppLogger.LogMsg( LogLevel.Error, "Barcode Reader on [{0}] Error: [{1}]", PortName, e.Message );
        }
      }

      _CommandMode = false;

      return Result;
    }

    /// <summary>
    /// Uses the constructor defaults with the given port and returns whether verification
    /// succeeded; the test link is always closed before returning.
    /// </summary>
    public static bool DetectReader( string ComPort )
    {
      bool Result = false;

      BarcodeComm test = new BarcodeComm();
      try
      {
        test._HandShake = Handshake.XOnXOff;
        test.Connect( ComPort );
        Result = test.IsConnected;
        test.Disconnect();
        test = null;
      }
      catch ( Exception e )
      {
        AppLogger.LogMsg( LogLevel.Error, "Barcode Reader on [{0}] Error: [{1}]", ComPort, e.Message );
        test.Disconnect();
      }
      return Result;
    }

    /// <summary>
    /// Walks the attached FTDI devices, opening each one whose ID matches at 9600 8N1 with XON/XOFF
    /// and verifying it. LocationId stays 0xFFFFFFFF unless a device passes.
    /// </summary>
    public static bool DetectUSBReader( out uint LocationId )
    {
      bool Result = false;
      uint numDevices = 0;
      List<FTDI.DeviceInfo> deviceList = null;

      FTDI.StatusCode Status = FTDI.StatusCode.FT_DEVICE_NOT_FOUND;
      LocationId = 0xFFFFFFFF;

      BarcodeComm test = new BarcodeComm();
      if ( FTDIUSBPort.GetNumberAttachedDevices( ref numDevices, ref Status ) &&
           FTDIUSBPort.GetDeviceList( ref deviceList, ref Status ) )
      {
        foreach ( FTDI.DeviceInfo info in deviceList )
        {
          if ( info.ID == 0x04036001 )
          {
            FTDIUSBConnection ftdiConnection = new FTDIUSBConnection
                                                ( info.LocId, 9600, FTDI.Data_Bits.BITS_8,
                                                  FTDI.Parity.PARITY_NONE, FTDI.Stop_Bits.STOP_BITS_1,
                                                  FTDI.Flow_Control.FLOW_XON_XOFF );

            test.Connect( ftdiConnection );
            Result = test.IsConnected;
            if ( Result ) 
            { 
              LocationId = info.LocId; 
            }
            test.Disconnect();
            // The break comes after Disconnect so the probe stream is closed whether or not the
            // device passed.
            if ( Result )
              break;
          }
        }
      }

      return Result;
    }

    #endregion

  }

}
