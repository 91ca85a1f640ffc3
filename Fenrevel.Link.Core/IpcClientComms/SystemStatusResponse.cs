/*
 * Turns a Status reply into device statuses for the error cache: one response for the link's own
 * attributes, followed by one per panel element. Link attributes named alternateHostname or ending
 * in Trouble become statuses addressed "1", the link view model's Id. Each panel yields a
 * connectionTrouble status keyed by its address attribute.
 */
namespace Fenrevel.Link.Core.IpcClientComms
{
   using System;
   using System.Collections.Generic;
   using System.Globalization;
   using System.Linq;
   using System.Xml.Linq;

   /// <summary>
   /// Maps IPC status messages to <see cref="DeviceStatusResponse"/> instances.
   /// </summary>
   public static class SystemStatusResponse
   {
      /// <summary>
      /// Parses the specified status message.
      /// </summary>
      /// <param name="responseXml">The status message.</param>
      /// <returns>The relevant response.</returns>
      public static IEnumerable<DeviceStatusResponse> Parse(XDocument responseXml)
      {
         var responses = new List<DeviceStatusResponse>
         {
            new DeviceStatusResponse(GetLinkResponse(responseXml)),
         };
         responses.AddRange(GetPanelResponses(responseXml).Select((r) => new DeviceStatusResponse(r)));

         return responses;
      }

      private static IEnumerable<DeviceStatus> GetLinkResponse(XDocument responseXml)
      {
         var link = responseXml.Descendants(MessageXml.LinkAttributes.Name)?.FirstOrDefault();
         if (link == null)
         {
            // With no link element the first response still exists but holds no statuses.
            return Enumerable.Empty<DeviceStatus>();
         }

         // Only alternateHostname is non-trouble, so ErrorCache treats it as hostname information;
         // e.g. alternateHostname="hostA" configurationTrouble="" give
         // ("1","alternateHostname",false,"hostA") and ("1","configurationTrouble",true,""), and
         // the latter's empty message marks it removed.
         return link.Attributes()
            .Where((a) => a.Name == MessageXml.LinkAttributes.AlternateHostname || a.Name.LocalName.EndsWith("Trouble", true, CultureInfo.InvariantCulture))
            .Select((a) => new DeviceStatus(1.ToStringInvariant(), a.Name.LocalName, a.Name != MessageXml.LinkAttributes.AlternateHostname, a.Value));
      }

      private static IEnumerable<DeviceStatus> GetPanelResponses(XDocument responseXml)
      {
         // A panel missing its connectionTrouble attribute gets a null message; Descendants finds
         // panel elements at any depth.
         return responseXml.Descendants(MessageXml.PanelAttributes.Name)
            .Select((panel) => new DeviceStatus(panel.Attribute(MessageXml.Address)?.Value, MessageXml.ConnectionTrouble, true, panel.Attribute(MessageXml.ConnectionTrouble)?.Value));
      }

      private static class MessageXml
      {
         public static class LinkAttributes
         {
            public const string Name = "link";
            public const string AlternateHostname = "alternateHostname";
         }

         public static class PanelAttributes
         {
            public const string Name = "panel";
         }

         public const string ConfigurationTrouble = "configurationTrouble";
         public const string ConnectionTrouble = "connectionTrouble";
         public const string Address = "address";
      }
   }
}
