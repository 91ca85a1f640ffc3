/*
 * Device flash record for IP reporting: a PDeviceFlashHeader, a UInt16 UDP port and a table of 64
 * IPDialerTableEntry items. Serialize and Deserialize walk these in the same order and hand the
 * table to Structure's array helpers with the fixed count. Init replaces the table with a new
 * 64-slot array after InitFields runs.
 */
using System;
using System.IO;
using Fenrevel.Core.Extensions;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
	public sealed class IPDialer : IFlashDeviceRecord
	{
		#region Constant Definitions

		/// <summary>
		/// Public, so other code can size or index the table with the same count used for the
		/// stored layout. Each entry in turn holds two targets.
		/// </summary>
		public const Int32 MaximumIPReportingTables = 64;

		#endregion

		#region Declarations

		PDeviceFlashHeader _deviceHeader;
		UInt16 _udpProtocolPort;
		IPDialerTableEntry[ ] _ipDialerTables;

		#endregion

		#region Constructors

		public IPDialer( ) { }

		#endregion

		#region Properties

		/// <summary>
		/// Both accessors go through _deviceHeader, so it must be set, by Deserialize or through
		/// DeviceHeader, before Header is used.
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

		public UInt16 UdpProtocolPort
		{
			get => _udpProtocolPort;

			set => _udpProtocolPort = value;
		}

		public IPDialerTableEntry[ ] IPDialerTables
		{
			get => _ipDialerTables;

			set => _ipDialerTables = value;
		}

		#endregion

		#region Methods

		public void Serialize( Stream stream )
		{
			_deviceHeader.Serialize( stream );
			Structure.SerializeInt( stream, _udpProtocolPort, typeof( UInt16 ) );
			Structure.SerializeArray( stream, _ipDialerTables, MaximumIPReportingTables );
		}

		public void Deserialize( Stream stream )
		{
			_deviceHeader = new PDeviceFlashHeader( );
			_deviceHeader.Deserialize( stream );
			_udpProtocolPort = Structure.DeserializeInt<UInt16>( stream, typeof( UInt16 ) );
			_ipDialerTables = Structure.DeserializeArray<IPDialerTableEntry>( stream, MaximumIPReportingTables );
		}

		public void Init( )
		{
			Structure.InitFields( this );
			// Assigned after InitFields, so this 64-entry array is the final value of the table.
			IPDialerTables = Structure.NewArray<IPDialerTableEntry>( MaximumIPReportingTables );
		}

		#endregion
	}
}
