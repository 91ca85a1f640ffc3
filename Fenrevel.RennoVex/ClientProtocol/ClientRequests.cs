/*
 * Keeps every pending request in a dictionary keyed by the transaction id that its send callback
 * returns, and hands back a task that completes when that entry is taken out again. A reply or
 * error by transaction id removes the entry and completes it. A timed poll fails expired entries
 * with TimedOut, and disposal fails all of them.
 */
using Fenrevel.Core.App;
using Fenrevel.Network.Native;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Fenrevel.RennoVex.ClientProtocol
{
    /// <summary>
    /// Implements <see cref="IRequestQueue"/>.
    /// </summary>
    internal sealed class ClientRequests : IRequestQueue, IDisposable
    {
        private readonly IDisposable _expiredPoll;
        /// <summary>
        /// Every access goes through a lock on this dictionary, since the poll, the reply setters
        /// and AddAsync can run at the same time.
        /// </summary>
        private readonly Dictionary<uint, IRequest> _requests = new Dictionary<uint, IRequest>();
        private bool _isDisposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientRequests"/> class.
        /// </summary>
        public ClientRequests()
        {
            // An entry past its expiration still waits until the next pass of this poll, so it can
            // fail somewhat later than its timeout.
            _expiredPoll = Poll.Create(() => Clear(r => r.Expiration < DateTime.Now), 5000);
        }

        /// <summary>
        /// Adds the request asynchronously.
        /// </summary>
        public Task<Response<T>> AddAsync<T>(ObjectUri uri, Func<uint> requestTid, int timeout = 30000)
        {
            // After disposal the send callback is not invoked, so nothing is sent and the caller
            // gets an immediate TimedOut response.
            if (_isDisposed)
            {
                return GetDefaultAsync<T>(uri);
            }

            var completion = new TaskCompletionSource<Response<T>>();
            bool ok;
            Request<T> request;

            lock (_requests)
            {
                // The send callback runs inside the lock, so a reply for its id cannot look up the
                // dictionary before the entry is added.
                request = new Request<T>(requestTid(), uri, completion, DateTime.Now.AddMilliseconds(timeout));
                ok = _requests.TryAdd(request.TransactionId, request);
            }

            // On a duplicate id the earlier entry stays in place, and only this new request fails
            // with DuplicateTid.
            if (ok == false)
            {
                request.SetResponseError(RoutingState.DuplicateTid);
            }

            return completion.Task;
        }

        /// <summary>
        /// Gets the request.
        /// </summary>
        public IRequest GetRequest(uint tid)
        {
            lock (_requests)
            {
                return _requests.GetValueOrDefault(tid);
            }
        }

        /// <summary>
        /// Sets the response.
        /// </summary>
        public void SetResponse(uint tid, object result)
        {
            // Popping means a transaction id completes at most once; an unknown or already
            // finished id is ignored.
            Pop(tid)?.SetResponseBody(result);
        }

        /// <summary>
        /// Sets the error.
        /// </summary>
        public void SetError(uint tid, RoutingState state)
        {
            Pop(tid)?.SetResponseError(state);
        }

        /// <summary>
        /// Disposes the queue.
        /// </summary>
        public void Dispose()
        {
            _expiredPoll.Dispose();
            _isDisposed = true;
            Clear();
        }

        /// <summary>
        /// Clear the specified predicate.
        /// </summary>
        /// <param name="predicate">The predicate.</param>
        private void Clear(Func<IRequest, bool> predicate = null)
        {
            var clear = predicate ?? (r => true);
            IEnumerable<IRequest> removed;

            lock (_requests)
            {
                removed = _requests.Values.Where(clear).ToList();
                removed.ForEach(request => _requests.Remove(request.TransactionId));
            }

            // Removed requests are completed only after the lock is released.
            removed.ForEach(i => i.SetResponseError(RoutingState.TimedOut));
        }

        /// <summary>
        /// Pops the specified request.
        /// </summary>
        private IRequest Pop(uint tid)
        {
            lock (_requests)
            {
                return _requests.Pop(tid);
            }
        }

        /// <summary>
        /// The transaction id is 0 because nothing was sent.
        /// </summary>
        public static Task<Response<T>> GetDefaultAsync<T>(ObjectUri uri)
        {
            //Always fail if disposed
            return Task.FromResult(new Response<T>(RoutingState.TimedOut, new RequestBase(0, uri)));
        }
    }
}
