/*
 * Models a device with a parallel port and an RS-232 port. SpgParallel holds supervision flags, an
 * offline time and a function code. SpgRs232 holds flags, offline time, baud rate, data bits, flow
 * control, stop bits, parity and a function code. Spg1000 is the flash record: it writes its
 * PDeviceFlashHeader, then the parallel block, then the RS-232 block, then eight reserved UInt16
 * values, and it reads them back in the same order by creating each nested object and letting it
 * deserialize itself.
 */
using System;
using System.IO;
using Fenrevel.Core.Extensions;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
	/// <summary>
	/// Parallel-port block embedded in Spg1000 ahead of the RS-232 block, with its fields stored as
	/// UInt32, UInt16 and UInt32.
	/// </summary>
	public sealed class SpgParallel : IFlashSerializable
	{
		#region Declarations

		SpgParallelSupervisionFlags _supervisionFlags;
		UInt16 _offlineTime;
		SpgParallelFunction _function;

		#endregion

		#region Constructors

		public SpgParallel( ) { }

		#endregion

		#region Properties

		public SpgParallelSupervisionFlags SupervisionFlags
		{
			get => _supervisionFlags;

			set => _supervisionFlags = value;
		}

		public UInt16 OfflineTime
		{
			get => _offlineTime;

			set => _offlineTime = value;
		}

		public SpgParallelFunction Function
		{
			get => _function;

			set => _function = value;
		}

		#endregion

		#region Methods

		public void Serialize( Stream stream )
		{
			// The UInt32 and UInt16 widths here must match those in Deserialize. The function code
			// follows the offline time directly.
			Structure.SerializeInt( stream, _supervisionFlags, typeof( UInt32 ) );
			Structure.SerializeInt( stream, _offlineTime, typeof( UInt16 ) );
			Structure.SerializeInt( stream, _function, typeof( UInt32 ) );
		}

		public void Deserialize( Stream stream )
		{
			_supervisionFlags = Structure.DeserializeInt<SpgParallelSupervisionFlags>( stream, typeof( UInt32 ) );
			_offlineTime = Structure.DeserializeInt<UInt16>( stream, typeof( UInt16 ) );
			_function = Structure.DeserializeInt<SpgParallelFunction>( stream, typeof( UInt32 ) );
		}

		public void Init( )
		{
			Structure.InitFields( this );
		}

		#endregion
	}

	/// <summary>
	/// RS-232 block embedded in Spg1000 after the parallel block.
	/// </summary>
	public sealed class SpgRs232 : IFlashSerializable
	{
		#region Declarations

		SpgRs232Flags _flags;
		UInt16 _offlineTime;
		SpgRs232BaudRate _baudRate;
		SpgRs232DataBits _dataBits;
		SpgRs232FlowControl _flowControl;
		SpgRs232StopBits _stopBits;
		SpgRs232Parity _parity;
		SpgRs232Function _function;

		#endregion

		#region Constructors

		public SpgRs232( ) { }

		#endregion

		#region Properties

		public SpgRs232Flags Flags
		{
			get => _flags;

			set => _flags = value;
		}

		public UInt16 OfflineTime
		{
			get => _offlineTime;

			set => _offlineTime = value;
		}

		public SpgRs232BaudRate BaudRate
		{
			get => _baudRate;

			set => _baudRate = value;
		}

		public SpgRs232DataBits DataBits
		{
			get => _dataBits;

			set => _dataBits = value;
		}

		public SpgRs232FlowControl FlowControl
		{
			get => _flowControl;

			set => _flowControl = value;
		}

		public SpgRs232StopBits StopBits
		{
			get => _stopBits;

			set => _stopBits = value;
		}

		public SpgRs232Parity Parity
		{
			get => _parity;

			set => _parity = value;
		}

		public SpgRs232Function Function
		{
			get => _function;

			set => _function = value;
		}

		#endregion

		#region Methods

		public void Serialize( Stream stream )
		{
			Structure.SerializeInt( stream, _flags, typeof( UInt32 ) );
			Structure.SerializeInt( stream, _offlineTime, typeof( UInt16 ) );
			// Baud rate, data bits, flow control, stop bits and parity are each passed with Byte
			// width, so each enum value goes into a single byte; the function code after them uses
			// UInt32.
			Structure.SerializeInt( stream, _baudRate, typeof( Byte ) );
			Structure.SerializeInt( stream, _dataBits, typeof( Byte ) );
			Structure.SerializeInt( stream, _flowControl, typeof( Byte ) );
			Structure.SerializeInt( stream, _stopBits, typeof( Byte ) );
			Structure.SerializeInt( stream, _parity, typeof( Byte ) );
			Structure.SerializeInt( stream, _function, typeof( UInt32 ) );
		}

		public void Deserialize( Stream stream )
		{
			// Reads the same eight fields, in the same order and widths, that Serialize writes.
			_flags = Structure.DeserializeInt<SpgRs232Flags>( stream, typeof( UInt32 ) );
			_offlineTime = Structure.DeserializeInt<UInt16>( stream, typeof( UInt16 ) );
			_baudRate = Structure.DeserializeInt<SpgRs232BaudRate>( stream, typeof( Byte ) );
			_dataBits = Structure.DeserializeInt<SpgRs232DataBits>( stream, typeof( Byte ) );
			_flowControl = Structure.DeserializeInt<SpgRs232FlowControl>( stream, typeof( Byte ) );
			_stopBits = Structure.DeserializeInt<SpgRs232StopBits>( stream, typeof( Byte ) );
			_parity = Structure.DeserializeInt<SpgRs232Parity>( stream, typeof( Byte ) );
			_function = Structure.DeserializeInt<SpgRs232Function>( stream, typeof( UInt32 ) );
		}

		public void Init( )
		{
			Structure.InitFields( this );
		}

		#endregion
	}

	/// <summary>
	/// Flash device record that combines the two port blocks. It has no FlashHeader field of its
	/// own and exposes the one inside _deviceHeader through Header.
	/// </summary>
	public sealed class Spg1000 : IFlashDeviceRecord
	{
		#region Constant Definitions

		const Int32 ReservedSize = 8;

		#endregion

		#region Declarations

		PDeviceFlashHeader _deviceHeader;
		SpgParallel _parallelPort;
		SpgRs232 _rs232Port;
		UInt16[ ] _reservedBytes;

		#endregion

		#region Constructors

		public Spg1000( ) { }

		#endregion

		#region Properties

		/// <summary>
		/// Both accessors go through _deviceHeader, so the device header must be set first, either
		/// by Deserialize or through DeviceHeader.
		/// </summary>
		public FlashHeader Header
		{
			get => _deviceHeader.Header;

			set => _deviceHeader.Header = value;
		}

		public PDeviceFlashHeader DeviceHeader
		{
			get => _deviceHeader;

			set => _deviceHeader = value;
		}

		public SpgParallel ParallelPort
		{
			get => _parallelPort;

			set => _parallelPort = value;
		}

		public SpgRs232 Rs232Port
		{
			get => _rs232Port;

			set => _rs232Port = value;
		}

		public UInt16[ ] ReservedBytes
		{
			get => _reservedBytes;

			set => _reservedBytes = value;
		}

		#endregion

		#region Methods

		public void Serialize( Stream stream )
		{
			_deviceHeader.Serialize( stream );
			// The parallel block comes before the RS-232 block; swapping these two calls would
			// need the same swap in Deserialize.
			_parallelPort.Serialize( stream );
			_rs232Port.Serialize( stream );
			// Eight reserved UInt16 values close the record.
			Structure.SerializeIntArray( stream, _reservedBytes, ReservedSize, typeof( UInt16 ) );
		}

		public void Deserialize( Stream stream )
		{
			_deviceHeader = new PDeviceFlashHeader( );
			_deviceHeader.Deserialize( stream );
			// Each nested block is created fresh and then reads its own fields from the stream in
			// turn.
			_parallelPort = new SpgParallel( );
			_parallelPort.Deserialize( stream );
			_rs232Port = new SpgRs232( );
			_rs232Port.Deserialize( stream );
			_reservedBytes = Structure.DeserializeIntArray<UInt16>( stream, ReservedSize, typeof( UInt16 ) );
		}

		public void Init( )
		{
			Structure.InitFields( this );
		}

		#endregion
	}
}
