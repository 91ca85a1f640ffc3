/*
 * Holds the panel's mail settings (SMTP and POP3 server names, IPv4 addresses as UInt32 and ports,
 * plus local domain, account address and password) and moves them to and from a stream as one
 * flash record. Serialize writes the FlashHeader first and then each field in a fixed order,
 * giving every string a fixed width. Deserialize reads the fields back in that same order, so the
 * two methods must be changed together. Init hands the instance to Structure.InitFields.
 */
using System;
using System.IO;
using Fenrevel.Core.Extensions;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
	public sealed class Email : IFlashRecord
	{
		#region Constant Definitions

		/// <summary>
		/// Widths passed to the string helpers in both directions. Both server names share the
		/// width of 40, so the SMTP and POP3 names take equal-sized slots in the record.
		/// </summary>
		const Int32 MailServerNameLength = 40;
		const Int32 DomainNameLength = 24;
		const Int32 EmailAddressLength = 40;
		const Int32 EmailPasswordLength = 16;

		#endregion

		#region Declarations

		/// <summary>
		/// Written before every other field. Deserialize gives it a new FlashHeader instead of
		/// reading into the existing one.
		/// </summary>
		FlashHeader _header;
		String _smtpServerName;
		UInt32 _smtpIPAddress;
		UInt16 _smtpPortNumber;
		String _pop3ServerName;
		UInt32 _pop3IPAddress;
		UInt16 _pop3PortNumber;
		String _localDomainName;
		String _userEmailAddress;
		String _userPassword;

		#endregion

		#region Constructors

		public Email( ) { }

		#endregion

		#region Properties

		public FlashHeader Header
		{
			get => _header;
			set => _header = value;
		}

		public String SmtpServerName
		{
			get => _smtpServerName;
			set => _smtpServerName = value;
		}

		public UInt32 SmtpIPAddress
		{
			get => _smtpIPAddress;
			set => _smtpIPAddress = value;
		}

		public UInt16 SmtpPortNumber
		{
			get => _smtpPortNumber;
			set => _smtpPortNumber = value;
		}

		public String Pop3ServerName
		{
			get => _pop3ServerName;
			set => _pop3ServerName = value;
		}

		public UInt32 Pop3IPAddress
		{
			get => _pop3IPAddress; set => _pop3IPAddress = value;
		}

		public UInt16 Pop3PortNumber
		{
			get => _pop3PortNumber; set => _pop3PortNumber = value;
		}

		public String LocalDomainName
		{
			get => _localDomainName; set => _localDomainName = value;
		}

		public String UserEmailAddress
		{
			get => _userEmailAddress; set => _userEmailAddress = value;
		}

		public String UserPassword
		{
			get => _userPassword; set => _userPassword = value;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Layout order is header, SMTP name (40), SMTP address as UInt32, SMTP port as UInt16, the
		/// same three for POP3, then domain (24), address (40) and password (16). Reordering or
		/// resizing any step moves every later field. _header must be non-null here because its
		/// Serialize is called directly.
		/// </summary>
		public void Serialize( Stream stream )
		{
			_header.Serialize( stream );
			Structure.SerializeString( stream, _smtpServerName, MailServerNameLength );
			Structure.SerializeInt( stream, _smtpIPAddress, typeof( UInt32 ) );
			Structure.SerializeInt( stream, _smtpPortNumber, typeof( UInt16 ) );
			Structure.SerializeString( stream, _pop3ServerName, MailServerNameLength );
			Structure.SerializeInt( stream, _pop3IPAddress, typeof( UInt32 ) );
			Structure.SerializeInt( stream, _pop3PortNumber, typeof( UInt16 ) );
			Structure.SerializeString( stream, _localDomainName, DomainNameLength );
			Structure.SerializeString( stream, _userEmailAddress, EmailAddressLength );
			Structure.SerializeString( stream, _userPassword, EmailPasswordLength );
		}

		/// <summary>
		/// Mirrors Serialize step for step. Each call consumes one field, so a width or order
		/// mismatch with Serialize misaligns everything after it.
		/// </summary>
		public void Deserialize( Stream stream )
		{

			_header = new FlashHeader( );
			_header.Deserialize( stream );
			_smtpServerName = Structure.DeserializeString( stream, MailServerNameLength );
			_smtpIPAddress = Structure.DeserializeInt<UInt32>( stream, typeof( UInt32 ) );
			_smtpPortNumber = Structure.DeserializeInt<UInt16>( stream, typeof( UInt16 ) );
			_pop3ServerName = Structure.DeserializeString( stream, MailServerNameLength );
			_pop3IPAddress = Structure.DeserializeInt<UInt32>( stream, typeof( UInt32 ) );
			_pop3PortNumber = Structure.DeserializeInt<UInt16>( stream, typeof( UInt16 ) );
			_localDomainName = Structure.DeserializeString( stream, DomainNameLength );
			_userEmailAddress = Structure.DeserializeString( stream, EmailAddressLength );
			_userPassword = Structure.DeserializeString( stream, EmailPasswordLength );
		}

		public void Init( )
		{
			Structure.InitFields( this );
		}

		#endregion
	}
}
