/*
 * Holds an Ethernet interface setup: a 17-wide NetBIOS name, a primary address, gateway and mask,
 * a flags word, an alternate address set and two DNS server addresses, with all IPv4 values kept
 * as UInt32. EthernetId and Fcb1000 embed it by calling its Serialize and Deserialize between
 * their own fields, so its layout is part of theirs. Serialize and Deserialize walk the fields in
 * one shared order.
 */
using System;
using System.IO;
using Fenrevel.Core.Extensions;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
	public sealed class EthernetOptions : IFlashSerializable
	{
		#region Constant Definitions

		/// <summary>
		/// Width passed for the name in both Serialize and Deserialize.
		/// </summary>
		const Int32 NetBiosNameLength = 17;

		#endregion

		#region Declarations

		/// <summary>
		/// Holds the name exactly as read or assigned, including any padding characters; only the
		/// NetBiosName getter strips them.
		/// </summary>
		String _netBiosName;
		UInt32 _localIpAddress;
		UInt32 _defaultGateway;
		UInt32 _subnetMask;
		EthernetConfigurationFlags _flags;
		UInt32 _alternateIPAddress;
		UInt32 _alternateDefaultGateway;
		UInt32 _alternateSubnetMask;
		UInt32 _preferredDnsServerAddress;
		UInt32 _alternateDnsServerAddress;

		#endregion

		#region Constructors

		public EthernetOptions( ) { }

		#endregion

		#region Properties

		/// <summary>
		/// The getter trims '\0' and ' ' from both ends, while the setter stores the value
		/// unchanged. For example, a stored "PANEL1\0\0\0" reads back as "PANEL1", but setting
		/// "PANEL1 " keeps the trailing space in the field that Serialize passes on.
		/// </summary>
		public String NetBiosName
		{
			get => _netBiosName.Trim( '\0', ' ' );
			set => _netBiosName = value;
		}

		public UInt32 LocalIpAddress
		{
			get => _localIpAddress;
			set => _localIpAddress = value;
		}

		public UInt32 DefaultGateway
		{
			get => _defaultGateway;
			set => _defaultGateway = value;
		}

		public UInt32 SubnetMask
		{
			get => _subnetMask;
			set => _subnetMask = value;
		}

		public EthernetConfigurationFlags Flags
		{
			get => _flags; set => _flags = value;
		}

		public UInt32 AlternateIPAddress
		{
			get => _alternateIPAddress; set => _alternateIPAddress = value;
		}

		public UInt32 AlternateDefaultGateway
		{
			get => _alternateDefaultGateway; set => _alternateDefaultGateway = value;
		}

		public UInt32 AlternateSubnetMask { get => _alternateSubnetMask; set => _alternateSubnetMask = value; }

		public UInt32 PreferredDnsServerAddress { get => _preferredDnsServerAddress; set => _preferredDnsServerAddress = value; }

		public UInt32 AlternateDnsServerAddress { get => _alternateDnsServerAddress; set => _alternateDnsServerAddress = value; }

		#endregion

		#region Methods

		/// <summary>
		/// Any change in order or type here must be mirrored in Deserialize, and it changes the
		/// layout of each record that embeds this block.
		/// </summary>
		public void Serialize( Stream stream )
		{
			Structure.SerializeString( stream, _netBiosName, NetBiosNameLength );
			Structure.SerializeInt( stream, _localIpAddress, typeof( UInt32 ) );
			Structure.SerializeInt( stream, _defaultGateway, typeof( UInt32 ) );
			Structure.SerializeInt( stream, _subnetMask, typeof( UInt32 ) );
			// Flags are passed with UInt16 width, unlike the UInt32 addresses around them.
			// Deserialize uses the same UInt16, so the alternate address that follows starts at
			// the right place.
			Structure.SerializeInt( stream, _flags, typeof( UInt16 ) );
			Structure.SerializeInt( stream, _alternateIPAddress, typeof( UInt32 ) );
			Structure.SerializeInt( stream, _alternateDefaultGateway, typeof( UInt32 ) );
			Structure.SerializeInt( stream, _alternateSubnetMask, typeof( UInt32 ) );
			Structure.SerializeInt( stream, _preferredDnsServerAddress, typeof( UInt32 ) );
			Structure.SerializeInt( stream, _alternateDnsServerAddress, typeof( UInt32 ) );
		}

		public void Deserialize( Stream stream )
		{
			_netBiosName = Structure.DeserializeString( stream, NetBiosNameLength );
			_localIpAddress = Structure.DeserializeInt<UInt32>( stream, typeof( UInt32 ) );
			_defaultGateway = Structure.DeserializeInt<UInt32>( stream, typeof( UInt32 ) );
			_subnetMask = Structure.DeserializeInt<UInt32>( stream, typeof( UInt32 ) );
			_flags = Structure.DeserializeInt<EthernetConfigurationFlags>( stream, typeof( UInt16 ) );
			_alternateIPAddress = Structure.DeserializeInt<UInt32>( stream, typeof( UInt32 ) );
			_alternateDefaultGateway = Structure.DeserializeInt<UInt32>( stream, typeof( UInt32 ) );
			_alternateSubnetMask = Structure.DeserializeInt<UInt32>( stream, typeof( UInt32 ) );
			_preferredDnsServerAddress = Structure.DeserializeInt<UInt32>( stream, typeof( UInt32 ) );
			_alternateDnsServerAddress = Structure.DeserializeInt<UInt32>( stream, typeof( UInt32 ) );
		}

		public void Init( )
		{
			Structure.InitFields( this );
		}

		#endregion
	}
}
