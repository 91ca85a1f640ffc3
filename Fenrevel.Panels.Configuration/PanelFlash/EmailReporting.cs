/*
 * Describes the e-mail report setup: a table of 20 entries, each pairing a one-byte event mask
 * with a 40-wide address, followed by a delivery time, a weekday value and a day of month.
 * EmailReporting serializes its header, then the table through Structure.SerializeArray with the
 * count 20; each entry then writes its mask and its nested EmailAddress. In every class here,
 * Deserialize creates fresh nested objects and reads in the same order that Serialize writes.
 */
using System;
using System.IO;
using Fenrevel.Core.Extensions;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
	public sealed class EmailAddress : IFlashSerializable
	{
		#region Constant Definitions

		/// <summary>
		/// Same width of 40 that the Email record uses for its address field.
		/// </summary>
		const Int32 EmailAddressSize = 40;

		#endregion

		#region Declarations

		String _userEmailAddress;

		#endregion

		#region Constructors

		public EmailAddress( ) { }

		#endregion

		#region Properties

		public String UserEmailAddress
		{
			get => _userEmailAddress;
			set => _userEmailAddress = value;
		}

		#endregion

		#region Methods

		public void Serialize( Stream stream )
		{
			Structure.SerializeString( stream, _userEmailAddress, EmailAddressSize );
		}

		public void Deserialize( Stream stream )
		{
			_userEmailAddress = Structure.DeserializeString( stream, EmailAddressSize );
		}

		public void Init( )
		{
			Structure.InitFields( this );
		}

		#endregion
	}


	public sealed class EmailReportTableEntry : IFlashSerializable
	{
		#region Declarations

		EmailReportEventMask _emailReportEventMask;
		EmailAddress _emailAddress;

		#endregion

		#region Constructors

		public EmailReportTableEntry( ) { }

		#endregion

		#region Properties

		public EmailReportEventMask EmailReportEventMask
		{
			get => _emailReportEventMask;
			set => _emailReportEventMask = value;
		}

		public EmailAddress EmailAddress
		{
			get => _emailAddress;
			set => _emailAddress = value;
		}

		#endregion

		#region Methods

		public void Serialize( Stream stream )
		{
			// The mask is passed with Byte as its stored type, and Deserialize reads it with Byte,
			// so the two calls must stay the same.
			Structure.SerializeInt( stream, _emailReportEventMask, typeof( Byte ) );
			// _emailAddress must already be set, since its Serialize is called without a null
			// check.
			_emailAddress.Serialize( stream );
		}

		public void Deserialize( Stream stream )
		{
			_emailReportEventMask = Structure.DeserializeInt<EmailReportEventMask>( stream, typeof( Byte ) );
			// A fresh EmailAddress receives the next 40-wide string from the stream.
			_emailAddress = new EmailAddress( );
			_emailAddress.Deserialize( stream );
		}

		public void Init( )
		{
			Structure.InitFields( this );
		}

		#endregion
	}


	public sealed class EmailReporting : IFlashRecord
	{
		#region Constant Definitions

		/// <summary>
		/// Count used by Serialize, Deserialize and Init alike, so the written, read and allocated
		/// tables all have 20 slots.
		/// </summary>
		const Int32 MaximumEmailReportEntries = 20;

		#endregion

		#region Declarations

		FlashHeader _header;
		EmailReportTableEntry[] _emailReports;
		TimeOfDay _periodicReportDeliveryTime;
		DayOfWeek _daysOfWeekForReports;
		Byte _dayOfMonth;

		#endregion

		#region Constructors

		public EmailReporting( ) { }

		#endregion

		#region Properties

		public FlashHeader Header
		{
			get => _header;
			set => _header = value;
		}

		public EmailReportTableEntry[ ] EmailReports
		{
			get => _emailReports;
			set => _emailReports = value;
		}

		public TimeOfDay PeriodicReportDeliveryTime
		{
			get => _periodicReportDeliveryTime;
			set => _periodicReportDeliveryTime = value;
		}

		public DayOfWeek DaysOfWeekForReports
		{
			get => _daysOfWeekForReports;
			set => _daysOfWeekForReports = value;
		}

		public Byte DayOfMonth
		{
			get => _dayOfMonth;
			set => _dayOfMonth = value;
		}

		#endregion

		#region Methods

		public void Serialize( Stream stream )
		{
			_header.Serialize( stream );
			// Passes the fixed count 20 with the array, the same count that Deserialize reads and
			// Init allocates.
			Structure.SerializeArray( stream, _emailReports, MaximumEmailReportEntries );
			_periodicReportDeliveryTime.Serialize( stream );
			// A single DayOfWeek value stored with Byte width; Deserialize reads it back with the
			// same width.
			Structure.SerializeInt( stream, _daysOfWeekForReports, typeof( Byte ) );
			Structure.SerializeInt( stream, _dayOfMonth, typeof( Byte ) );
		}

		public void Deserialize( Stream stream )
		{
			_header = new FlashHeader( );
			_header.Deserialize( stream );
			_emailReports = Structure.DeserializeArray<EmailReportTableEntry>( stream, MaximumEmailReportEntries );
			_periodicReportDeliveryTime = new TimeOfDay( );
			_periodicReportDeliveryTime.Deserialize( stream );
			_daysOfWeekForReports = Structure.DeserializeInt<DayOfWeek>( stream, typeof( Byte ) );
			_dayOfMonth = Structure.DeserializeInt<Byte>( stream, typeof( Byte ) );
		}

		/// <summary>
		/// InitFields runs first and the table is assigned afterwards, so the 20-entry array from
		/// NewArray is the value that remains.
		/// </summary>
		public void Init( )
		{
			Structure.InitFields( this );
			EmailReports = Structure.NewArray<EmailReportTableEntry>( MaximumEmailReportEntries );
		}

		#endregion
	}
}
