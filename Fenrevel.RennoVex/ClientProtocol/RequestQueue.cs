using System;
using Fenrevel.Network.Native;
using System.Threading.Tasks;

namespace Fenrevel.RennoVex.ClientProtocol
{
    internal class RequestBase : IRequestBase
    {
        public RequestBase(uint transactionId, ObjectUri uri)
        {
            TransactionId = transactionId;
            Uri = uri;
        }

        public ObjectUri Uri { get; }

        public uint TransactionId { get; }
    }

    /// <summary>
    /// A request completes its task exactly once, and only through the queue, which removes it
    /// before setting a body or an error.
    /// </summary>
    internal sealed class Request<T> : RequestBase, IRequest
    {
        private readonly TaskCompletionSource<Response<T>> _completion;

        public Request(uint transactionId, ObjectUri uri, TaskCompletionSource<Response<T>> completion, DateTime expiration) : base(transactionId, uri)
        {
            _completion = completion;
            Expiration = expiration;
        }

        public DateTime Expiration { get; }

        void IRequest.SetResponseBody(object response)
        {
            try
            {
                // A body of the wrong type becomes a Failed response instead of an exception for
                // the caller.
                var value = (T)response;
                SetResponse(new Response<T>(value, this));
            }
            catch (InvalidCastException)
            {
                SetResponseError(RoutingState.Failed);
            }
        }

        public void SetResponseError(RoutingState error)
        {
            SetResponse(new Response<T>(error, this));
        }

        private void SetResponse(Response<T> response)
        {
            // The result is set on a thread-pool thread, so continuations of callers never run on
            // the comms thread or inside the lock.
            Task.Run(() => _completion.SetResult(response));
        }
    }

    /// <summary>
    /// Represents a comms response.
    /// </summary>
    /// <typeparam name="T">The type of the response body.</typeparam>
    public sealed class Response<T>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Response{T}"/> class.
        /// </summary>
        /// <param name="body">The body.</param>
        /// <param name="request">The request.</param>
        public Response(T body, IRequestBase request)
        {
            Body = body;
            Request = request;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Response{T}"/> class.
        /// </summary>
        /// <param name="error">The error.</param>
        /// <param name="request">The request.</param>
        public Response(RoutingState error, IRequestBase request)
        {
            Error = error;
            Request = request;
        }

        /// <summary>
        /// Gets the request that started the response.
        /// </summary>
        public IRequestBase Request { get; }

        /// <summary>
        /// Gets the response value.
        /// </summary>
        public T Body { get; }

        /// <summary>
        /// Gets the response error.
        /// </summary>
        public RoutingState? Error { get; }

        /// <summary>
        /// Indicates the response was successful.
        /// </summary>
        public bool IsSuccess => Error == null;
    }
}
