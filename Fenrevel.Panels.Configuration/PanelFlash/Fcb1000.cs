/*
 * Device flash record made of a PDeviceFlashHeader, an EthernetOptions block and ten reserved
 * UInt32 values, written and read in that order. Its Header property forwards to the FlashHeader
 * inside the device header instead of holding one of its own.
 */
using System;
using System.IO;
using Fenrevel.Core.Extensions;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
	public sealed class Fcb1000 : IFlashDeviceRecord
	{
		#region Constant Definitions

		const Int32 ReservedSize = 10;

		#endregion

		#region Declarations

		PDeviceFlashHeader _deviceHeader;
		EthernetOptions _options;
		UInt32[ ] _reserved;

		#endregion

		#region Constructors

		public Fcb1000( ) { }

		#endregion

		#region Properties

		/// <summary>
		/// Reads and writes through _deviceHeader, so the device header must exist before Header is
		/// used. Setting Header changes the header that Serialize writes.
		/// </summary>
		public FlashHeader Header { get => _deviceHeader.Header; set => _deviceHeader.Header = value; }
		public PDeviceFlashHeader DeviceHeader { get => _deviceHeader; set => _deviceHeader = value; }
		public EthernetOptions Options { get => _options; set => _options = value; }
		public UInt32[ ] Reserved { get => _reserved; set => _reserved = value; }

		#endregion

		#region Methods

		public void Serialize( Stream stream )
		{
			_deviceHeader.Serialize( stream );
			_options.Serialize( stream );
			Structure.SerializeIntArray( stream, _reserved, ReservedSize, typeof( UInt32 ) );
		}

		public void Deserialize( Stream stream )
		{
			// Fresh device header and options objects are created and filled in the same order
			// that Serialize writes them.
			_deviceHeader = new PDeviceFlashHeader( );
			_deviceHeader.Deserialize( stream );
			_options = new EthernetOptions( );
			_options.Deserialize( stream );
			_reserved = Structure.DeserializeIntArray<UInt32>( stream, ReservedSize, typeof( UInt32 ) );
		}

		public void Init( )
		{
			Structure.InitFields( this );
		}

		#endregion
	}
}
