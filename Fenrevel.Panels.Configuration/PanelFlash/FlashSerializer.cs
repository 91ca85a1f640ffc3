/*
 * Reads and writes a panel's flash configuration as a sequence of records, each starting with a
 * FlashHeader whose DataType selects the structure to use. Each call keeps a flag, set from the
 * SoftwareAndVersion record through PanelModels. The flag decides whether generation-dependent
 * records use the newer types directly or go through Gen1 types, with Up() on read and Down() on
 * write. ReadStructures is a lazy iterator, so bytes are consumed only as the caller enumerates,
 * and the stream must not be moved in between. WriteStructures writes each record, then seeks back
 * to patch the header's length field with the number of bytes actually written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Fenrevel.Panels.Configuration.PanelFlash {

	/// <summary>
	/// Maps each flash record type to its structure, converting between the older and newer panel
	/// layouts according to the model found in the SoftwareAndVersion record.
	/// </summary>
	internal static class FlashSerializer {

		/// <summary>
		/// Reads a flash configuration from a stream.
		/// </summary>
		/// <param name="stream">Stream to read.</param>
		/// <returns>An enumerable of the records read from the stream.</returns>
		public static IEnumerable<IFlashRecord> ReadStructures(Stream stream) {
			// Records before the SoftwareAndVersion record are read with the newer-generation
			// layout when they have one; the older layout applies only after a model says so.
			var isGen2Panel = true;
			// The stream must support Position, Length and Seek. The loop stops once Position
			// reaches Length, so a stream already at its end yields no records.
			while (stream.Position < stream.Length) {
				var start = stream.Position;
				// The header is only peeked; the stream is moved back so each record reader
				// consumes its own header again.
				var header = stream.ReadStruct<FlashHeader>();
				stream.Seek(start, SeekOrigin.Begin);

				// Each case must consume exactly one whole record, because the next iteration
				// treats the position it leaves as the start of the next header.
				switch (header.DataType) {
					case FlashDataType.SoftwareAndVersion: {
							// ReadStruct reads the whole record, header included, because the
							// stream was moved back to the record's start.
							var model = stream.ReadStruct<SoftwareAndVersion>();
							// This setting determines how every later generation-dependent record
							// is decoded, so this record has to come before them in the stream.
							isGen2Panel = PanelModels.Get(model.ApplicationName).IsGen2();
							// The model record itself is read the same way whatever the flag
							// holds; only records after it are affected by the new setting.
							yield return model;
							// continue resumes the while loop, not the switch, and this is how
							// every case moves on to the next record.
							continue;
						}
					case FlashDataType.Ethernet: {
							yield return stream.ReadStruct<EthernetId>();
							continue;
						}
					case FlashDataType.EmailAccount: {
							yield return stream.ReadStruct<Email>();
							continue;
						}
					case FlashDataType.SystemOptions: {
							// WriteStructures casts this record back to SystemOptions before
							// choosing a layout, so for a read followed by a write, whatever Up()
							// returns has to be castable to SystemOptions.
							if (isGen2Panel)
								yield return stream.ReadStruct<SystemOptions>();
							else
								yield return stream.ReadStruct<Gen1.SystemOptions>().Up();
							continue;
						}
					case FlashDataType.UserProfile: {
							yield return stream.ReadStruct<UserProfiles>();
							continue;
						}
					case FlashDataType.Zone: {
							// Zone entries fill the header's Length, so the element count follows
							// from the record's size and not from a stored count.
							if (isGen2Panel)
								yield return new Zone {
									Header = header,
									ZoneData = stream.ReadStructList<FlashHeader, ZoneData>(header.Length).ToArray()
								};
							else
								yield return new Gen1.Zone {
									Header = header,
									ZoneData = stream.ReadStructList<FlashHeader, Gen1.ZoneData>(header.Length).ToArray()
								}.Up();
							continue;
						}
					case FlashDataType.JobDetails: {
							yield return stream.ReadStruct<JobDetails>();
							continue;
						}
					case FlashDataType.ZoneAssignmentPool: {
							// Unlike Zone, this record has no older variant: the ushort values are
							// read the same way for either generation, and their count again
							// follows from header.Length.
							yield return new ZoneAssignmentPool {
								Header = header,
								ZonePools = stream.ReadValueList<FlashHeader, ushort>(header.Length).ToArray()
							};
							continue;
						}
					case FlashDataType.Keypad: {
							yield return stream.ReadStruct<Keypad>();
							continue;
						}
					case FlashDataType.PowerSupply: {
							// The four power supply types with an older variant are all chosen by
							// the same flag, while Pfc4064Conv below has a single layout.
							if (isGen2Panel)
								yield return stream.ReadStruct<PowerSupply>();
							else
								yield return stream.ReadStruct<Gen1.PowerSupply>().Up();
							continue;
						}
					case FlashDataType.Pfc6006Smp: {
							if (isGen2Panel)
								yield return stream.ReadStruct<Pfc6006SmpPowerSupply>();
							else
								yield return stream.ReadStruct<Gen1.Pfc6006SmpPowerSupply>().Up();
							continue;
						}
					case FlashDataType.Pfc6500PowerSupply: {
							if (isGen2Panel)
								yield return stream.ReadStruct<Pfc6500PowerSupply>();
							else
								yield return stream.ReadStruct<Gen1.Pfc6500PowerSupply>().Up();
							continue;
						}
					case FlashDataType.Psn1000PowerSupply: {
							if (isGen2Panel)
								yield return stream.ReadStruct<Psn1000PowerSupply>();
							else
								yield return stream.ReadStruct<Gen1.Psn1000PowerSupply>().Up();
							continue;
						}
					case FlashDataType.Pfc4064Conv: {
							yield return stream.ReadStruct<Pfc4064ConvPowerSupply>();
							continue;
						}
					case FlashDataType.Idc6Conv: {
							yield return stream.ReadStruct<Idc6ConvExpanderCard>();
							continue;
						}
					case FlashDataType.ProgrammableBoardRelay: {
							yield return stream.ReadStruct<OnBoardProgrammableRelays>();
							continue;
						}
					// Both type codes share one case, and the DataType test below tells them
					// apart.
					case FlashDataType.SlcLoop:
					case FlashDataType.Gen2SlcLoop: {
							// Secondary loops always use the newer point layout; only primary
							// loops on older panels use the older one.
							if (isGen2Panel || header.DataType == FlashDataType.Gen2SlcLoop) {
								// Object initializer assignments run in textual order, so
								// DeviceHeader is read before the points, and ToArray forces every
								// point read before the record is yielded. For example, a Length
								// equal to the device header size plus three PointData sizes gives
								// three points.
								yield return new SlcLoop {
									DeviceHeader = stream.ReadStruct<PDeviceFlashHeader>(),
									Points = Enumerable.Range(0, (header.Length - (int) StructureSize.PDeviceFlashHeader) / (int) StructureSize.PointData).Select(i => stream.ReadStruct<PointData>()).ToArray()
								};
							}
							else {
								// The device header type is the same in both generations; only the
								// point entries are sized and read as Gen1.PointData before Up()
								// converts the loop.
								yield return new Gen1.SlcLoop {
									DeviceHeader = stream.ReadStruct<PDeviceFlashHeader>(),
									Points = Enumerable.Range(0, (header.Length - (int) StructureSize.PDeviceFlashHeader) / (int) StructureSize.Gen1PointData).Select(i => stream.ReadStruct<Gen1.PointData>()).ToArray()
								}.Up();
							}
							continue;
						}
					case FlashDataType.Dialer: {
							if (isGen2Panel)
								yield return stream.ReadStruct<Dialer>();
							else
								yield return stream.ReadStruct<Gen1.Dialer>().Up();
							continue;
						}
					case FlashDataType.IPDialer: {
							if (isGen2Panel)
								yield return stream.ReadStruct<IPDialer>();
							else
								yield return stream.ReadStruct<Gen1.IPDialer>().Up();
							continue;
						}
					case FlashDataType.ClassACard: {
							yield return stream.ReadStruct<ClassACard>();
							continue;
						}
					case FlashDataType.EmailReporting: {
							yield return stream.ReadStruct<EmailReporting>();
							continue;
						}
					case FlashDataType.CrossZone: {
							yield return stream.ReadStruct<CrossZone>();
							continue;
						}
					case FlashDataType.Drv50: {
							if (isGen2Panel)
								yield return stream.ReadStruct<Drv50>();
							else
								yield return stream.ReadStruct<Gen1.Drv50>().Up();
							continue;
						}
					case FlashDataType.Led16: {
							if (isGen2Panel)
								yield return stream.ReadStruct<Led16>();
							else
								yield return stream.ReadStruct<Gen1.Led16>().Up();
							continue;
						}
					case FlashDataType.Rly5: {
							if (isGen2Panel)
								yield return stream.ReadStruct<Rly5>();
							else
								yield return stream.ReadStruct<Gen1.Rly5>().Up();
							continue;
						}
					case FlashDataType.Fcb1000: {
							yield return stream.ReadStruct<Fcb1000>();
							continue;
						}
					case FlashDataType.Nce1000: {
							yield return stream.ReadStruct<Nce1000>();
							continue;
						}
					case FlashDataType.Ncf1000: {
							yield return stream.ReadStruct<Ncf1000>();
							continue;
						}
					case FlashDataType.Spg1000: {
							yield return stream.ReadStruct<Spg1000>();
							continue;
						}
					case FlashDataType.Fib1000: {
							yield return stream.ReadStruct<Fib1000>();
							continue;
						}
					case FlashDataType.EmailReminder: {
							yield return stream.ReadStruct<EmailReminders>();
							continue;
						}
					case FlashDataType.Mc1000HostSide: {
							yield return stream.ReadStruct<Mc1000Host>();
							continue;
						}
					case FlashDataType.Mc1000ClientSide: {
							yield return stream.ReadStruct<Mc1000Client>();
							continue;
						}
					case FlashDataType.OemCodeOptions: {
							yield return stream.ReadStruct<OemCodeOptions>();
							continue;
						}
					case FlashDataType.ProgrammableEols: {
							yield return stream.ReadStruct<ProgrammableEolValues>();
							continue;
						}
					case FlashDataType.SmokeControl: {
							// 24 bytes of fixed data come before the 33-byte zone entries, e.g. a
							// length of 90 gives 2 entries.
							var count = (header.Length - 24) / (int) StructureSize.SmokeControlZoneOptions;
							// Unlike Zone, this case reads the header from the stream again
							// instead of reusing the peeked copy. The fields are read in
							// initializer order: header, flags word, reserved words, then zone
							// options.
							yield return new SmokeControl {
								Header = stream.ReadStruct<FlashHeader>(),
								SmokeControlFlags = Structure.DeserializeInt<SmokeControlFlags>(stream, typeof(ushort)),
								Reserved = Enumerable.Range(0, SmokeControl.ReservedSize).Select(i => Structure.DeserializeInt<ushort>(stream, typeof(ushort))).ToArray(),
								SmokeControlZoneOptions = Enumerable.Range(0, count).Select(i => stream.ReadStruct<SmokeControlZoneOptions>()).ToArray()
							};
							continue;
						}
					case FlashDataType.NetworkDefinition: {
							yield return stream.ReadStruct<NetworkDefinition>();
							continue;
						}
					case FlashDataType.NetworkAnnunciator: {
							yield return stream.ReadStruct<NetworkAnnunciator>();
							continue;
						}
					case FlashDataType.UserBuildingAccess: {
							yield return stream.ReadStruct<UserBuildingAccess>();
							continue;
						}
					case FlashDataType.PseudoPoint: {
							// Uses the same 31-byte header and 30-byte entry sizing as newer SLC
							// points.
							var count = (header.Length - (int) StructureSize.PDeviceFlashHeader) / (int) StructureSize.PseudoPointData;
							yield return new PseudoPoints {
								DeviceHeader = stream.ReadStruct<PDeviceFlashHeader>(),
								PseudoPointData = Enumerable.Range(0, count).Select(i => stream.ReadStruct<PseudoPointData>()).ToArray()
							};
							continue;
						}
					case FlashDataType.ZoneBuildingReference: {
							// A 6-byte header is followed by 34-byte panel references, e.g. a
							// length of 74 gives 2 references.
							var count = (header.Length - (int) StructureSize.FlashHeader) / (int) StructureSize.PanelReference;
							// The header is read again from the stream here; the peeked copy only
							// supplied Length for the count.
							yield return new ZoneBuildingReference {
								Header = stream.ReadStruct<FlashHeader>(),
								PanelReferences = Enumerable.Range(0, count).Select(i => stream.ReadStruct<PanelReference>()).ToArray()
							};
							continue;
						}
					case FlashDataType.DialerAccountPanelMask: {
							yield return stream.ReadStruct<NetworkDialerPanels>();
							continue;
						}
					case FlashDataType.IPDialerAccountPanelMask: {
							yield return stream.ReadStruct<NetworkIPDialerPanels>();
							continue;
						}
					// Because this is an iterator, the exception reaches the caller during
					// enumeration, after every earlier record has already been yielded.
					default:
						// An unknown type stops reading, since its length cannot be skipped safely
						// without knowing its layout.
						throw new InvalidOperationException(
							$"Unknown data type encountered ({header.DataType}).\n" +
							"Please obtain the latest version of this software.");
				}
			}
		}

		/// <summary>
		/// Writes a flash configuration to the specified stream.
		/// </summary>
		/// <param name="stream">Stream to write to.</param>
		/// <param name="structures">Records to write to the stream.</param>
		public static void WriteStructures(Stream stream, IEnumerable<IFlashRecord> structures) {
			// Writing assumes newer layout until a SoftwareAndVersion record selects an older
			// model, so that record should come first.
			var isGen2Panel = true;
			// The flag starts over on each call, so a sequence without a SoftwareAndVersion record
			// is written entirely in the newer layouts.
			foreach (IFlashRecord record in structures) {
				// header selects the case and, for the list-style records, is written ahead of the
				// body; its stored Length is overwritten at the end of the iteration whatever it
				// held.
				var header = record.Header;
				// start marks the record's first byte. For example, a record starting at 100 whose
				// writes end at 431 has length 331, header included, and the seek below lands at
				// 102.
				var start = stream.Position;
				switch (header.DataType) {
					case FlashDataType.SoftwareAndVersion: {
							var model = (SoftwareAndVersion) record;
							stream.WriteStruct(model);
							// The model is written before the flag is updated, so its own bytes
							// never depend on the flag; only the records after it follow the new
							// setting.
							isGen2Panel = PanelModels.Get(model.ApplicationName).IsGen2();
							break;
						}
					case FlashDataType.Ethernet: {
							stream.WriteStruct((EthernetId) record);
							break;
						}
					case FlashDataType.EmailAccount: {
							stream.WriteStruct((Email) record);
							break;
						}
					case FlashDataType.SystemOptions: {
							if (isGen2Panel)
								stream.WriteStruct((SystemOptions) record);
							else
								stream.WriteStruct(((SystemOptions) record).Down());
							break;
						}
					case FlashDataType.UserProfile: {
							stream.WriteStruct((UserProfiles) record);
							break;
						}
					case FlashDataType.Zone: {
							if (isGen2Panel) {
								// The stored header is written as is; its length is corrected
								// after the record body is written.
								stream.WriteStruct(header);
								stream.WriteStructList(((Zone) record).ZoneData);
							}
							else {
								stream.WriteStruct(header);
								// The older layout is written after converting down, so the entry
								// size, and therefore the length, can differ from the source
								// record.
								stream.WriteStructList(((Zone) record).Down().ZoneData);
							}
							break;
						}
					case FlashDataType.JobDetails: {
							stream.WriteStruct((JobDetails) record);
							break;
						}
					case FlashDataType.ZoneAssignmentPool: {
							// Same header-then-values shape as on read: the value count is not
							// stored, and a reader recovers it from the patched length.
							stream.WriteStruct(header);
							stream.WriteValueList(((ZoneAssignmentPool) record).ZonePools);
							break;
						}
					case FlashDataType.Keypad: {
							stream.WriteStruct((Keypad) record);
							break;
						}
					case FlashDataType.PowerSupply: {
							if (isGen2Panel)
								stream.WriteStruct((PowerSupply) record);
							else
								stream.WriteStruct(((PowerSupply) record).Down());
							break;
						}
					case FlashDataType.Pfc6006Smp: {
							if (isGen2Panel)
								stream.WriteStruct((Pfc6006SmpPowerSupply) record);
							else
								stream.WriteStruct(((Pfc6006SmpPowerSupply) record).Down());
							break;
						}
					case FlashDataType.Pfc6500PowerSupply: {
							if (isGen2Panel)
								stream.WriteStruct((Pfc6500PowerSupply) record);
							else
								stream.WriteStruct(((Pfc6500PowerSupply) record).Down());
							break;
						}
					case FlashDataType.Psn1000PowerSupply: {
							if (isGen2Panel)
								stream.WriteStruct((Psn1000PowerSupply) record);
							else
								stream.WriteStruct(((Psn1000PowerSupply) record).Down());
							break;
						}
					case FlashDataType.Pfc4064Conv: {
							stream.WriteStruct((Pfc4064ConvPowerSupply) record);
							break;
						}
					case FlashDataType.Idc6Conv: {
							stream.WriteStruct((Idc6ConvExpanderCard) record);
							break;
						}
					case FlashDataType.ProgrammableBoardRelay: {
							stream.WriteStruct((OnBoardProgrammableRelays) record);
							break;
						}
					case FlashDataType.SlcLoop:
					case FlashDataType.Gen2SlcLoop: {
							// This test matches the one in ReadStructures, so a loop written here
							// is read back with the same point layout.
							if (isGen2Panel || header.DataType == FlashDataType.Gen2SlcLoop) {
								stream.WriteStruct(((SlcLoop) record).DeviceHeader);
								stream.WriteStructList(((SlcLoop) record).Points);
							}
							else {
								// Both the device header and the points come from the converted
								// record, so the length patched afterwards reflects the older
								// point size.
								var down = ((SlcLoop) record).Down();
								stream.WriteStruct(down.DeviceHeader);
								stream.WriteStructList(down.Points);
							}
							break;
						}
					case FlashDataType.Dialer: {
							if (isGen2Panel)
								stream.WriteStruct((Dialer) record);
							else
								stream.WriteStruct(((Dialer) record).Down());
							break;
						}
					case FlashDataType.IPDialer: {
							if (isGen2Panel)
								stream.WriteStruct((IPDialer) record);
							else
								stream.WriteStruct(((IPDialer) record).Down());
							break;
						}
					case FlashDataType.ClassACard: {
							stream.WriteStruct((ClassACard) record);
							break;
						}
					case FlashDataType.EmailReporting: {
							stream.WriteStruct((EmailReporting) record);
							break;
						}
					case FlashDataType.CrossZone: {
							stream.WriteStruct((CrossZone) record);
							break;
						}
					case FlashDataType.Drv50: {
							if (isGen2Panel)
								stream.WriteStruct((Drv50) record);
							else
								stream.WriteStruct(((Drv50) record).Down());
							break;
						}
					case FlashDataType.Led16: {
							if (isGen2Panel)
								stream.WriteStruct((Led16) record);
							else
								stream.WriteStruct(((Led16) record).Down());
							break;
						}
					case FlashDataType.Rly5: {
							if (isGen2Panel)
								stream.WriteStruct((Rly5) record);
							else
								stream.WriteStruct(((Rly5) record).Down());
							break;
						}
					case FlashDataType.Fcb1000: {
							stream.WriteStruct((Fcb1000) record);
							break;
						}
					case FlashDataType.Nce1000: {
							stream.WriteStruct((Nce1000) record);
							break;
						}
					case FlashDataType.Ncf1000: {
							stream.WriteStruct((Ncf1000) record);
							break;
						}
					case FlashDataType.Spg1000: {
							stream.WriteStruct((Spg1000) record);
							break;
						}
					case FlashDataType.Fib1000: {
							stream.WriteStruct((Fib1000) record);
							break;
						}
					case FlashDataType.EmailReminder: {
							stream.WriteStruct((EmailReminders) record);
							break;
						}
					case FlashDataType.Mc1000HostSide: {
							stream.WriteStruct((Mc1000Host) record);
							break;
						}
					case FlashDataType.Mc1000ClientSide: {
							stream.WriteStruct((Mc1000Client) record);
							break;
						}
					case FlashDataType.OemCodeOptions: {
							stream.WriteStruct((OemCodeOptions) record);
							break;
						}
					case FlashDataType.ProgrammableEols: {
							stream.WriteStruct((ProgrammableEolValues) record);
							break;
						}
					case FlashDataType.SmokeControl: {
							stream.WriteStruct(header);
							// Written as a ushort to match the DeserializeInt call with
							// typeof(ushort) that reads SmokeControlFlags.
							Structure.SerializeInt(stream, ((SmokeControl) record).SmokeControlFlags, typeof(ushort));
							// Reading always takes SmokeControl.ReservedSize words here, so a
							// Reserved array of any other length would shift the zone options when
							// the record is read back.
							stream.WriteValueList(((SmokeControl) record).Reserved);
							stream.WriteStructList(((SmokeControl) record).SmokeControlZoneOptions);
							break;
						}
					case FlashDataType.NetworkDefinition: {
							stream.WriteStruct((NetworkDefinition) record);
							break;
						}
					case FlashDataType.NetworkAnnunciator: {
							stream.WriteStruct((NetworkAnnunciator) record);
							break;
						}
					case FlashDataType.UserBuildingAccess: {
							stream.WriteStruct((UserBuildingAccess) record);
							break;
						}
					case FlashDataType.PseudoPoint: {
							// The device header is written in place of a separate FlashHeader, as
							// on read; the patch below overwrites bytes 2 and 3 of whatever was
							// written first.
							stream.WriteStruct(((PseudoPoints) record).DeviceHeader);
							stream.WriteStructList(((PseudoPoints) record).PseudoPointData);
							break;
						}
					case FlashDataType.ZoneBuildingReference: {
							stream.WriteStruct(header);
							stream.WriteStructList(((ZoneBuildingReference) record).PanelReferences);
							break;
						}
					case FlashDataType.DialerAccountPanelMask: {
							stream.WriteStruct((NetworkDialerPanels) record);
							break;
						}
					case FlashDataType.IPDialerAccountPanelMask: {
							stream.WriteStruct((NetworkIPDialerPanels) record);
							break;
						}
					default:
						// Records already written stay in the stream when this throws; nothing of
						// the unknown record has been written yet.
						throw new InvalidOperationException(
							$"Unknown data type encountered ({header.DataType}).\n" +
							"Please obtain the latest version of this software.");
				}
				// Rewrite the flash header with updated length
				var length = (int) (stream.Position - start);
				// Moves back to two bytes after the record start, the position of the length field
				// within the header.
				stream.Seek(-(length - 2), SeekOrigin.Current);
				// The length is stored low byte first, e.g. 331 is written as 4B 01.
				stream.WriteByte((byte) (length >> 0 & 0xff));
				// Only the low 16 bits of the length are stored, so a record longer than 65535
				// bytes cannot be represented in this field.
				stream.WriteByte((byte) (length >> 8 & 0xff));
				// Returns to the end so the next record is appended after this one.
				stream.Seek(0, SeekOrigin.End);
			}
		}
	}
}
