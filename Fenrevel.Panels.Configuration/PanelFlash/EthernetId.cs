/*
 * Flash record for Ethernet identity. It holds a FlashHeader, the EthernetOptions block, a UInt16
 * PC connection port, one reserved UInt16 and nine reserved UInt32 values. Serialize writes these
 * in that order, and Deserialize reads them back in the same order after building fresh header and
 * options objects.
 */
using System;
using System.IO;
using Fenrevel.Core.Extensions;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
	public sealed class EthernetId : IFlashRecord
	{
		#region Constant Definitions

		/// <summary>
		/// Count of UInt32 values in the reserved tail. Serialize and Deserialize both pass it, so
		/// changing it changes the record size on both sides.
		/// </summary>
		const Int32 ReservedSize = 9;

		#endregion

		#region Declarations

		FlashHeader _header;
		EthernetOptions _options;
		UInt16 _pcConnectionPort;
		UInt16 _reservedUshort;
		UInt32[ ] _reserved;

		#endregion

		#region Constructors

		public EthernetId( ) { }

		#endregion

		#region Properties

		public FlashHeader Header
		{
			get => _header;
			set => _header = value;
		}

		public EthernetOptions Options
		{
			get => _options; set => _options = value;
		}

		public UInt16 PcConnectionPort
		{
			get => _pcConnectionPort; set => _pcConnectionPort = value;
		}

		public UInt16 ReservedUshort
		{
			get => _reservedUshort; set => _reservedUshort = value;
		}

		public UInt32[ ] Reserved
		{
			get => _reserved; set => _reserved = value;
		}

		#endregion

		#region Methods

		public void Serialize( Stream stream )
		{
			_header.Serialize( stream );
			// The options block is written inline between the header and the port, so its full
			// layout is part of this record's layout.
			_options.Serialize( stream );
			Structure.SerializeInt( stream, _pcConnectionPort, typeof( UInt16 ) );
			Structure.SerializeInt( stream, _reservedUshort, typeof( UInt16 ) );
			Structure.SerializeIntArray( stream, _reserved, ReservedSize, typeof( UInt32 ) );
		}

		public void Deserialize( Stream stream )
		{

			_header = new FlashHeader( );
			_header.Deserialize( stream );
			_options = new EthernetOptions( );
			_options.Deserialize( stream );
			_pcConnectionPort = Structure.DeserializeInt<UInt16>( stream, typeof( UInt16 ) );
			_reservedUshort = Structure.DeserializeInt<UInt16>( stream, typeof( UInt16 ) );
			_reserved = Structure.DeserializeIntArray<UInt32>( stream, ReservedSize, typeof( UInt32 ) );
		}

		public void Init( )
		{
			Structure.InitFields( this );
		}

		#endregion
	}
}
