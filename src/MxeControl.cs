using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Runtime.CompilerServices;

using RenleTro.Threading;
using RenleTro.RFID.ThingMagic;
using RenleTro.RFID.ThingMagic.C1G2;
using RenleTro.Utility;
using RenleTro.Logger;
using RenleTro.CabineTRACK.CALVENEX;
using RenleTro.RFID.EPCglobal.TDS;
using RenleTro.FTDI;

namespace CabineTRACK.CALVENEX.RGStation
{
	/// <summary>
	/// Runs the reader on one worker thread. Public Start/Stop calls only enqueue CtrlEvents, and
	/// ThreadMain applies them, so reader I/O and the state fields are changed from that thread
	/// alone.
	/// </summary>
	public class MxeControl : ThreadManager
	{
		public event ConnectionStatusChangedDelegate ConnectionStatusChanged;
		public event FinishActivityDelegate FinishAction;

		public event TagWriteResponseDelegate TagWriteResponse;
		public event RFIDTagReadDelegate RFIDTagRead;
		public event InventoryTagReadDelegate InventoryTagRead;
		public event RecodeResponseDelegate RecodeResponse;
		public event RewriteResponseDelegate RewriteResponse;
		public event RFIDTagsReadDelegate RFIDTagsRead;
		public event StatusChangeDelegate StatusChange;
		public event KillTagResponseDelegate KillTagResponse;
		public event RFIDProcessTimeoutDelegate RFIDProcessTimeout;
		public event ReaderInformationChangeDelegate ReaderInformationChange;

		protected const int MIN_WAKEUP_INTERVAL_MS = 10000;
		protected const int MAX_WAKEUP_INTERVAL_MS = 60000;
		protected const int DEFAULT_WAKEUP_INTERVAL_MS = 60000;

		protected int mWakeupInterval;

		private const int TIMEOUT_ms = 500;
		private const int RECODE_TIMEOUT_ms = 300;

		private const ushort GEN2 = 5;

		protected MercuryComm _MercuryComm;

		protected string _ComPort;
		protected string _SerialNumber;

		protected Antennas mAntenna;
		protected byte mTempDegreesC;
		protected double _TxPower_dBm;

		/// <summary>
		/// Setting a COM port clears the serial number, and the reverse is also true, so only one
		/// connection method is ever chosen. A serial number takes priority in
		/// MercuryConcentratorOpen.
		/// </summary>
		public string ComPort
		{
			get { return _ComPort; }
			set { _ComPort = value; _SerialNumber = null; }
		}
		public string SerialNumber
		{
			get { return _SerialNumber; }
			set { _SerialNumber = value; _ComPort = null; }
		}
		public bool IsConnected
		{
			get { return (_MercuryComm!=null) && _MercuryComm.IsConnected; }
		}

		public bool IsIdle
		{
			get { return _IsIdle; }
		}

		public double TxPower
		{
			get { return _TxPower_dBm; }
			set
			{
				// The value is clamped to the reader's range before it is stored. This reads
				// _MercuryComm, so it throws if no reader object has been created yet.
				ConstrainTxPower(ref value);
				_TxPower_dBm = value;
			}
		}

		public Antennas Antenna
		{
			get { return mAntenna; }
			set { mAntenna = value; }
		}

		/// <summary>
		/// Both limits come from the reader object and are unavailable until FindRS232Reader or
		/// FindFTDIReader has created _MercuryComm.
		/// </summary>
		public double MinTxPower_dBm
		{
			get { return _MercuryComm.MinTxPower_dBm; }
		}
		public double MaxTxPower_dBm
		{
			get { return _MercuryComm.MaxTxPower_dBm; }
		}

		protected const uint KILL_PASSWORD = 0xDEADC0DE;

		/// <summary>
		/// Splits the 32-bit kill password into two 16-bit words, high word first, in the order
		/// written to reserved memory. For example, 0x12345678 becomes { 0x1234, 0x5678 }.
		/// </summary>
		protected static readonly ushort[] KILL_PASSWORD_ARRAY = new ushort[] {
			(ushort)((KILL_PASSWORD & 0xFFFF0000) >> 16),
			(ushort)((KILL_PASSWORD & 0x0000FFFF))
		};

		protected byte mGen2StartingQ;
		protected Session mGen2Session;
		protected Target mGen2Target;

		public Session Gen2Session
		{
			get { return mGen2Session; }
			set { mGen2Session = value; }
		}
		public Target Gen2Target
		{
			get { return mGen2Target; }
			set { mGen2Target = value; }
		}
		public byte Gen2StartingQ
		{
			get { return mGen2StartingQ; }
			// Only values 0 to 15 are accepted. Anything larger is ignored silently and the
			// previous Q is kept.
			set { if ((value >= 0) && (value <= 15)) mGen2StartingQ = value; }
		}

		public override string Name
		{
			get { return "RFID Controller"; }
		}

		private string mCurrentTagTid;

		protected WriteTagManager mWriteTagMgr;

		///<summary>
		///New tag data encoding required for write process.
		///</summary>
		protected EPCEncoding _TagDataToWrite;

		///<summary>
		///Indicates tag to write should match tag read.
		///</summary>
		protected bool _TagRewrite;

		protected FinishTagRequest mFinishTagReq;
		protected RecodeTagRequest mRecodeTagReq;
		protected int mRecodeCount;
		private InventoryRequest mInvRequest;
		protected RFIDTag _TagToKill;

		protected BlockingQueue<CtrlEvent> _EventQueue;
		protected CtrlState mCurrentState;
		protected bool _IsIdle;

		protected System.Threading.Timer _ProcessTimeOutTimer;
		protected int _ProcessTimeOut_ms;

		protected ManualResetEvent _KillTagEvent;
		protected ManualResetEvent _RecodeTagEvent;
		protected ManualResetEvent _FinishRecodeTagEvent;
		protected ManualResetEvent _WriteTagEvent;
		protected ManualResetEvent _PollReaderEvent;

		protected AutoResetEvent _ReadTagStopped;
		protected AutoResetEvent _WriteTagStopped;
		protected AutoResetEvent _KillTagStopped;

		protected const int ThreadSleep = 250;

		protected List<int> BaudRateList;

		/// <summary>
		/// Makes the queue, events, timer, baud list, write manager and reader object the worker
		/// thread uses. The reader object exists from here on, so TxPower and the power limits can
		/// be used before Start connects it.
		/// </summary>
		public MxeControl()
		{
			_EventQueue = new BlockingQueue<CtrlEvent>();
			_KillTagEvent = new ManualResetEvent(false);
			_RecodeTagEvent = new ManualResetEvent(false);
			_FinishRecodeTagEvent = new ManualResetEvent(false);
			_WriteTagEvent = new ManualResetEvent(false);
			_PollReaderEvent = new ManualResetEvent(false);
			_ReadTagStopped = new AutoResetEvent(false);
			_WriteTagStopped = new AutoResetEvent(false);
			_KillTagStopped = new AutoResetEvent(false);
			_ProcessTimeOutTimer = new System.Threading.Timer(ProcessTimeOutTimer_Callback, null, Timeout.Infinite, Timeout.Infinite);
			// the order is the search order when connecting
			BaudRateList = new List<int> { 115200, 9600, 230400, 57600, 38400, 19200 };
			mWakeupInterval = DEFAULT_WAKEUP_INTERVAL_MS;
			mWriteTagMgr = new WriteTagManager();
			mAntenna = (Antennas)1;
			mGen2StartingQ = 4;
			_MercuryComm = new MercuryComm();
			_TxPower_dBm = 21;
			mCurrentState = CtrlState.Stopped;
		}

		public void ReadTag()
		{
			// Uses the default 500 ms read window. The read runs once on the worker thread and is
			// not a polling session.
			ReadTag(TIMEOUT_ms);
		}
		public void ReadTag(ushort Timeout_ms)
		{
			// The timeout goes into the event data as a ushort because ProcessEvent casts it back
			// with (ushort)e.Data. Any other boxed type there would throw an invalid cast.
			_EventQueue.Enqueue(new CtrlEvent(CtrlEventId.ReadTag, Timeout_ms));
		}
		public void StartReadTag(int TimeOut_ms)
		{
			// _ProcessTimeOut_ms is shared by all processes and read when the matching Start event
			// is handled. A second Start call made before then overwrites it.
			_ProcessTimeOut_ms = TimeOut_ms;
			_EventQueue.Enqueue(new CtrlEvent(CtrlEventId.ReadTagStart));
		}
		public bool StopReadTagWithWait(int Timeout_ms)
		{
			bool ret = false;
			StopReadTag();
			// Read and inventory stops both signal _ReadTagStopped. A stop wait can be released by
			// either kind of stop.
			if (_ReadTagStopped.WaitOne(Timeout_ms, false)) ret = true;
			else
				AppLogger.LogMsgUncond(LogLevel.WARNING, "ReadTag operation didn't complete in specified time");
			return ret;
		}
		public void StopReadTag()
		{
			_EventQueue.Enqueue(new CtrlEvent(CtrlEventId.ReadTagStop));
		}

		// inventory request
		public void StartInventory(int TagTimeout_ms)
		{
			// -1 is Timeout.Infinite for the process timer, so an inventory runs until
			// StopInventory is called.
			_ProcessTimeOut_ms = Timeout.Infinite;
			InventoryRequest req = new InventoryRequest(TagTimeout_ms);
			_EventQueue.Enqueue(new CtrlEvent(CtrlEventId.InventoryStart, req));
		}
		public bool StopInventoryWithWait(int Timeout_ms)
		{
			bool ret = false;
			StopInventory();
			if (_ReadTagStopped.WaitOne(Timeout_ms, false))
				ret = true;
			else
				AppLogger.LogMsg(LogLevel.WARNING, "Inventory operation didn't complete in specified time");
			return ret;
		}
		public void StopInventory()
		{
			_EventQueue.Enqueue(new CtrlEvent(CtrlEventId.InventoryStop));
		}

		///<summary>
		///Public method to clear the WriteTag buffer.
		///</summary>
		[MethodImpl(MethodImplOptions.Synchronized)]	// not while a write pass uses the manager
		public void ClearWriteTagBuffer()
		{
			// Clearing mCurrentTagTid as well as the manager stops DoWriteTag from treating
			// the next tag as a verify of a tag that has been forgotten.
			mCurrentTagTid = null;
			mWriteTagMgr = new WriteTagManager();
		}

