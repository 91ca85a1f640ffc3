/*
 * One row of the IP dialer table: a one-byte flags value, a one-byte event mask, two
 * IPDialerTarget items and a 64-bit panel mask. Serialize and Deserialize process them in that
 * order and pass the fixed target count of 2 to the array helpers. Init assigns a new two-slot
 * target array after InitFields.
 */
using System;
using System.IO;
using Fenrevel.Core.Extensions;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
	public sealed class IPDialerTableEntry : IFlashSerializable
	{
		#region Constant Definitions

		public const int MaximumIPReportingTargets = 2;

		#endregion

		#region Declarations

		IPDialerTableEntryFlags _flags;
		IPDialerTableEntryEventMask _eventMask;
		IPDialerTarget[ ] _ipDialerTargets;
		UInt64 _panelMask;

		#endregion

		#region Constructors

		public IPDialerTableEntry( ) { }

		#endregion

		#region Propertie

		public IPDialerTableEntryFlags Flags
		{
			get => _flags;

			set => _flags = value;
		}

		public IPDialerTableEntryEventMask EventMask
		{
			get => _eventMask;

			set => _eventMask = value;
		}

		public IPDialerTarget[ ] IPDialerTargets
		{
			get => _ipDialerTargets;

			set => _ipDialerTargets = value;
		}

		public UInt64 PanelMask
		{
			get => _panelMask;

			set => _panelMask = value;
		}

		#endregion

		#region Method

		public void Serialize( Stream stream )
		{
			// Flags and event mask are each passed with Byte width, and Deserialize reads both
			// with Byte too.
			Structure.SerializeInt( stream, _flags, typeof( Byte ) );
			Structure.SerializeInt( stream, _eventMask, typeof( Byte ) );
			Structure.SerializeArray( stream, _ipDialerTargets, MaximumIPReportingTargets );
			// The panel mask follows the targets, so where it lands depends on how many bytes each
			// serialized IPDialerTarget takes.
			Structure.SerializeInt( stream, _panelMask, typeof( UInt64 ) );
		}

		public void Deserialize( Stream stream )
		{
			_flags = Structure.DeserializeInt<IPDialerTableEntryFlags>( stream, typeof( Byte ) );
			_eventMask = Structure.DeserializeInt<IPDialerTableEntryEventMask>( stream, typeof( Byte ) );
			_ipDialerTargets = Structure.DeserializeArray<IPDialerTarget>( stream, MaximumIPReportingTargets );
			_panelMask = Structure.DeserializeInt<UInt64>( stream, typeof( UInt64 ) );
		}

		public void Init( )
		{
			Structure.InitFields( this );
			// Assigned after InitFields, so the two-slot array from NewArray is the value left in
			// place.
			IPDialerTargets = Structure.NewArray<IPDialerTarget>( MaximumIPReportingTargets );
		}

		#endregion
	}
}
