/*
 * Device flash record holding a PDeviceFlashHeader, a flags value and eight reserved UInt16
 * values. Serialize writes them in that order, and Deserialize reads them back the same way after
 * creating a fresh device header.
 */
using System;
using System.IO;
using Fenrevel.Core.Extensions;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
	public sealed class Fib1000 : IFlashDeviceRecord
	{
		#region Constant Definitions

		const Int32 ReservedSize = 8;

		#endregion

		#region Declarations

		PDeviceFlashHeader _deviceHeader;
		Fib1000Flags _flags;
		/// <summary>
		/// Holds ReservedSize (8) values, written and read with UInt16 width.
		/// </summary>
		UInt16[ ] _reservedBytes;

		#endregion

		#region Constructors

		public Fib1000( ) { }

		#endregion

		#region Properties

		/// <summary>
		/// Forwards to the header nested in _deviceHeader, so Header and DeviceHeader.Header are
		/// the same value.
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

		public Fib1000Flags Flags
		{
			get => _flags;

			set => _flags = value;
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
			// Flags are stored with UInt32 width, matching the UInt32 that Deserialize reads with.
			Structure.SerializeInt( stream, _flags, typeof( UInt32 ) );
			Structure.SerializeIntArray( stream, _reservedBytes, ReservedSize, typeof( UInt16 ) );
		}

		public void Deserialize( Stream stream )
		{
			_deviceHeader = new PDeviceFlashHeader( );
			_deviceHeader.Deserialize( stream );
			_flags = Structure.DeserializeInt<Fib1000Flags>( stream, typeof( UInt32 ) );
			_reservedBytes = Structure.DeserializeIntArray<UInt16>( stream, ReservedSize, typeof( UInt16 ) );
		}

		public void Init( )
		{
			Structure.InitFields( this );
		}

		#endregion
	}
}