		///<summary>
		///Public call to enter the WriteTagStart state.
		///</summary>
		///<param name="TimeOut_ms"></param>
		///<param name="newTag"></param>
		public void StartWriteTag(int TimeOut_ms, EPCEncoding newTag)
		{
			_ProcessTimeOut_ms = TimeOut_ms;
			_EventQueue.Enqueue(new CtrlEvent(CtrlEventId.WriteTagStart, newTag));
		}
		public void StartReWriteTag(int TimeOut_ms, EPCEncoding newTag)
		{
			_ProcessTimeOut_ms = TimeOut_ms;
			_EventQueue.Enqueue(new CtrlEvent(CtrlEventId.ReWriteTagStart, newTag));
		}

		public bool StopWriteTagWithWait(int Timeout_ms)
		{
			bool ret = false;
			StopWriteTag();
			if (_WriteTagStopped.WaitOne(Timeout_ms, false)) ret = true;
			else
				AppLogger.LogMsgUncond(LogLevel.WARNING, "WriteTag operation didn't complete in specified time");
			return ret;
		}
		public void StopWriteTag()
		{
			_EventQueue.Enqueue(new CtrlEvent(CtrlEventId.WriteTagStop));
		}

		///<summary>
		///Public call that queues a RecodeTagRequest.
		///</summary>
		///<param name="CurrentItemNum">Item Number on the tag to be tested.</param>
		///<param name="NewItemNum">New Item Number to be permanently written.</param>
		///<param name="NewProcCode">Desired ProcessCode: {Artistic, None, Decorated, Gloss Glaze, Velvet Glaze}</param>
		///<remarks>Calls HandleRecodeTagStart()</remarks>
		public void StartRecodeTag(string CurrentItemNum, string NewItemNum, ProcessCodes NewProcCode, int NumTagsToRecode)
		{
			RecodeTagRequest recodeTagReq = new RecodeTagRequest(CurrentItemNum, NewItemNum, NewProcCode, NumTagsToRecode);
			// A recode has no process timeout, so it ends only on reaching its tag count or when
			// stopped.
			_ProcessTimeOut_ms = Timeout.Infinite;
			_EventQueue.Enqueue(new CtrlEvent(CtrlEventId.RecodeTagStart, recodeTagReq));
		}


		///<summary>
		///Used to unpaint and repaint painted items.
		///</summary>
		public void StartFinishRecodeTag(List<PaintedItemRecord> PaintedItemList,
			int NumTagsToProcess, bool IsGlaze, bool IsUnRecode, bool IsSPCCHR)
		{
			// The request is filled here and handed to the worker thread, which stores it in
			// mFinishTagReq; nothing is queued when the list is null.
			FinishTagRequest request = new FinishTagRequest(NumTagsToProcess, IsGlaze, IsUnRecode, IsSPCCHR);

			if (PaintedItemList != null)
			{
				foreach (PaintedItemRecord itemRec in PaintedItemList)
				{
					// For a finish, lookups go from component to parent. For an un-recode, the key
					// is reversed to parent to component. Several components can share a parent,
					// so only the first component for a parent is kept.
					if (!request.IsUnRecode)
						request.FinishRecodeList.Add(itemRec.ComponentItemBase, itemRec.ParentItemBase);
					else
					{
						if (!request.FinishRecodeList.ContainsKey(itemRec.ParentItemBase))
							request.FinishRecodeList.Add(itemRec.ParentItemBase, itemRec.ComponentItemBase);
					}
				}

				// The request is queued only when a list was supplied. An empty list still starts
				// a process, but every tag then fails the cross reference lookup.
				_EventQueue.Enqueue(new CtrlEvent(CtrlEventId.FinishRecodeStart, request));
			}
			else
				AppLogger.LogMsg(LogLevel.INFO, "Attempt to enter FinishRecode processing state with no items to finish recode");
		}

		public void StartKillTag(int TimeOut_ms, RFIDTag TagToKill)
		{
			_ProcessTimeOut_ms = TimeOut_ms;
			_EventQueue.Enqueue(new CtrlEvent(CtrlEventId.KillTagStart, TagToKill));
		}

		public bool StopKillTagWithWait(int Timeout_ms)
		{
			bool ret = false;
			StopKillTag();
			if (_KillTagStopped.WaitOne(Timeout_ms, false)) ret = true;
			else
				AppLogger.LogMsgUncond(LogLevel.WARNING, "KillTag operation didn't complete in specified time");
			return ret;
		}
		public void StopKillTag()
		{
			_EventQueue.Enqueue(new CtrlEvent(CtrlEventId.KillTagStop));
		}

		protected override void ThreadMain()
		{
			// The order of this array fixes the case numbers returned by WaitAny below. Index 0
			// also wins when several handles are signaled, so shutdown takes priority. Any reorder
			// must change the switch as well.
			WaitHandle[] loopWaitHandles = {	ShutdownEvent,
				_EventQueue.WaitDequeue,            // normal event processing alert
				_WriteTagEvent,                     // writetag processing alert
				_RecodeTagEvent,                    // recodetag processing alert
				_FinishRecodeTagEvent,              // finishrecode processing alert
				_KillTagEvent,
				_PollReaderEvent				    // read/inventory polling alert
			};

			bool doneFlag = false;
			int wakeupEvent = -1;

			do
			{
				try
				{
					// Checked once before the queue is drained so a pending shutdown ends the loop
					// even while a polling event stays set. The 100 ms wait also limits how fast
					// the loop can spin.
					if (ShutdownEvent.WaitOne(100, false))
					{
						doneFlag = true;
						_WriteTagEvent.Reset();
						_PollReaderEvent.Reset();
						continue;
					}

					// Reconnects on every pass while disconnected. On failure,
					// MercuryConcentratorOpen sleeps 1 s, which paces the retries.
					if (!IsConnected)
					{
						MercuryConcentratorOpen();
						continue;
					}

					// process our event queue
					while (!_EventQueue.IsEmpty)
						ProcessEvent(_EventQueue.Dequeue());


					// The processing events are manual reset and stay set. Each pass through the
					// loop repeats the same operation until a Stop or timeout resets its event.
					wakeupEvent = WaitHandle.WaitAny(loopWaitHandles, mWakeupInterval, false);
					switch (wakeupEvent)
					{
						case 0:	// ShutdownEvent
							break;

						case 1:	// user event that queue is not empty
							break;

						case 2: // writetag signal
							DoWriteTag();
							break;

						case 3: // recode tag signal
							DoRecodeTag();
							break;

						case 4: // finish recode tag signal
							DoFinishRecodeTag();
							break;

						case 5: // killtag signal
							EPCEncoding killedTag;
							string failMsg;
							if (DoKillTag(_TagToKill, out killedTag, out failMsg))
								_EventQueue.Enqueue(new CtrlEvent(CtrlEventId.TagKilled, killedTag));
							else
								_EventQueue.Enqueue(new CtrlEvent(CtrlEventId.TagKillFailed, failMsg));
							break;

						case 6: // polls reader for tags we can read
							{
								DoIdlePollTagRead(6, TIMEOUT_ms);
							}
							break;

						// No event within mWakeupInterval means the reader has been idle. A
						// temperature read serves as a keep-alive, and if it fails the reader is
						// closed so the next pass reconnects.
						case WaitHandle.WaitTimeout:		// an alertable thread mWakeupInterval happened
							if (!_MercuryComm.GetCurrentTemperature(ref mTempDegreesC))
							{
								SetState(CtrlState.Faulted);
								MercuryConcentratorClose();
							}
							break;
					}
				}
				catch (Exception ex)
				{
					// Any exception is logged and the controller is marked Faulted, but the loop
					// keeps running. The next pass reconnects only if IsConnected is false.
					SetState(CtrlState.Faulted);
					AppLogger.LogMsg(LogLevel.ERROR, "Error in RFID Control thread: {0}", ex.Message);
				}

			} while (!doneFlag);
			// Runs only after shutdown, so the reader is released and Stopped is reported exactly
			// once.
			MercuryConcentratorClose();
			SetState(CtrlState.Stopped);
		}

