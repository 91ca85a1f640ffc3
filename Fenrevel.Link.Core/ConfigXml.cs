namespace Fenrevel.Link.Core
{
   using System.Collections.Generic;
   using System.Diagnostics.CodeAnalysis;
   using System.IO;
   using System.Xml.Linq;
   using Fenrevel.Core.Files;
   using Fenrevel.RennoVex.Wpf.Controls;

   /// <summary>
   /// Represents the XML configuration file.
   /// </summary>
   public sealed class ConfigXml : IConfigXml
   {
      #region Fields

      /// <summary>
      /// Both the empty file and saved files use this root element.
      /// </summary>
      private const string RootElementName = "link";
      private readonly IFileSystemFile _configXml;

      #endregion Fields

      private object Lock { get; } = new object();

      #region Construction

      /// <summary>
      /// Initializes a new instance of the <see cref="ConfigXml"/> class.
      /// </summary>
      /// <param name="configXml">The XML file to manage.</param>
      public ConfigXml(IFileSystemFile configXml)
      {
         _configXml = configXml;
      }

      #endregion Construction

      #region IConfigXml Members

      /// <summary>
      /// Loads the configuration.
      /// </summary>
      /// <returns>An XML document capturing the configuration.</returns>
      [SuppressMessage("Reliability", "CA2000:Dispose objects before losing scope", Justification = "Required for connecting to saved config")]
      public XDocument Load()
      {
         XDocument document = null;
         if (_configXml.Exists)
         {
            // Reads and saves are serialized within the instance.
            lock (Lock)
            {
               while (true)
               {
                  Stream stream = null;
                  try
                  {
                     // Opened with ReadWrite sharing, so a reader does not block another process
                     // writing the file.
                     stream = new FileStream(_configXml.FullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                     using var reader = new StreamReader(stream);
                     document = XDocument.Load(reader);
                     break;
                  }
                  finally
                  {
                     stream?.Dispose();
                  }
               }
            }
         }
         else
         {
            // A missing file is created on disk with an empty root, so later loads find it.
            document = CreateEmptyXml();
         }

         return document;
      }

      /// <summary>
      /// Saves the configuration.
      /// </summary>
      /// <param name="link">The link settings element.</param>
      /// <param name="panels">The panels element containing all the panel configurations.</param>
      public void Save(XElement link, IEnumerable<XElement> panels)
      {
         // Any failure, whatever its cause, is reported as access denied, and nothing is thrown to
         // the caller.
         try
         {
            lock (Lock)
            {
               CreateXmlDocument(link, panels).Save(_configXml.FullPath);
            }
         }
         catch
         {
            Prompt.Show($"Failed to write file. Access to {_configXml.FullPath} was denied", "Error");
         }
      }

      /// <summary>
      /// Creates the XML document based on the specified parameters.
      /// </summary>
      /// <param name="link">The link.</param>
      /// <param name="panels">The panels.</param>
      /// <returns>XDocument.</returns>
      public static XDocument CreateXmlDocument(XElement link, IEnumerable<XElement> panels)
      {
         // The link element comes first, followed by the panels in the order given.
         return new XDocument(new XElement(RootElementName, link, panels));
      }

      #endregion IConfigXml Members

      #region Methods

      private XDocument CreateEmptyXml()
      {
         var document = new XDocument(new XElement(RootElementName));
         // Saving here can throw, for example when the folder cannot be written.
         document.Save(_configXml.FullPath);

         return document;
      }

      #endregion Methods
   }
}
