/*
 * Request contracts: IRequestBase carries a uri and a transaction id, IRequest adds an expiration
 * and setters for a response body or an error, and IRequestQueue finds requests by transaction id
 * to deliver results or RoutingState errors.
 */
using Fenrevel.Network.Native;
using System;

namespace Fenrevel.RennoVex.ClientProtocol
{
    public interface IRequestBase
    {
        ObjectUri Uri { get; }
        uint TransactionId { get; }
    }

    internal interface IRequest : IRequestBase
    {
        DateTime Expiration { get; }
        void SetResponseBody(object response);
        void SetResponseError(RoutingState error);
    }

    internal interface IRequestQueue
    {
        void SetResponse(uint tid, object result);
        void SetError(uint tid, RoutingState state);
        IRequest GetRequest(uint tid);
    }
}
