/*
 * Describes one scheduled reminder e-mail. It records when the e-mail fires (frequency, month, day
 * of month, weekday, time), where its body lies (index and length), option flags, 20 recipient
 * bytes and a 41-wide subject. Serialize writes the fields in declaration order with a fixed width
 * for each. Deserialize reads them in the same order, creating a new TimeOfDay before filling it.
 * Init sets a 20-byte recipient array after InitFields.
 */
using System;
using System.IO;
using Fenrevel.Core.Extensions;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
	public sealed class ReminderEmail : IFlashSerializable
	{
		#region Constant Definitions

		const Int32 MaximumReminderEmailRecipients = 20;
		/// <summary>
		/// Width passed for the subject in both directions.
		/// </summary>
		const Int32 ReminderEmailSubjectLength = 41;

		#endregion

		#region Declarations

		Frequency _frequency;
		Month _month;
		Byte _dayOfMonth;
		DayOfWeek _dayOfWeek;
		TimeOfDay _reminderTime;
		/// <summary>
		/// Only the body's index and length are held here; the body text is not a field of this
		/// class.
		/// </summary>
		UInt16 _emailBodyIndex;
		UInt16 _emailBodyLength;
		ReminderEmailFlags _flags;
		/// <summary>
		/// One byte per recipient slot, with 20 slots written and read.
		/// </summary>
		Byte[ ] _reminderEmailRecipients;
		String _reminderEmailSubject;

		#endregion

		#region Constructors

		public ReminderEmail( ) { }

		#endregion

		#region Properties

		public Frequency Frequency
		{
			get => _frequency;

			set => _frequency = value;
		}

		public Month Month
		{
			get => _month;

			set => _month = value;
		}

		public Byte DayOfMonth
		{
			get => _dayOfMonth;

			set => _dayOfMonth = value;
		}

		public DayOfWeek DayOfWeek
		{
			get => _dayOfWeek;

			set => _dayOfWeek = value;
		}

		public TimeOfDay ReminderTime
		{
			get => _reminderTime;

			set => _reminderTime = value;
		}

		public UInt16 EmailBodyIndex
		{
			get => _emailBodyIndex;

			set => _emailBodyIndex = value;
		}

		public UInt16 EmailBodyLength
		{
			get => _emailBodyLength;

			set => _emailBodyLength = value;
		}

		public ReminderEmailFlags Flags
		{
			get => _flags;

			set => _flags = value;
		}

		public Byte[ ] ReminderEmailRecipients
		{
			get => _reminderEmailRecipients;

			set => _reminderEmailRecipients = value;
		}

		public String ReminderEmailSubject
		{
			get => _reminderEmailSubject;

			set => _reminderEmailSubject = value;
		}

		#endregion

		#region Methods

		public void Serialize( Stream stream )
		{
			Structure.SerializeInt( stream, _frequency, typeof( Byte ) );
			// Month is passed with UInt16 width, while the neighbouring day fields use Byte.
			// Deserialize uses the same widths, and changing either side alone misaligns every
			// later field.
			Structure.SerializeInt( stream, _month, typeof( UInt16 ) );
			Structure.SerializeInt( stream, _dayOfMonth, typeof( Byte ) );
			Structure.SerializeInt( stream, _dayOfWeek, typeof( Byte ) );
			// TimeOfDay writes itself inline, so the body index starts right after whatever bytes
			// it produces.
			_reminderTime.Serialize( stream );
			Structure.SerializeInt( stream, _emailBodyIndex, typeof( UInt16 ) );
			Structure.SerializeInt( stream, _emailBodyLength, typeof( UInt16 ) );
			Structure.SerializeInt( stream, _flags, typeof( UInt16 ) );
			// Passes the fixed count of 20 with the byte array, the same count that Deserialize
			// reads.
			Structure.SerializeIntArray( stream, _reminderEmailRecipients, MaximumReminderEmailRecipients, typeof( Byte ) );
			Structure.SerializeString( stream, _reminderEmailSubject, ReminderEmailSubjectLength );
		}

		public void Deserialize( Stream stream )
		{
			_frequency = Structure.DeserializeInt<Frequency>( stream, typeof( Byte ) );
			_month = Structure.DeserializeInt<Month>( stream, typeof( UInt16 ) );
			_dayOfMonth = Structure.DeserializeInt<Byte>( stream, typeof( Byte ) );
			_dayOfWeek = Structure.DeserializeInt<DayOfWeek>( stream, typeof( Byte ) );
			_reminderTime = new TimeOfDay( );
			_reminderTime.Deserialize( stream );
			_emailBodyIndex = Structure.DeserializeInt<UInt16>( stream, typeof( UInt16 ) );
			_emailBodyLength = Structure.DeserializeInt<UInt16>( stream, typeof( UInt16 ) );
			_flags = Structure.DeserializeInt<ReminderEmailFlags>( stream, typeof( UInt16 ) );
			_reminderEmailRecipients = Structure.DeserializeIntArray<Byte>( stream, MaximumReminderEmailRecipients, typeof( Byte ) );
			_reminderEmailSubject = Structure.DeserializeString( stream, ReminderEmailSubjectLength );
		}

		public void Init( )
		{
			Structure.InitFields( this );
			// A new Byte[20] starts with every slot at 0 and is assigned after InitFields, so it
			// is the array left in place.
			ReminderEmailRecipients = new Byte[ MaximumReminderEmailRecipients ];
		}

		#endregion
	}
}
