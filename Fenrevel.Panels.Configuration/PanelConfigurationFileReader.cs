/*
 * Parses a file made of consecutive blocks, each a little-endian 32-bit length followed by that
 * many bytes of flash records, into one PanelConfiguration per block. The stream must support
 * Length and Position, and file input is first read fully into memory.
 */
using Fenrevel.Panels.Configuration.PanelFlash;

using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Fenrevel.Panels.Configuration
{
   /// <summary>
   /// Provides APP FIFO.bin file file reading services.
   /// </summary>
   public sealed class PanelConfigurationFileReader : IPanelConfigurationFileReader
   {
      /// <inheritdoc />
      public PanelConfigurationFile ReadFromStream(Stream stream)
      {
         return Read(stream);
      }

      /// <inheritdoc />
      public PanelConfigurationFile ReadFromFileSystemFile(string filePath)
      {
         using (var stream = new MemoryStream(File.ReadAllBytes(filePath)))
         {
            return Read(stream);
         }
      }

      private static PanelConfigurationFile Read(Stream stream)
      {
         var configurations = new List<PanelConfiguration>();

         using (var binary = new BinaryReader(stream, Encoding.ASCII, true))
         {
            // Stops once four or fewer bytes remain, so a trailing bare length prefix is ignored.
            while (stream.Length - stream.Position > 4)
            {
               var panelDataLength = binary.ReadUInt32();
               // A length exceeding the remaining bytes skips only the prefix, and reading resumes
               // at the next four bytes.
               if (panelDataLength <= stream.Length - stream.Position)
               {
                  var panelData = new byte[panelDataLength];
                  stream.Read(panelData, 0, panelData.Length);

                  using (var panelMs = new MemoryStream(panelData))
                  {
                     // ToList parses the whole block before panelMs is disposed.
                     configurations.Add(new PanelConfiguration(FlashSerializer.ReadStructures(panelMs).ToList()));
                  };
               }
            }
         }

         return new PanelConfigurationFile(configurations);
      }
   }
}
