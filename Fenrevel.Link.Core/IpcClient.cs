/*
 * Talks to a Fenrevel program through an IpcComClient. Start hooks incoming messages and begins
 * two polls: one services the client and one sends a Status request, while the public methods
 * write other XML requests. Replies arrive in OnMessage, which reads the method attribute of the
 * first response element and then either merges statuses into the shared ErrorCache or raises one
 * of the three events. Writes and servicing share one static lock, so they never overlap, even
 * across instances. Dispose stops both polls before it detaches and disposes the client.
 */
namespace Fenrevel.Link.Core
{
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using System.Threading;
   using System.Windows;
   using System.Xml.Linq;
   using Fenrevel.Core.App;
   using Fenrevel.Link.Core.IpcClientComms;
   using Fenrevel.Link.Core.Xml;
   using Fenrevel.Native;
   using static Fenrevel.Link.Core.IpcClient;

   /// <summary>
   /// Inter-process communiation client. This instance manages and polls a Fenrevel program's IPC mechanism.
   /// </summary>
   public sealed class IpcClient : IIpcClient
   {
      #region IIpcClient Members

      /// <inheritdoc />
      public event EventHandler RecipientsCleared;

      /// <inheritdoc />
      public event EventHandler<ClientRecipientsResponse> ClientRecipientsReceived;

      /// <inheritdoc />
      public event EventHandler<ConfigurationMapResponse> ConfigurationRequestReceived;

      #endregion IIpcClient Members

      #region Methods

      /// <inheritdoc cref="Poll"/>
      public void Start()
      {
         // Hooked before either poll starts, so no message delivered by the first service call
         // goes unhandled.
         _client.Message += OnMessage;
         _servicePoll = Poll.Create(() =>
         {
            // Same lock as Write, so a request is never written while the client is being
            // serviced.
            lock (Lock)
            {
               _client.Service();
            }
         }, 500);
         // Status is polled on twice the service interval, and each reply replaces the error
         // cache's contents through Merge.
         _statusPoll = Poll.Create(RequestStatus, 1000);
      }

      /// <inheritdoc />
      public void Dispose()
      {
         // The polls stop first so that neither callback runs against a client that is being
         // disposed.
         _servicePoll?.Dispose();
         _statusPoll?.Dispose();
         _client.Message -= OnMessage;
         _client?.Dispose();
      }

      /// <inheritdoc />
      public void RequestClients()
      {
         Write("<request method=\"Recipients\" />");
      }

      /// <inheritdoc />
      public void ClearRecipients(IEnumerable<ClientRecipient> recipients)
      {
         // Each recipient is addressed by instance number when it has a non-empty one, and
         // otherwise by IP address; for example InstanceNumber "3" gives <recipient instance="3"
         // />.
         var recipientElements = recipients.Select((r) =>
         {
            var element = new XElement("recipient");
            var isInstance = !r.InstanceNumber.IsNullOrEmpty();
            element.SetAttributeValue(isInstance ? "instance" : "address", isInstance ? r.InstanceNumber : r.IPAddress);
            return element;
         }).ToList();

         var clearRequest = new XElement("request", recipientElements);
         // The recipient elements become children of a request whose method attribute is
         // ClearRecipients, and the reply later raises RecipientsCleared.
         clearRequest.SetAttributeValue(Message.Methods.Name, Message.Methods.ClearRecipients);
         Write(new XDocument(clearRequest).ToString());
      }

      /// <inheritdoc />
      public void RequestConfigurationMap()
      {
         Write("<request method=\"ConfigurationMap\" />");
      }

      private void RequestStatus()
      {
         Write("<request method=\"Status\" />");
      }

      private void Write(string xmlContent)
      {
         lock (Lock)
         {
            _client?.Write(xmlContent);
         }
      }

      private void OnMessage(object sender, IpcComClient.MessageEventArgs e)
      {
         var messageXml = XDocument.Parse(e.Message);
         // A message with no response element or no method attribute yields an empty method, which
         // matches no case and is ignored.
         var response = messageXml.Descendants(Message.Response)?.FirstOrDefault();
         var method = response?.Attribute(Message.Methods.Name)?.Value ?? string.Empty;
         switch (method)
         {
            case Message.Methods.Status:
               // Merge changes device view models and raises collection-changed events, so it is
               // handed to Application.Current.OnIdle instead of running in the message callback.
               Application.Current.OnIdle(() => _errorCache.Merge(SystemStatusResponse.Parse(messageXml).SelectMany((s) => s.Statuses)));
               break;
            case Message.Methods.Recipients:
               ClientRecipientsReceived?.Invoke(this, new ClientRecipientsResponse(messageXml));
               break;
            case Message.Methods.ClearRecipients:
               RecipientsCleared?.Invoke(this, EventArgs.Empty);
               break;
            // The save outcome is carried by the method attribute itself; the response element's
            // text is passed on with the matching success flag.
            case Message.ConfigurationMapRequest.SaveSuccess:
               ConfigurationRequestReceived?.Invoke(this, new ConfigurationMapResponse(messageXml.Descendants(Message.Response)?.FirstOrDefault()?.Value, success: true));
               break;
            case Message.ConfigurationMapRequest.SaveFailure:
               ConfigurationRequestReceived?.Invoke(this, new ConfigurationMapResponse(messageXml.Descendants(Message.Response)?.FirstOrDefault()?.Value, success: false));
               break;
         }
      }

      #endregion Methods

      #region Fields

      private static readonly object Lock = new object();
      private readonly ErrorCache _errorCache;
      private readonly IpcComClient _client;
      private IDisposable _servicePoll;
      private IDisposable _statusPoll;

      #endregion Fields

      #region Construction

      /// <summary>
      /// Initializes a new instance of the <see cref="IpcClient"/> class.
      /// </summary>
      /// <param name="type">The type of product.</param>
      public IpcClient(ProductType type, ErrorCache errorCache)
      {
         _errorCache = errorCache;
         _client = new IpcComClient(type);
      }

      #endregion Construction

      #region Message Xml Strings

      private static class Message
      {
         public const string Request = "request";
         public const string Response = "response";

         public static class Methods
         {
            public const string Name = "method";
            public const string Status = "Status";
            public const string Recipients = "Recipients";
            public const string ClearRecipients = "ClearRecipients";
            public const string ConfigurationMap = "ConfigurationMap";
         }

         public static class ConfigurationMapRequest
         {
            public const string Name = "path";
            public const string SaveSuccess = "ConfigurationSaved";
            public const string SaveFailure = "ConfigurationSaveFailed";
         }
      }

      #endregion Message Xml Strings
   }
}