		private void ProcessEvent(CtrlEvent e)
		{
			switch (e.EventId)
			{

				// These events are accepted but have no effect here.
				case CtrlEventId.TagRead:
				case CtrlEventId.GetReaderStatus:
					break;

				// Reader settings are reapplied on every start because a kill or another process
				// may have changed the TX power or Gen2 settings.
				case CtrlEventId.ReadTagStart:

					// re-init the reader parameters
					InitReaderSettings();

					// signal the thread to start polling on its own
					_PollReaderEvent.Set();

					// enter reading tag state
					_IsIdle = false;
					SetState(CtrlState.ReadingTag);

					// start the timer
					_ProcessTimeOutTimer.Change(_ProcessTimeOut_ms, Timeout.Infinite);
					break;

				case CtrlEventId.ReadTag:
					{
						// Mask 6 is the same TID length used by every read in this class.
						DoIdlePollTagRead(6, (ushort)e.Data);
					}
					break;

				case CtrlEventId.ReadTagStop:
					{
						// stop the timer
						_ProcessTimeOutTimer.Change(Timeout.Infinite, Timeout.Infinite);
						// stop polling on our own
						_PollReaderEvent.Reset();

						// back to idle
						SetState(CtrlState.Idle);
						_IsIdle = true;

						_ReadTagStopped.Set();
					}
					break;

				case CtrlEventId.InventoryStart:

					// re-init the reader parameters
					InitReaderSettings();

					// This must be set before polling starts, because HandleInventoryTagDisplay
					// reads mInvRequest as soon as the state is Inventory.
					mInvRequest = e.Data as InventoryRequest;

					// signal the thread to start polling on its own
					_PollReaderEvent.Set();

					// enter reading tag state
					_IsIdle = false;
					SetState(CtrlState.Inventory);

					// start the timer
					_ProcessTimeOutTimer.Change(_ProcessTimeOut_ms, Timeout.Infinite);
					break;

				case CtrlEventId.InventoryStop:
					{
						// stop the timer
						_ProcessTimeOutTimer.Change(Timeout.Infinite, Timeout.Infinite);
						// stop polling on our own
						_PollReaderEvent.Reset();

						// back to idle
						SetState(CtrlState.Idle);
						_IsIdle = true;

						_ReadTagStopped.Set();
					}
					break;

				case CtrlEventId.FinishRecodeStart:
					DoStartFinishRecodeTag((FinishTagRequest)e.Data);
					break;

				case CtrlEventId.RecodeTagStart:
					HandleRecodeTagStart((RecodeTagRequest)e.Data);
					break;

				case CtrlEventId.WriteTagStart:
				case CtrlEventId.ReWriteTagStart:
					_TagDataToWrite = (EPCEncoding)e.Data;
					// A rewrite keeps the identity fields of an existing CALVENEX tag. A plain write
					// refuses tags that are already CALVENEX tags.
					_TagRewrite = (e.EventId == CtrlEventId.ReWriteTagStart);

					// enter writing tag state
					_IsIdle = false;
					SetState(CtrlState.WritingTag);

					// re-init the reader settings
					InitReaderSettings();
					// signal the thread to start polling on its own
					_WriteTagEvent.Set();

					// start the timer
					_ProcessTimeOutTimer.Change(_ProcessTimeOut_ms, Timeout.Infinite);
					break;

				case CtrlEventId.KillTagStart:

					_TagToKill = (RFIDTag)e.Data;

					// enter tag killing state
					_IsIdle = false;
					SetState(CtrlState.KillingTag);

					// re-init the reader settings
					InitReaderSettings();
					// signal the thread to start killing the tag
					_KillTagEvent.Set();

					// start the timer
					_ProcessTimeOutTimer.Change(_ProcessTimeOut_ms, Timeout.Infinite);
					break;

				case CtrlEventId.TagKilled:
					// A kill always ends after one attempt, whether it succeeds or fails. The stop
					// is queued ahead of the response handled on the next pass.
					StopKillTag();
					if (KillTagResponse != null)
						KillTagResponse(this, e.Data as EPCEncoding, true, null);
					break;
				case CtrlEventId.TagKillFailed:
					StopKillTag();
					if (KillTagResponse != null)
						KillTagResponse(this, null, false, e.Data.ToString());
					break;

				// All write-like processes share this stop. _WriteTagStopped is signaled for every
				// one of them, including recode and finish recode.
				case CtrlEventId.WriteTagStop:
				case CtrlEventId.ReWriteTagStop:
				case CtrlEventId.RecodeTagStop:
				case CtrlEventId.FinishRecodeStop:

					// stop the timer
					_ProcessTimeOutTimer.Change(Timeout.Infinite, Timeout.Infinite);

					// make sure it stopped polling on its own
					_WriteTagEvent.Reset();
					_RecodeTagEvent.Reset();
					_FinishRecodeTagEvent.Reset();

					// go back to idle
					if (_PollReaderEvent.WaitOne(0, false))
						SetState(CtrlState.ReadingTag);
					else
					{
						_IsIdle = true;
						SetState(CtrlState.Idle);
					}

					_WriteTagStopped.Set();
					break;

				case CtrlEventId.KillTagStop:

					// stop the timer
					_ProcessTimeOutTimer.Change(Timeout.Infinite, Timeout.Infinite);

					// make sure it stopped polling on its own
					_KillTagEvent.Reset();

					// go back to idle
					if (_PollReaderEvent.WaitOne(0, false))
						SetState(CtrlState.ReadingTag);
					else
					{
						_IsIdle = true;
						SetState(CtrlState.Idle);
					}

					_KillTagStopped.Set();
					break;

				// Raised by the timer callback. Polling, write and recode are cancelled, but kill
				// and finish recode events are left untouched.
				case CtrlEventId.ProcessTimeout:

					// end the process by setting to idle
					_IsIdle = true;
					_PollReaderEvent.Reset();
					_WriteTagEvent.Reset();
					_RecodeTagEvent.Reset();
					SetState(CtrlState.Idle);

					if (RFIDProcessTimeout != null)
						RFIDProcessTimeout(this);

					break;
			}
		}

		protected void SetState(CtrlState NewState)
		{
			// Listeners are told only about real changes, but the field is assigned every time.
			if (mCurrentState != NewState)
			{
				if (StatusChange != null)
					StatusChange(this, NewState);
			}
			mCurrentState = NewState;
		}

		private void MercuryConcentratorOpen()
		{
			// determine communication port
			string findError = null;
			// 9600 is kept only when no search runs. Each Find method overwrites it through its
			// out parameter.
			int curBaudRate = 9600;

			SetState(CtrlState.Initializing);

			if (!string.IsNullOrEmpty(_SerialNumber))
			{
				findError = FindFTDIReader(_SerialNumber, out curBaudRate);
			}
			else if (!string.IsNullOrEmpty(_ComPort))
			{
				findError = FindRS232Reader(_ComPort, out curBaudRate);
			}
			else
			{
				// A non-empty text marks failure, which sends the controller to Faulted below when
				// neither a serial number nor a COM port is configured.
				findError = "All communication methods checked";
			}


			// The Find methods return null on success and a message on failure, so a non-empty
			// string here means no reader was reached.
			if (!string.IsNullOrEmpty(findError))
			{
				// no connection
				SetState(CtrlState.Faulted);
				System.Threading.Thread.Sleep(1000);
				return;
			}

			// The reader is moved to 115200 baud whenever it was found at any other rate in
			// BaudRateList.
			if (curBaudRate != 115200)
			{
				_MercuryComm.SetBaudRate(115200);
			}

			// found this reader
			// Initialize Reader
			if (InitMercuryConn())
			{
				SetState(CtrlState.Idle);	// before the listeners hear of the connection
				if (ConnectionStatusChanged != null)
					ConnectionStatusChanged(true);

				if (ReaderInformationChange != null)
					ReaderInformationChange(this, _MercuryComm.ReaderInfo);

				// go to Idle state, able to accept user requests
				_IsIdle = true;
			}
			else
				MercuryConcentratorClose();
		}

		/// <summary>
		/// Tries each rate in BaudRateList in order and keeps the first one that connects. An
		/// existing link is dropped first so the search starts clean. Returns null on success,
		/// otherwise a failure message.
		/// </summary>
		private string FindRS232Reader(string RequestCom, out int BaudRate)
		{
			BaudRate = 9600;
			// Connect Reader
			if (_MercuryComm == null)
				_MercuryComm = new MercuryComm();
			else
				_MercuryComm.Disconnect();

			// Connect Reader
			if (!string.IsNullOrEmpty(RequestCom))
			{
				foreach (int baudRate in BaudRateList)
				{
					// find this specific COM port at this specific baud rate
					_MercuryComm.Connect(RequestCom, baudRate);
					if (_MercuryComm.IsConnected)
					{
						BaudRate = baudRate;
						break;
					}
				}
			}

			// Listeners hear the result of each search attempt, not only of a complete open.
			if (ConnectionStatusChanged != null)
				ConnectionStatusChanged(_MercuryComm.IsConnected);

			if (!_MercuryComm.IsConnected)
			{
				return "Connection attempts all failed.";
			}

			return null;
		}

		/// <summary>
		/// Works like FindRS232Reader but addresses the adapter by USB serial number, using 8 data
		/// bits, no parity and 1 stop bit. Returns null on success.
		/// </summary>
		private string FindFTDIReader(string RequestSerial, out int BaudRate)
		{
			BaudRate = 9600;
			// Connect Reader
			if (_MercuryComm == null)
				_MercuryComm = new MercuryComm();
			else
				_MercuryComm.Disconnect();

			// Connect Reader
			if (!string.IsNullOrEmpty(RequestSerial))
			{
				foreach (int baudRate in BaudRateList)
				{
					// find this specific FTDI COM port at this specific baud rate
					FTDIUSBConnection ftdiConn = new FTDIUSBConnection(RequestSerial, baudRate, 
						FTDI.Data_Bits.BITS_8, FTDI.Parity.PARITY_NONE, FTDI.Stop_Bits.STOP_BITS_1);

					_MercuryComm.Connect(ftdiConn);
					if (_MercuryComm.IsConnected)
					{
						BaudRate = baudRate;
						break;
					}
				}
			}

			if (ConnectionStatusChanged != null)
				ConnectionStatusChanged(_MercuryComm.IsConnected);

			if (!_MercuryComm.IsConnected)
			{
				return "Connection attempts all failed.";
			}

			return null;
		}

		private int MercuryConcentratorClose()
		{
			if (_MercuryComm != null && _MercuryComm.IsConnected)
			{
				_MercuryComm.Disconnect();
			}
			// Reports a disconnect even when nothing was connected, so listeners may get repeated
			// false values.
			if (ConnectionStatusChanged != null)
				ConnectionStatusChanged(false);
			return 0;
		}

		///<summary>
		///Initializes the Reader.
		///</summary>
		private bool InitMercuryConn()
		{
			bool retStat = false;
			RegionCodes worldRegion = RegionCodes.NA;

			// Get Valid Region
			_MercuryComm.GetValidRegion(ref worldRegion);

			// Set Reader Parameters
			retStat = _MercuryComm.SetCurrentTagProtocol(GEN2);
			if (retStat)
				retStat = _MercuryComm.SetCurrentRegion(worldRegion);
			if (retStat)
				retStat = _MercuryComm.SetReaderConfiguration(ReaderConfigCode.READ_MULTI_OP_INFO, ReadMultiOption.METADATA);
			if (retStat)
				retStat = _MercuryComm.SetReaderConfiguration(ReaderConfigCode.READ_TAG_RES_LENGTH, ResLengthConfig.METADATA);

			// Clamped here because the reader limits are first known once the connection is up.
			ConstrainTxPower(ref _TxPower_dBm);

			if (retStat)
				retStat = InitReaderSettings();

			return retStat;
		}

