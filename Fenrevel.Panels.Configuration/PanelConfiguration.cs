/*
 * Holds the flash records of one panel, grouped into lists keyed by each record's runtime type
 * name, and exposes them as a mutable collection. The constructor loads the records and derives
 * the panel model from the SoftwareAndVersion record. From the network, system option and building
 * access records it then works out the users allowed on this panel. Model, IsGen2 and AllowedUsers
 * are computed once there, so later Add, Remove or Clear calls do not change them.
 */
using Fenrevel.Panels.Configuration.PanelFlash;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Fenrevel.Panels.Configuration
{
   /// <summary>
   /// Represents a modeled APP FIFO.bin file.
   /// </summary>
   public sealed class PanelConfiguration : ICollection<IFlashRecord>
   {
      /// <summary>
      /// Records of one exact runtime type share a list in insertion order, and duplicates are
      /// kept.
      /// </summary>
      private readonly Dictionary<string, List<IFlashRecord>> _structures = new Dictionary<string, List<IFlashRecord>>();

      public PanelConfiguration(IEnumerable<IFlashRecord> structures)
      {
         // Records must be stored before the lookups below, and a missing SoftwareAndVersion
         // record makes the next line fail with a null reference.
         AddRange(structures);
         Model = PanelModels.Get(GetStruct<SoftwareAndVersion>().ApplicationName);
         IsGen2 = Model.IsGen2();
         AllowedUsers = GetAllowedUsers();
      }

      /// <summary>
      /// Gets a value indicating whether the represented firmware is a second-generation PFC firmware.
      /// </summary>
      public bool IsGen2 { get; }

      /// <summary>
      /// Gets the panel model.
      /// </summary>
      public PanelModel Model { get; }

      /// <summary>
      /// Gets a value indicating whether the collection is read-only.
      /// </summary>
      public bool IsReadOnly => false;

      /// <summary>
      /// Gets the number of stored records.
      /// </summary>
      public int Count => Structures.ToList().Count;

      /// <summary>
      /// Gets the allowed users.
      /// </summary>
      public ICollection<UserProfile> AllowedUsers { get; }

      /// <summary>
      /// Gets the set of structures.
      /// </summary>
      public IEnumerable<IFlashRecord> Structures => _structures.SelectMany(kv => kv.Value);

      /// <summary>
      /// Gets the stored structure of the specified type.
      /// </summary>
      /// <typeparam name="T">The type of the structure.</typeparam>
      public T GetStruct<T>()
         where T : class, IFlashRecord
      {
         return GetStructList<T>().FirstOrDefault();
      }

      /// <summary>
      /// Gets the structures of the specified type.
      /// </summary>
      /// <typeparam name="T">The type of the structure.</typeparam>
      public IEnumerable<T> GetStructList<T>()
         where T : class, IFlashRecord
      {
         // Matches the exact runtime type name, so a record whose type derives from T is not
         // returned; an absent type gives an empty sequence.
         return _structures.GetValueOrDefault(typeof(T).FullName)?.Cast<T>() ?? Enumerable.Empty<T>();
      }

      /// <inheritdoc />
      public void Add(IFlashRecord item)
      {
         string key = GetKey(item);
         if (_structures.TryGetValue(key, out List<IFlashRecord> s))
         {
            s.Add(item);
         }
         else
         {
            _structures.Add(key, new List<IFlashRecord>()
            {
               item
            });
         }
      }

      /// <inheritdoc />
      public void Clear()
      {
         _structures.Clear();
      }

      /// <inheritdoc />
      public bool Contains(IFlashRecord item)
      {
         return _structures.GetValueOrDefault(GetKey(item))?.Contains(item) ?? false;
      }

      /// <inheritdoc />
      public void CopyTo(IFlashRecord[] array, int arrayIndex)
      {
         if (array == null)
            throw new ArgumentNullException(nameof(array));
         if (arrayIndex < 0)
            throw new ArgumentOutOfRangeException(nameof(arrayIndex));

         // There is no room check, so if arrayIndex plus Count exceeds the array length, the write
         // past its end throws IndexOutOfRangeException after the earlier items were copied.
         foreach (IFlashRecord record in this)
         {
            array[arrayIndex++] = record;
         }
      }

      /// <inheritdoc />
      public bool Remove(IFlashRecord item)
      {
         // Removes only the first equal record; an emptied list stays in the map but contributes
         // nothing to enumeration.
         return _structures.GetValueOrDefault(GetKey(item))?.Remove(item) ?? false;
      }

      private void AddRange(IEnumerable<IFlashRecord> structures)
      {
         structures.ForEach(Add);
      }

      private ICollection<UserProfile> GetAllowedUsers()
      {
         var networkDef = GetStruct<NetworkDefinition>();
         var allUsers = GetStruct<UserProfiles>()?.Profiles ?? Array.Empty<UserProfile>();

         // Without a network definition every stored profile is allowed.
         if (networkDef == null)
         {
            return allUsers;
         }

         // PanelId is a 1-based index into the network's panel list, and a missing SystemOptions
         // record gives 0, which yields no allowed users.
         byte panelId = GetStruct<SystemOptions>()?.PanelId ?? 0;
         if (panelId < 1 || networkDef.Panels == null || panelId > networkDef.Panels.Count())
         {
            return new List<UserProfile>();
         }
         byte building = networkDef.Panels[panelId - 1].BuildingAssignment;

         var toReturn = new List<UserProfile>();
         for (int i = 0; i < allUsers.Length; i++)
         {
            // BuildingAssignment is shifted to a 0-based bit index, so 0 allows nobody; user index
            // i is user number i + 1.
            if (UserIsAssignedToBuilding(building - 1, i + 1))
            {
               toReturn.Add(allUsers[i]);
            }
         }
         return toReturn;
      }

      private bool UserIsAssignedToBuilding(int buildingId, int userId)
      {
         if (buildingId < 0)
         {
            return false;
         }

         var maps = GetStruct<UserBuildingAccess>()?.BuildingMaps;
         if (maps == null || userId < 1 || userId > maps.Count())
         {
            return false;
         }

         var building = maps[userId - 1].BuildingAssignments;
         // Each user's assignments form a bitmask with eight buildings per byte: for
         // BuildingAssignment 10, buildingId 9 checks byte 1 with mask 1 << 1 = 0x02.
         return building != null && buildingId / 8 < building.Count() && (building[buildingId / 8] & (1 << (buildingId % 8))) != 0;
      }

      private static string GetKey(IFlashRecord item)
      {
         return item.GetType().FullName;
      }

      /// <inheritdoc />
      public IEnumerator<IFlashRecord> GetEnumerator()
      {
         return Structures.GetEnumerator();
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return GetEnumerator();
      }
   }
}