		///<summary>
		///Initializes the Reader's TX Power, Antenna States, and Gen2 Settings.
		///</summary>
		///<returns>Boolean indicating success (true) or failure (false).</returns>
		private bool InitReaderSettings()
		{
			bool retStatus;
			retStatus = false;

			// Configure Reader's TX Power, Antenna States, and Gen2 Settings.
			retStatus = _MercuryComm.SetWriteTxPower((ushort)(_TxPower_dBm * 100));
			if (retStatus)
				retStatus = _MercuryComm.SetReadTxPower((ushort)(_TxPower_dBm * 100));
			if (retStatus)
				retStatus = _MercuryComm.SetSingleTagAntennaPort(mAntenna, mAntenna);

			if (retStatus)
			{
				retStatus = _MercuryComm.SetProtocolConfiguration(ProtocolValue.GEN2_QUERY_FLAGS,
						Gen2IncQueryFlags.None, null, (byte)mGen2Session);
			}

			// Set Gen2 Select Hold to false 
			if (retStatus)
			{
				retStatus = _MercuryComm.SetProtocolConfiguration(ProtocolValue.GEN2_SELECT_HOLD,
					(byte)0, null, null);
			}
			// Set Gen2 Starting Q
			if (retStatus)
			{
				retStatus = _MercuryComm.SetProtocolConfiguration(ProtocolValue.GEN2_STARTQ,
					SetQMode.EnableDynamicQ, mGen2StartingQ, (byte)mGen2Target);
			}
			// Set Gen2 MAX Q
			if (retStatus)
			{
				retStatus = _MercuryComm.SetProtocolConfiguration(ProtocolValue.GEN2_MAXQ,
					(byte)2, null, (byte)15);
			}
			return retStatus;
		}

		///<summary>
		///Constrains the TX Power to the Min and Max TX Power.
		///</summary>
		///<param name="txPower"></param>
		private void ConstrainTxPower(ref double txPower)
		{
			if (txPower < MinTxPower_dBm)
				txPower = MinTxPower_dBm;
			else if (txPower > MaxTxPower_dBm)
				txPower = MaxTxPower_dBm;
		}

		///<summary>
		///Private call that properly organizes the FinishTagRequest.
		///</summary>
		///<param name="FinishTagReq"></param>
		private void DoStartFinishRecodeTag(FinishTagRequest FinishTagReq)
		{
			// Resets the completion count so NumTagsToProcess counts only tags verified by this
			// request. A new manager forgets tags seen in earlier runs.
			mRecodeCount = 0;
			mFinishTagReq = FinishTagReq;
			mWriteTagMgr = new WriteTagManager();

			_IsIdle = false;
			SetState(CtrlState.WritingTag);


			InitReaderSettings();
			_FinishRecodeTagEvent.Set();

			// start the timer
			_ProcessTimeOutTimer.Change(_ProcessTimeOut_ms, Timeout.Infinite);
		}
		///<summary>
		///Copies the RecodeTagRequest and starts the recode process.
		///</summary>
		protected void HandleRecodeTagStart(RecodeTagRequest RecodeTagReq)
		{
			mRecodeCount = 0;
			// Stores a copy, so the counters the worker thread changes are not shared with the
			// caller's object.
			mRecodeTagReq = new RecodeTagRequest(RecodeTagReq);
			mWriteTagMgr = new WriteTagManager();

			_IsIdle = false;
			SetState(CtrlState.WritingTag);


			InitReaderSettings();
			_RecodeTagEvent.Set();

			// start the timer
			_ProcessTimeOutTimer.Change(_ProcessTimeOut_ms, Timeout.Infinite);
		}

		///<summary>
		///Raises InventoryTagRead for each tag in TagList that was not seen
		///within the inventory tag timeout.
		///</summary>
		///<param name="TagList"></param>
		private void HandleInventoryTagDisplay(List<RFIDTag> TagList)
		{
			// An empty or null list produces no inventory events.
			if (TagList == null || TagList.Count < 1) return;
			// Process Tag List
			try
			{
				foreach (RFIDTag tag in TagList)
				{
					string strTag = tag.EPCData.GetHexStringFull();
					if (mInvRequest.TagMgr != null)
					{
						TagRecord tagRec;
						mInvRequest.TagMgr.TryGetValue(strTag, out tagRec);
						if (tagRec != null)
						{
							// tag is in this timeframe
							if (DateTime.Now.Subtract(tagRec.LastSeen).TotalMilliseconds > mInvRequest.TagTimeout_ms)
							{
								if (InventoryTagRead != null)
									InventoryTagRead(this, tag);
							}
							// Update runs after the timeout test, so the test measures the gap
							// since the previous sighting.
							tagRec.Update(TagRecord.TagStatus.Read);
						}
						else
						{
							tagRec = new TagRecord(tag.EPCData);
							mInvRequest.TagMgr.UpsertTagRecord(tagRec);
							if (InventoryTagRead != null)
								InventoryTagRead(this, tag);
						}
					}
					else
					{
						if (InventoryTagRead != null)
							InventoryTagRead(this, tag);
					}
				}
			}
			catch (Exception ex)
			{
				AppLogger.LogMsg(LogLevel.ERROR, "Exception in MxeControl.HandleInventoryTagDisplay()", ex);
			}
		}

		///<summary>
		///Reads the serialized tags in the field and reports them to the inventory
		///or to the tag read listeners.
		///</summary>
		///<param name="TidWordCount"></param>
		///<param name="Timeout_ms"></param>
		private void DoIdlePollTagRead(byte TidWordCount, ushort Timeout_ms)
		{
			List<RFIDTag> rfidTagList;
			// Any reader failure ends this poll without raising events. An empty read still raises
			// RFIDTagsRead with an empty list.
			if (!DoReadTags(TidWordCount, Timeout_ms, out rfidTagList))
				return;

			// in an inventory?
			if (mCurrentState == CtrlState.Inventory)
				HandleInventoryTagDisplay(rfidTagList);
			else
			{
				if (RFIDTagsRead != null)
					RFIDTagsRead(this, rfidTagList);
			}
		}


		///<summary>
		///Reads all tags in the field without TID filtering.
		///If we are in an Inventory state, outputs to the inventory display,
		///otherwise raises RFIDTagsRead.
		///</summary>
		///<param name="Timeout_ms"></param>
		///<remarks>Calls HandleInventoryTagDisplay().</remarks>
		private void DoPollTagRead(ushort Timeout_ms)
		{
			int count = 0;
			List<RFIDTag> TagList = new List<RFIDTag>();
			List<RFIDTag> foundList = new List<RFIDTag>();
			byte totalTagsFound = 0;
			bool retStat = false;

			try
			{
				// reader computes the number of tags found for us using epc and tid
				retStat = _MercuryComm.ClearTagBuffer();
				retStat = _MercuryComm.ReadTagMultiple(Timeout_ms, ref totalTagsFound);
				if (retStat && totalTagsFound > 0)
				{
					do
					{
						// we could have all the options in a single image, but then we will need to handle
						// parsing metadata after the tag decode
						retStat = _MercuryComm.GetTagsInBuffer(MetaDataFlags.NONE, ref TagList);
						retStat = _MercuryComm.GetNumberTagsInBuffer(ref count);
						foundList.AddRange(TagList);
					} while (count > 0);
				}

				// software error
				if (!retStat && _MercuryComm.LastStatusCode != ReaderStatusCodes.NONE && _MercuryComm.LastStatusCode != ReaderStatusCodes.NO_TAGS_FOUND)
				{
					SetState(CtrlState.Faulted);
				}
			}
			catch (Exception ex)
			{
				AppLogger.LogMsg(LogLevel.ERROR, "Exception in MxeControl.DoIdlePollTagRead(mask): {0}", ex.Message);
				SetState(CtrlState.Faulted);
			}

			// in an inventory?
			if (mCurrentState == CtrlState.Inventory)
				HandleInventoryTagDisplay(TagList);
			else
			{
				if (RFIDTagsRead != null)
					RFIDTagsRead(this, foundList);
			}
		}

		///<summary>
		///Writes the recoded EPC words of a tag, skipping the PC word.
		///</summary>
		private bool DoWriteRecodedTag(WriteTagRecord WTRec)
		{
			// Writes from word 2 of the EPC bank, which skips the CRC and PC words. The new data
			// starts at index 1 of the full data: 5 words for CALVENEX128 and 3 for CALVENEX96. Other
			// tag types are not written and return false.
			if (WTRec.OriginalTag is CALVENEX128)
				return DoWriteTagToConcentrator(WTRec.TIDAsBytes, 2,
					ArrayEx.GetSubset<ushort>(WTRec.NewTag.GetFullData(), 1, 5));

			return (WTRec.OriginalTag is CALVENEX96) && DoWriteTagToConcentrator(WTRec.TIDAsBytes, 2,
				ArrayEx.GetSubset<ushort>(WTRec.NewTag.GetFullData(), 1, 3));
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private void DoRecodeTag()
		{
			try
			{
				List<RFIDTag> tagList;
				if (!DoReadTags(6, RECODE_TIMEOUT_ms, out tagList))
					return;

				// An empty read is reported as a failed recode with no record, so the screen can
				// show that no tag was seen.
				if (tagList.Count == 0)
				{
					if (RecodeResponse != null)
						RecodeResponse(this, false, null, "");
					return;
				}

				foreach (RFIDTag tag in tagList)
				{
					// Records are keyed by the TID hex string, so the same tag is tracked across
					// polls even after its EPC changes.
					if (!mWriteTagMgr.ContainsKey(tag.TagDataHexString))
					{
						HandleRecodeNewTag(tag);
						continue;
					}

					WriteTagRecord wtr = mWriteTagMgr[tag.TagDataHexString];
					switch (wtr.Status)
					{
						case WriteTagRecord.TagStatus.Read:
						case WriteTagRecord.TagStatus.WriteError:
							if (DoWriteRecodedTag(wtr))
							{
								wtr.LastError = null;
								wtr.ErrorCode = WriteTagRecord.TagError.None;
								wtr.Status = WriteTagRecord.TagStatus.WriteSuccess;
							}
							else
							{
								wtr.Status = WriteTagRecord.TagStatus.WriteError;
								wtr.LastError = "Failed to write recoded tag";
								if (RecodeResponse != null)
									RecodeResponse(this, false, wtr, wtr.LastError);
							}
							break;

						case WriteTagRecord.TagStatus.WriteSuccess:
							// A write is trusted only after the tag is read back in a later poll
							// and its EPC equals the intended data. Until then the record stays at
							// WriteSuccess.
							if (!tag.EPCData.Equals(wtr.NewTag))
							{
								// tag did not read back as written, retry write
								AppLogger.LogMsgUncond(LogLevel.INFO, "Recoded tag cannot be read back correctly, retrying write");
								wtr.Status = WriteTagRecord.TagStatus.WriteError;
								if (DoWriteRecodedTag(wtr))
								{
									wtr.LastError = null;
									wtr.ErrorCode = WriteTagRecord.TagError.None;
									wtr.Status = WriteTagRecord.TagStatus.WriteSuccess;
								}
								else
								{
									wtr.Status = WriteTagRecord.TagStatus.WriteError;
									wtr.LastError = "Failed to write recoded tag";
									if (RecodeResponse != null)
										RecodeResponse(this, false, wtr, wtr.LastError);
								}
							}
							else
							{
								wtr.Status = WriteTagRecord.TagStatus.Verified;
								wtr.ErrorCode = WriteTagRecord.TagError.Success;
								wtr.LastError = null;
								if (RecodeResponse != null)
									RecodeResponse(this, true, wtr, null);

								// A tag counts as complete only when verified. With
								// NumberTagsToRecode at 0 or less, the process never stops on its
								// own.
								mRecodeTagReq.IncrementTagsComplete();
								if (mRecodeTagReq.NumberTagsToRecode > 0 && mRecodeTagReq.IsComplete())
								{
									// Stops through the queue, so the stop applies after this pass
									// returns. The early return leaves any remaining tags in this
									// read unprocessed.
									StopWriteTag();
									return;
								}
							}
							break;
					}

					mWriteTagMgr.UpsertTagRecord(wtr);
				}
			}
			catch (Exception ex)
			{
				AppLogger.LogMsg(LogLevel.WARNING, "Error handling recode tag request: {0}", ex);
			}
		}

		///<summary>
		///Creates the recode record for a tag not yet seen in this recode process
		///and writes the new item number and process code.
		///</summary>
		private bool HandleRecodeNewTag(RFIDTag FoundTag)
		{
			bool doneWriting = false;
			WriteTagRecord newTag;

			// Only CALVENEX tags whose item number equals CurrentItemNumber are recoded. All others
			// are recorded with an error status so later polls ignore them.
			IAWCTag scanTag = FoundTag.EPCData as IAWCTag;
			if (scanTag == null)
			{
				newTag = new WriteTagRecord(FoundTag.EPCData, FoundTag.TagData);
				newTag.Status = WriteTagRecord.TagStatus.NotCALVENEXTag;
				newTag.LastError = "Not an CALVENEX Tag";
				doneWriting = true;
				if (RecodeResponse != null)
					RecodeResponse(this, false, newTag, newTag.LastError);
			}
			else if (scanTag.ItemNumber != mRecodeTagReq.CurrentItemNumber)
			{
				newTag = new WriteTagRecord((EPCEncoding)scanTag, FoundTag.TagData);
				newTag.Status = WriteTagRecord.TagStatus.WrongItemNumber;
				newTag.LastError = "Tag item number does not match the item to recode";
				doneWriting = true;
				if (RecodeResponse != null)
					RecodeResponse(this, false, newTag, newTag.LastError);
			}
			else
			{
				IAWCTag recodedTag = null;
				if (scanTag is CALVENEX128)
					recodedTag = new CALVENEX128((CALVENEX128)scanTag);
				else if (scanTag is CALVENEX96)
					recodedTag = new CALVENEX96((CALVENEX96)scanTag);

				recodedTag.ProcCode = mRecodeTagReq.NewProcessCode;
				try
				{
					// The item number setter throws EPCFieldInvalidException when the new number
					// cannot be encoded in this tag's format. That tag is then reported as needing
					// conversion.
					recodedTag.ItemNumber = mRecodeTagReq.NewItemNumber;
					newTag = new WriteTagRecord((EPCEncoding)scanTag, FoundTag.TagData, (EPCEncoding)recodedTag);
					if (RFIDTagRead != null)
						RFIDTagRead(this, scanTag);
				}
				catch (EPCFieldInvalidException)
				{
					newTag = new WriteTagRecord((EPCEncoding)scanTag, FoundTag.TagData);
					newTag.Status = WriteTagRecord.TagStatus.WouldRequireConversion;
					newTag.LastError = "New item number would require a tag conversion";
					doneWriting = true;
					if (RecodeResponse != null)
						RecodeResponse(this, false, newTag, newTag.LastError);
				}
			}

			if (!doneWriting)
			{
				// A tag is refused when the completed and in-process counts already reach
				// NumberTagsToRecode. With NumberTagsToRecode set to 2 and one tag done and one
				// pending, a third tag gets TooManyTagsPresented.
				if (!mRecodeTagReq.CanProcessMoreTags())
				{
					newTag.Status = WriteTagRecord.TagStatus.TooManyTagsPresented;
					newTag.LastError = "Too many tags presented for recode";
					if (RecodeResponse != null)
						RecodeResponse(this, false, newTag, newTag.LastError);
				}
				else if (EPCMemory.Compare((EPCMemory)scanTag, newTag.NewTag) != 0)
				{
					mRecodeTagReq.IncrementTagsInProcess();
					if (DoWriteRecodedTag(newTag))
					{
						newTag.LastError = null;
						newTag.ErrorCode = WriteTagRecord.TagError.None;
						newTag.Status = WriteTagRecord.TagStatus.WriteSuccess;
					}
					else
					{
						newTag.LastError = "Failed to write recoded tag";
						newTag.Status = WriteTagRecord.TagStatus.WriteError;
						if (RecodeResponse != null)
							RecodeResponse(this, false, newTag, newTag.LastError);
					}
				}
				else
				{
					newTag.Status = WriteTagRecord.TagStatus.Verified;
				}
			}

			// Add is used because the caller has already checked that the TID is not present. A
			// duplicate key would throw.
			mWriteTagMgr.Add(newTag.TIDAsString, newTag);

			return doneWriting;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private void DoFinishRecodeTag()
		{
			try
			{
				List<RFIDTag> tagList;
				if (!DoReadTags(6, RECODE_TIMEOUT_ms, out tagList))
					return;

				if (tagList.Count == 0)
				{
					if (RecodeResponse != null)
						RecodeResponse(this, false, null, "");
					return;
				}

				foreach (RFIDTag tag in tagList)
				{
					if (!mWriteTagMgr.ContainsKey(tag.TagDataHexString))
					{
						HandleFinishRecodeNewTag(tag);
						continue;
					}

					WriteTagRecord wtr = mWriteTagMgr[tag.TagDataHexString];
					switch (wtr.Status)
					{
						// Terminal statuses are skipped. The continue also skips the upsert, so
						// these records are left unchanged.
						case WriteTagRecord.TagStatus.Verified:
						case WriteTagRecord.TagStatus.NotCALVENEXTag:
						case WriteTagRecord.TagStatus.Visibility:
						case WriteTagRecord.TagStatus.RecodeLookupFailed:
							continue;

						case WriteTagRecord.TagStatus.Read:
						case WriteTagRecord.TagStatus.WriteError:
							if (DoWriteRecodedTag(wtr))
							{
								wtr.Status = WriteTagRecord.TagStatus.WriteSuccess;
							}
							else
							{
								wtr.LastError = "Failed to write finish recoded tag";
								wtr.Status = WriteTagRecord.TagStatus.WriteError;
								if (RecodeResponse != null)
									RecodeResponse(this, false, wtr, wtr.LastError);
							}
							break;

						case WriteTagRecord.TagStatus.WriteSuccess:
							if (!tag.EPCData.Equals(wtr.NewTag))
							{
								// tag did not read back as written, retry write
								AppLogger.LogMsgUncond(LogLevel.INFO, "Finish recoded tag cannot be read back correctly, retrying write");
								wtr.Status = WriteTagRecord.TagStatus.WriteError;
								if (DoWriteRecodedTag(wtr))
								{
									wtr.Status = WriteTagRecord.TagStatus.WriteSuccess;
								}
								else
								{
									wtr.LastError = "Failed to write finish recoded tag";
									wtr.Status = WriteTagRecord.TagStatus.WriteError;
									if (RecodeResponse != null)
										RecodeResponse(this, false, wtr, wtr.LastError);
								}
							}
							else
							{
								wtr.Status = WriteTagRecord.TagStatus.Verified;
								wtr.ErrorCode = WriteTagRecord.TagError.Success;
								OnFinishTagWrite(wtr);

								mRecodeCount++;
								// Finish recode counts completions in mRecodeCount. A
								// NumTagsToProcess of 0 or less means no automatic stop.
								if (mFinishTagReq.NumTagsToProcess > 0 && mRecodeCount >= mFinishTagReq.NumTagsToProcess)
								{
									StopWriteTag();
									return;
								}
							}
							break;
					}

					mWriteTagMgr.UpsertTagRecord(wtr);
				}
			}
			catch (Exception ex)
			{
				AppLogger.LogMsg(LogLevel.WARNING, "Error handling finish recode request: {0}", ex);
			}
		}

		///<summary>
		///Creates the finish recode record for a tag not yet seen in this process
		///and writes the cross referenced item number and new process code.
		///</summary>
		private bool HandleFinishRecodeNewTag(RFIDTag FoundTag)
		{
			bool doneWriting = false;
			bool visibilityOnly = false;
			WriteTagRecord newTag;

			IAWCTag scanTag = FoundTag.EPCData as IAWCTag;
			if (scanTag == null)
			{
				newTag = new WriteTagRecord(FoundTag.EPCData, FoundTag.TagData);
				newTag.Status = WriteTagRecord.TagStatus.NotCALVENEXTag;
				newTag.LastError = "Not an CALVENEX Tag";
				newTag.ErrorCode = WriteTagRecord.TagError.NotCALVENEXTag;
				doneWriting = true;
				if (RecodeResponse != null)
					RecodeResponse(this, false, null, newTag.LastError);
			}
			else
			{
				// Every CALVENEX tag is reported to finish listeners before it is checked, including
				// tags that need no change.
				OnFinishTagRead(scanTag, FoundTag.RSSI);

				// determine if the tag already has the requested finish
				switch (scanTag.ProcCodeCheck)
				{
					case ProcessCodes.None:
						if (mFinishTagReq.IsUnRecode)
							visibilityOnly = true;
						break;
					case ProcessCodes.Decorated:
						if ((!mFinishTagReq.IsUnRecode && !mFinishTagReq.IsGlaze) || mFinishTagReq.IsSPCCHRChange)
							visibilityOnly = true;
						break;
					case ProcessCodes.GlossGlaze:
						if (!mFinishTagReq.IsUnRecode || mFinishTagReq.IsSPCCHRChange)
							visibilityOnly = true;
						break;
					case ProcessCodes.VelvetGlaze:
						visibilityOnly = true;
						break;
					case ProcessCodes.Artistic:
						break;
				}

				if (visibilityOnly)
				{
					newTag = new WriteTagRecord((EPCEncoding)scanTag, FoundTag.TagData);
					newTag.ErrorCode = WriteTagRecord.TagError.None;
					newTag.LastError = "Tag seen, no finish recode required";
					newTag.Status = WriteTagRecord.TagStatus.Visibility;
					doneWriting = true;
				}
				else
				{
					string newItemNumber;
					// The lookup uses the list built in StartFinishRecodeTag, component to parent
					// for a finish and parent to component for an un-recode.
					if (TryGetItemCrossRefId(scanTag.ItemNumber, out newItemNumber))
					{
						IAWCTag recodedTag = null;
						if (scanTag is CALVENEX128)
							recodedTag = new CALVENEX128((CALVENEX128)scanTag);
						else if (scanTag is CALVENEX96)
							recodedTag = new CALVENEX96((CALVENEX96)scanTag);

						// An SPCCHR change takes priority and clears the finish. Otherwise a
						// finish applies Decorated, or GlossGlaze when glazing. An un-recode steps
						// glaze back to Decorated and decorated back to None.
						if (mFinishTagReq.IsSPCCHRChange)
							recodedTag.ProcCode = ProcessCodes.None;
						else if (!mFinishTagReq.IsUnRecode)
							recodedTag.ProcCode = mFinishTagReq.IsGlaze ? ProcessCodes.GlossGlaze : ProcessCodes.Decorated;
						else
							recodedTag.ProcCode = mFinishTagReq.IsGlaze ? ProcessCodes.Decorated : ProcessCodes.None;

						recodedTag.ItemNumber = newItemNumber;
						newTag = new WriteTagRecord((EPCEncoding)scanTag, FoundTag.TagData, (EPCEncoding)recodedTag);
					}
					else
					{
						newTag = new WriteTagRecord((EPCEncoding)scanTag, FoundTag.TagData);
						newTag.Status = WriteTagRecord.TagStatus.RecodeLookupFailed;
						newTag.LastError = "Item cross reference lookup failed";
						newTag.ErrorCode = WriteTagRecord.TagError.RecodeLookupFailed;
						if (RecodeResponse != null)
							RecodeResponse(this, false, newTag, newTag.LastError);
						doneWriting = true;
					}
				}
			}

			if (!doneWriting)
			{
				if (EPCMemory.Compare((EPCMemory)scanTag, newTag.NewTag) != 0)
				{
					if (DoWriteRecodedTag(newTag))
					{
						newTag.LastError = null;
						newTag.ErrorCode = WriteTagRecord.TagError.None;
						newTag.Status = WriteTagRecord.TagStatus.WriteSuccess;
					}
					else
					{
						newTag.LastError = "Failed to write finish recoded tag";
						newTag.Status = WriteTagRecord.TagStatus.WriteError;
						if (RecodeResponse != null)
							RecodeResponse(this, false, newTag, newTag.LastError);
					}
				}
				else
				{
					newTag.Status = WriteTagRecord.TagStatus.Verified;
				}
			}

			mWriteTagMgr.Add(newTag.TIDAsString, newTag);

			return doneWriting;
		}

		///<summary>
		///Reports the write result and ends the write process.
		///</summary>
		private void HandleTagWriteResult(WriteTagRecord WTRec)
		{
			if (TagWriteResponse != null)
				TagWriteResponse(this, WTRec);

			// Ends the write process immediately. The timer is stopped so the result is not
			// followed by a timeout event.
			_WriteTagEvent.Reset();
			_ProcessTimeOutTimer.Change(Timeout.Infinite, Timeout.Infinite);
			_IsIdle = true;
			SetState(CtrlState.Idle);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private bool DoWriteTag()
		{
			bool verified = false;
			try
			{
				// read the tag
				List<RFIDTag> tagList;
				bool status = DoReadTags(6, TIMEOUT_ms, out tagList);
				// No tag or a reader error leaves the process running. The next poll tries again
				// until the timeout.
				if (!status || tagList.Count==0)
					return false;

				// too many tags
				if (tagList.Count > 1)
				{
					WriteTagRecord wtResult = null;
					if (!string.IsNullOrEmpty(mCurrentTagTid) && mWriteTagMgr.ContainsKey(mCurrentTagTid))
					{
						wtResult = mWriteTagMgr[mCurrentTagTid];
						wtResult.LastError = string.Format("{0} tags were found.",tagList.Count);
						wtResult.ErrorCode = WriteTagRecord.TagError.NewTagError;
					}
					else
					{
						wtResult = new WriteTagRecord(string.Format("{0} tags were found.", tagList.Count), WriteTagRecord.TagError.NewTagError);
					}
					mCurrentTagTid = null;
					HandleTagWriteResult(wtResult);
					return false;
				}

				// only handle 1 tag (currently)
				RFIDTag FoundTag = tagList[0];


				// check if this is a new tag
				WriteTagRecord wtr = null;
				// mCurrentTagTid holds the TID of the tag being written. A different TID seen
				// before verification ends the process with an error instead of writing a second
				// tag.
				if (!string.IsNullOrWhiteSpace(mCurrentTagTid) && mCurrentTagTid != FoundTag.TagDataHexString)
				{
					AppLogger.LogMsg(LogLevel.WARNING, "Verifying tag {0}, but we read a different tag {1}", mCurrentTagTid, FoundTag.TagDataHexString);
					if (mWriteTagMgr.ContainsKey(mCurrentTagTid))
					{
						wtr = mWriteTagMgr[mCurrentTagTid];
						wtr.ErrorCode = WriteTagRecord.TagError.NewTagError;
						wtr.LastError = @"Verifying tag " + wtr.TIDAsString + @", but we read a different tag " + FoundTag.TagDataHexString;

					}
					else
					{
						wtr = new WriteTagRecord(@"Verifying tag " + mCurrentTagTid + @", but we read a different tag " + FoundTag.TagDataHexString, WriteTagRecord.TagError.NewTagError);
					}

					mCurrentTagTid = null;
					HandleTagWriteResult(wtr);
					return false;

				}
				else if (!mWriteTagMgr.ContainsKey(FoundTag.TagDataHexString))
				{
					HandleTagWriteNewTag(FoundTag);
					verified = true;

				}
				wtr = mWriteTagMgr[FoundTag.TagDataHexString];

				// since we are basically polling here, use this to signal a verify vs a new tag
				mCurrentTagTid = FoundTag.TagDataHexString;

				// A tag handled just now in HandleTagWriteNewTag is left until the next poll,
				// which reads back and checks its result.
				if (!verified)
				{
					// otherwise, just calling out the list
					switch (wtr.Status)
					{
						case WriteTagRecord.TagStatus.Verified:
							wtr.LastError = "Tag already verified prior";
							wtr.ErrorCode = WriteTagRecord.TagError.AlreadyVerified;
							mCurrentTagTid = null;
							HandleTagWriteResult(wtr);
							break;
						case WriteTagRecord.TagStatus.AlreadyCALVENEXTag:
						case WriteTagRecord.TagStatus.NotCALVENEXTag:
							mCurrentTagTid = null;
							HandleTagWriteResult(wtr);
							break;
						case WriteTagRecord.TagStatus.Read:
						case WriteTagRecord.TagStatus.WriteError:
							if (DoWriteTagToConcentrator(wtr.TIDAsBytes, wtr.NewTag.GetFullData()))
							{
								wtr.Status = WriteTagRecord.TagStatus.WriteSuccess;
							}
							else
							{
								wtr.Status = WriteTagRecord.TagStatus.WriteError;
							}
							break;

						case WriteTagRecord.TagStatus.WriteSuccess:
							if (!FoundTag.EPCData.Equals(wtr.NewTag))
							{
								// wrong tag, retry write
								wtr.Status = WriteTagRecord.TagStatus.WriteError;
								if (DoWriteTagToConcentrator(wtr.TIDAsBytes, wtr.NewTag.GetFullData()))
								{
									wtr.Status = WriteTagRecord.TagStatus.WriteSuccess;
								}
								else
								{
									wtr.Status = WriteTagRecord.TagStatus.WriteError;
								}
							}
							else
							{
								_WriteTagEvent.Reset();
								wtr.Status = WriteTagRecord.TagStatus.Verified;
								wtr.ErrorCode = WriteTagRecord.TagError.Success;
								mCurrentTagTid = null;
								HandleTagWriteResult(wtr);
							}
							break;
					}
				}
		

				mWriteTagMgr.UpsertTagRecord(wtr);

			}
			catch (Exception ex)
			{
				AppLogger.LogMsg(LogLevel.WARNING, "Error handling write tag request: {0}", ex);
				return false;
			}
			return false;
		}

		private bool DoReadTags(byte TidWordCount, ushort Timeout_ms, out List<RFIDTag> TagList)
		{
			TagList = new List<RFIDTag>();
			byte totalTagsFound = 0;
			bool retStat = false;
			int count = 0;
			try
			{
				// reader computes the number of tags found for us using epc and tid
				retStat = _MercuryComm.ClearTagBuffer();

				// check for serialization
				retStat = _MercuryComm.ReadTagMultipleWithData(AntennaSelection.NO_SELECT, MemoryBank.TID, 0, TidWordCount, Timeout_ms, ref totalTagsFound);
				if (retStat && totalTagsFound > 0)
				{
					List<RFIDTag> rawTagList = new List<RFIDTag>();
					do
					{
						// Collects data and RSSI for each tag and keeps only tags whose TID passes
						// VerifySerializedTID. The reader buffer is drained until it reports no
						// tags left.
						retStat = _MercuryComm.GetTagsInBuffer(MetaDataFlags.READDATA | MetaDataFlags.RSSI, ref rawTagList);

						// parse out CALVENEX serial number tags that match
						foreach (RFIDTag tag in rawTagList)
						{
							if (Functions.VerifySerializedTID(tag.TagData))
							{
								TagList.Add(tag);
							}
						}

						retStat = _MercuryComm.GetNumberTagsInBuffer(ref count);
					} while (count > 0);
				}

				// software error
				if (!retStat && _MercuryComm.LastStatusCode != ReaderStatusCodes.NONE &&
					_MercuryComm.LastStatusCode != ReaderStatusCodes.NO_TAGS_FOUND)
				{
					SetState(CtrlState.Faulted);
				}
			}
			catch (Exception ex)
			{
				AppLogger.LogMsg(LogLevel.ERROR, "Exception in MxeControl.DoReadTags(mask): {0}", ex.Message);
				SetState(CtrlState.Faulted);
			}
			return retStat;
		}

		///<summary>
		///Creates the write record for a tag not yet seen in this write process.
		///</summary>
		///<param name="FoundTag"></param>
		///<remarks>
		///Performs the tag-write if match conditions are met.
		///The write may take multiple iterations of DoWriteTag()
		///if there are complications.
		///</remarks>
		protected bool HandleTagWriteNewTag(RFIDTag FoundTag)
		{
			bool doneWriting = false;
			// Initialize
			WriteTagRecord newTag = new WriteTagRecord(FoundTag.EPCData, FoundTag.TagData, _TagDataToWrite);

			// Check to see if we're in the middle of a write operation
			IAWCTag scanTag = FoundTag.EPCData as IAWCTag;
			bool tagIsCALVENEX = scanTag != null;
			// A plain write needs a tag that is not CALVENEX yet. A rewrite needs one that is CALVENEX
			// already. Each mismatch ends the process with a status.
			if (tagIsCALVENEX && !_TagRewrite)
			{
				// already written, process complete
				newTag.LastError = "Already CALVENEX Tag";
				newTag.Status = WriteTagRecord.TagStatus.AlreadyCALVENEXTag;
				doneWriting = true;
			}
			else if (!tagIsCALVENEX && _TagRewrite)
			{
				newTag.LastError = "Not CALVENEX Tag";
				newTag.Status = WriteTagRecord.TagStatus.NotCALVENEXTag;
				doneWriting = true;
			}

			if (!doneWriting)
			{
				if (_TagRewrite)
				{
					// we are being marked a rewrite
					if (_TagDataToWrite.GetType() != scanTag.GetType())
					{
						newTag.LastError = "CALVENEX Tag type does not match scanned encoding";
						newTag.Status = WriteTagRecord.TagStatus.CALVENEXEncodingMismatch;
						doneWriting = true;
					}
					else
					{
						// copy the data we need from current tag and update new tag
						IAWCTag calvenexNewTag = (IAWCTag)newTag.NewTag;
						calvenexNewTag.MfrCode = scanTag.MfrCode;
						calvenexNewTag.PlantCode = scanTag.PlantCode;
						calvenexNewTag.StationId = scanTag.StationId;
						calvenexNewTag.ShiftDate = scanTag.ShiftDate;
						calvenexNewTag.Shift = scanTag.Shift;
						calvenexNewTag.SerialNumber = scanTag.SerialNumber;
					}
				}

			}

			if (!doneWriting)
			{
				// A non-CALVENEX tag is always written. An CALVENEX tag that already equals the target
				// data is marked Verified without writing.
				if (scanTag == null || !scanTag.Equals(newTag.NewTag))
				{
					if (DoWriteTagToConcentrator(newTag.TIDAsBytes, newTag.NewTag.GetFullData()))
					{
						newTag.Status = WriteTagRecord.TagStatus.WriteSuccess;
					}
					else
					{
						newTag.Status = WriteTagRecord.TagStatus.WriteError;
					}
				}
				else
				{
					newTag.Status = WriteTagRecord.TagStatus.Verified;
				}
			}

			mWriteTagMgr.Add(newTag.TIDAsString, newTag);

			return doneWriting;
		}

		private bool DoWriteTagToConcentrator(byte[] TID, ushort[] Data)
		{
			// A plain write starts at EPC bank word 1 (the PC word). Recode writes start at word 2
			// (the first EPC word) instead.
			return DoWriteTagToConcentrator(TID, 1, Data);
		}
		/// <summary>
		/// The second parameter is the EPC bank word address the data is written from (1 = PC
		/// word, 2 = first EPC word); the access password is 0. Any exception counts as a failed
		/// write.
		/// </summary>
		private bool DoWriteTagToConcentrator(byte[] TID, uint WordAddress, ushort[] Data)
		{
			bool retStatus = false;
			try
			{
				// attempt to write
				_MercuryComm.ClearTagBuffer();
				// The select mask covers 96 bits of TID memory, so only the tag with this TID
				// takes part in the write.
				SelectFilter tidFilter = new SelectFilter(SelectContents.SGTIN96_FROM_TIDMEMORY, false, false,
					0, 96, TID);
				retStatus = _MercuryComm.C1G2WriteMemoryBank(WordAddress,
					MemoryBank.EPC, 0, tidFilter, Data, 1000);
			}
			catch
			{
				retStatus = false;
			}

			return retStatus;
		}

		private bool DoKillTag(RFIDTag TagToKill, out EPCEncoding TagKilled, out string FailedMsg)
		{
			TagKilled = null;
			FailedMsg = null;

			try
			{
				// first, verify the tag is in the area
				List<RFIDTag> tagList;
				bool status = DoReadTags(6, TIMEOUT_ms, out tagList);
				if (!status)
				{
					FailedMsg = "Reader error while scanning for tag to kill";
					return false;
				}
				if (tagList == null || tagList.Count == 0)
				{
					FailedMsg = "Tag not in the area during kill";
					return false;
				}

				// With multi-tag scanning off, the kill needs exactly one tag and it must be the
				// requested one. With it on, the first matching TID among all tags is killed.
				if (!App.Configuration.MultiTagScanning)
				{
					if (tagList.Count > 1)
					{
						FailedMsg = "Multiple tags are present in the area during kill";
						return false;
					}

					RFIDTag scanTag = tagList[0];
					if (scanTag.TagDataHexString != TagToKill.TagDataHexString)
					{
						FailedMsg = @"Different tag found";
						return false;
					}

					// first constrain our filter to this specific tag
					SelectFilter tidFilter = new SelectFilter(SelectContents.SGTIN96_FROM_TIDMEMORY,
						false, false, 0, TagToKill.TagDataLength, TagToKill.TagDataBytes);

					// The kill password is stored in reserved memory with password 0 first, then
					// used for the kill. Both steps select the tag by its TID.
					if (!_MercuryComm.C1G2WriteMemoryBank(0, MemoryBank.RESERVED, 0, tidFilter, KILL_PASSWORD_ARRAY, TIMEOUT_ms))
					{
						FailedMsg = string.Format("Setting Kill Password: Reader Error {0}", _MercuryComm.LastStatusCode);
						return false;
					}
					// The kill runs at maximum write power and the configured power is restored
					// afterwards. On a failed kill the method returns before that restore, and the
					// higher power stays in effect until InitReaderSettings runs again.
					_MercuryComm.SetWriteTxPower((ushort)(_MercuryComm.MaxTxPower_dBm * 100));
					if (!_MercuryComm.C1G2KillTag(KILL_PASSWORD, tidFilter))
					{
						FailedMsg = string.Format("Killing Tag: Reader Error {0}", _MercuryComm.LastStatusCode);
						return false;
					}
					_MercuryComm.SetWriteTxPower((ushort)(_TxPower_dBm * 100));
					TagKilled = scanTag.EPCData;
					return true;
				}
				foreach (RFIDTag scanTag in tagList)
				{

					if (scanTag.TagDataHexString == TagToKill.TagDataHexString)
					{
						// first constrain our filter to this specific tag
						SelectFilter tidFilter = new SelectFilter(SelectContents.SGTIN96_FROM_TIDMEMORY,
							false, false, 0, TagToKill.TagDataLength, TagToKill.TagDataBytes);

						if (!_MercuryComm.C1G2WriteMemoryBank(0, MemoryBank.RESERVED, 0, tidFilter, KILL_PASSWORD_ARRAY, TIMEOUT_ms))
						{
							FailedMsg = string.Format("Setting Kill Password: Reader Error {0}", _MercuryComm.LastStatusCode);
							return false;
						}
						_MercuryComm.SetWriteTxPower((ushort)(_MercuryComm.MaxTxPower_dBm * 100));
						if (!_MercuryComm.C1G2KillTag(KILL_PASSWORD, tidFilter))
						{
							FailedMsg = string.Format("Killing Tag: Reader Error {0}", _MercuryComm.LastStatusCode);
							return false;
						}
						_MercuryComm.SetWriteTxPower((ushort)(_TxPower_dBm * 100));
						TagKilled = scanTag.EPCData;
						return true;
					}
				}

				// Reached when multi-tag scanning is on and the requested TID is not present.
				FailedMsg = @"Tag not in the area during kill";
				return false;
			}
			catch
			{
				FailedMsg = "Exception raised during Kill process";
				return false;
			}
		}

		private void GetBootLoaderVersion()
		{
			if (!_MercuryComm.GetBootLoaderVersion())
			{
				SetState(CtrlState.Faulted);
				return;
			}

			if (ReaderInformationChange != null)
				ReaderInformationChange(this, _MercuryComm.ReaderInfo);

		}



		///<summary>
		///Process timer callback; queues a process timeout event.
		///</summary>
		private void ProcessTimeOutTimer_Callback(object e)
		{
			// Runs on a timer thread, so it only enqueues the event. The worker thread then
			// performs the timeout.
			_EventQueue.Enqueue(new CtrlEvent(CtrlEventId.ProcessTimeout));
		}

		protected bool TryGetItemCrossRefId(string ItemRefId, out string NewItemRefId)
		{
			bool retStat = false;
			NewItemRefId = null;
			if (mFinishTagReq.FinishRecodeList.ContainsKey(ItemRefId))
			{
				NewItemRefId = mFinishTagReq.FinishRecodeList[ItemRefId];
				retStat = true;
			}

			return retStat;
		}

		protected void OnFinishTagRead(IAWCTag CALVENEXTag, sbyte RSSI)
		{
			if (FinishAction == null)
				return;

			FinishActivity act = new FinishActivity();

			act.TagObs.Timestamp = DateTime.Now;
			act.TagObs.ObsType = TagObservation.ObservationType.Read;
			// The reader and antenna numbers are always reported as 1 here.
			act.TagObs.ReaderId = 1;
			act.TagObs.Antenna = 1;
			act.TagObs.TagId = (EPCEncoding)CALVENEXTag;
			act.RSSI = RSSI;

			FinishAction(this, act);
		}
		private void OnFinishTagWrite(WriteTagRecord WTRec)
		{
			if (FinishAction == null)
				return;

			FinishActivity act = new FinishActivity();
			act.IsWrite = true;

			act.TagObs.Timestamp = DateTime.Now;
			act.TagObs.ObsType = TagObservation.ObservationType.Write;
			act.TagObs.ReaderId = 1;
			act.TagObs.Antenna = 1;
			act.TagObs.TagId = WTRec.NewTag;

			FinishAction(this, act);
		}

		/// <summary>
		/// Opens a separate, temporary connection, so it must not be used on a port the running
		/// controller already holds.
		/// </summary>
		public static bool DetectReader(string ComPort)
		{
			MercuryComm mc = new MercuryComm();
			bool success;

			try
			{
				mc.Connect(ComPort);
				success = mc.IsConnected;
				mc.Disconnect();
				mc = null;
			}
			catch (Exception)
			{
				success = false;
			}
			return success;
		}

		public enum CtrlState
		{
			Idle,
			Initializing,
			ReadingTag,
			Inventory,
			WritingTag,
			Gen2AutoInventory,
			GetReaderStatus,
			Gen2WriteEPC,
			KillingTag,
			Stopped,
			Faulted
		};

		public enum CtrlEventId
		{
			ReadTagStart,
			ReadTagStop,
			ReadTag,
			TagRead,
			InventoryStart,
			InventoryStop,
			WriteTagStart,
			WriteTagStop,
			ReWriteTagStart,
			ReWriteTagStop,
			RecodeTagStart,
			RecodeTagStop,
			FinishRecodeStart,
			FinishRecodeStop,
			KillTagStart,
			KillTagStop,
			TagKilled,
			TagKillFailed,
			ProcessTimeout,
			GetReaderStatus
		};

		public delegate void ConnectionStatusChangedDelegate(bool IsConnected);
		public delegate void RecodeResponseDelegate(MxeControl sender, bool Status, WriteTagRecord TagRec, string FailedMsg);
		public delegate void RewriteResponseDelegate(MxeControl sender, bool Status, TagRecord TagRec, string FailedMsg);
		public delegate void TagWriteResponseDelegate(object sender, WriteTagRecord TagRec);
		public delegate void FinishActivityDelegate(MxeControl sender, FinishActivity FinishAct);
		public delegate void RFIDTagReadDelegate(MxeControl sender, IAWCTag CALVENEXTag);
		public delegate void InventoryTagReadDelegate(MxeControl sender, RFIDTag Tag);
		public delegate void RFIDTagsReadDelegate(MxeControl sender, List<RFIDTag> TagList);
		public delegate void StatusChangeDelegate(MxeControl sender, CtrlState Status);
		public delegate void KillTagResponseDelegate(MxeControl sender, EPCEncoding TagKilled, bool Status, string FailedMsg);
		public delegate void RFIDProcessTimeoutDelegate(MxeControl sender);
		public delegate void ReaderInformationChangeDelegate(MxeControl sender, ReaderInformation ReaderInfo);

		public class CtrlEvent
		{
			public CtrlEventId EventId;
			public object Data;

			public CtrlEvent(CtrlEventId EventId)
				: this(EventId, null)
			{ }
			public CtrlEvent(CtrlEventId EventId, object Data)
			{
				this.EventId = EventId;
				this.Data = Data;
			}
			public override string ToString()
			{
				string ret = EventId.ToString();
				if (Data != null)
					ret += ": " + Data.ToString();
				return ret;
			}
		}

		public class TagActivity
		{
			public EPCEncoding EPCTag;

			public int Antenna;

			public sbyte RSSI;

			public List<ushort> SerializedTID;

			public string SerializedTIDString
			{
				get 
				{
					if (SerializedTID == null || SerializedTID.Count == 0)
						return null;
					return SerializedTID.ToArray().AsString(" ", "");
				}
			}

			public int ReadCount;

			public uint Frequency;

			public uint TimeStamp;

			public ushort Phase;

			public byte ProtocolID;

			public ushort TagDataLength;

			public ushort[] TagData;

			public byte GPIO;

			public AccessStatus Gen2TagAccessStatus;

			public ErrorCodes Gen2AccessDataError;

			public WriteResult Gen2WriteResult;

			public ushort Gen2Handle;

			public TagActivity(EPCMemory Tag, int Ant, sbyte RSSI)
				: this(Tag, Ant, RSSI, null)
			{ }

			/// <summary>
			/// The TID words are copied, so changes to the caller's list later do not affect this
			/// record.
			/// </summary>
			public TagActivity(EPCMemory Tag, int Ant, sbyte RSSI, 
				List<ushort> SerializedTID)
			{
				EPCTag = EPCEncodingFactory.Create(Tag);
				Antenna = Ant;
				this.RSSI = RSSI;
				if (SerializedTID != null)
				{
					this.SerializedTID = new List<ushort>();
					this.SerializedTID.AddRange(SerializedTID);
				}
			}

			public override string ToString()
			{
				string ret;
				try
				{
					if (EPCTag != null)
					{
						ret = string.Format("EPC {0} on ANT {1}, RSSI {2}",
							EPCTag.ToString(), Antenna, RSSI);
						if (SerializedTID != null)
						{
							ret += " TID (" + SerializedTID.ToArray().AsString(" ", "") + ")";
						}
					}
					else
					{
						ret = "Invalid Tag";
					}
				}
				catch (Exception)
				{
					ret = "Invalid Tag";
				}
				return ret;
			}
		}

		// Cart Activity after Finish
		public class FinishActivity
		{
			public bool IsWrite;
			public TagObservation TagObs;
			public sbyte RSSI;

			public FinishActivity()
			{
				TagObs = new TagObservation();
			}
			public FinishActivity(FinishActivity Src)
			{
				TagObs = Src.TagObs.Clone();
				RSSI = Src.RSSI;
				IsWrite = Src.IsWrite;
			}

			public override string ToString()
			{
				return string.Format("{0}, RSSI={1}", TagObs.ToString(), RSSI.ToString());
			}
		}

		

		protected class InventoryRequest
		{
			public InventoryTagManager TagMgr;
			public int TagTimeout_ms;

			public InventoryRequest(int TagTimeout_ms)
			{
				TagMgr = new InventoryTagManager();
				this.TagTimeout_ms = TagTimeout_ms;
			}
		}
		public class WriteTagResult
		{

			///<summary>
			///The result of a tag's original EPCData in raw query.
			///</summary>
			public EPCEncoding OriginalTag;

			///<summary>
			///The result of the WriteTag's process of an modified tag's EPCData.
			///</summary>
			public EPCEncoding NewTag;

			public WriteTagResult()
			{ }

			public WriteTagResult(EPCEncoding OriginalTag, EPCEncoding NewTag)
			{
				this.OriginalTag = EPCEncodingFactory.Create(OriginalTag);
				this.NewTag = EPCEncodingFactory.Create(NewTag);
			}
		}
		public class FinishTagRequest
		{
			public bool IsUnRecode;
			public bool IsGlaze;
			public bool IsSPCCHRChange;
			public int NumTagsToProcess;
			public string ColorCode;
			public SortedList<string, string> FinishRecodeList;

			public FinishTagRequest(int NumTagsToProcess, bool IsGlaze, bool IsUnRecode, bool IsSPCCHRChange)
			{
				this.NumTagsToProcess = NumTagsToProcess;
				this.IsGlaze = IsGlaze;
				this.IsUnRecode = IsUnRecode;
				this.IsSPCCHRChange = IsSPCCHRChange;
				FinishRecodeList = new SortedList<string, string>();
			}
		}
		protected class RecodeTagRequest
		{
			public string CurrentItemNumber;
			public string NewItemNumber;
			public ProcessCodes NewProcessCode;

			public int NumberTagsToRecode;
			private int mNumberInProcess;
			private int mNumberComplete;

			/// <summary>
			/// Moves one tag from in-process to complete, which keeps their sum the same for
			/// CanProcessMoreTags.
			/// </summary>
			public void IncrementTagsComplete()
			{
				mNumberInProcess --;
				mNumberComplete ++;
			}

			public void IncrementTagsInProcess()
			{
				mNumberInProcess ++;
			}

			public bool IsComplete()
			{
				return (mNumberComplete >= NumberTagsToRecode);
			}

			public bool CanProcessMoreTags()
			{
				return (mNumberComplete + mNumberInProcess) < NumberTagsToRecode;
			}

			public RecodeTagRequest(string CurrentItemNumber, string NewItemNumber, ProcessCodes NewProcessCode, int NumberTagsToRecode)
			{
				this.CurrentItemNumber = CurrentItemNumber;
				this.NewItemNumber = NewItemNumber;
				this.NewProcessCode = NewProcessCode;
				this.NumberTagsToRecode = NumberTagsToRecode;

				mNumberInProcess = 0;
				mNumberComplete = 0;
			}

			/// <summary>
			/// Copies the counters as well, so a copy keeps the progress of its source.
			/// </summary>
			public RecodeTagRequest(RecodeTagRequest NewValue)
			{
				this.CurrentItemNumber = NewValue.CurrentItemNumber;
				this.NewItemNumber = NewValue.NewItemNumber;
				this.NewProcessCode = NewValue.NewProcessCode;
				this.NumberTagsToRecode = NewValue.NumberTagsToRecode;
				this.mNumberComplete = NewValue.mNumberComplete;
				this.mNumberInProcess = NewValue.mNumberInProcess;
			}
		}
	}
}
