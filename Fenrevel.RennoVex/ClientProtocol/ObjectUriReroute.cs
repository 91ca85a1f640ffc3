/*
 * Translates URIs between network form, which has a fixed local URI as prefix, and local form,
 * which does not.
 */
using System;
using System.Linq;
using Fenrevel.Network.Native;

namespace Fenrevel.RennoVex.ClientProtocol
{
    internal sealed class ObjectUriReroute
    {
        private readonly ObjectUri _localUri;

        public ObjectUriReroute(ObjectUri local)
        {
            _localUri = local;
        }

        public ObjectUri ToLocal(ObjectUri networkUri)
        {
            // The local URI itself and any URI outside it pass through unchanged; otherwise the
            // leading characters matching the local URI's string are cut off.
            if(_localUri.Equals(networkUri) || _localUri.IsAncestorOf(networkUri) == false)
            {
                return networkUri;
            }

            return ObjectUri.Create(networkUri.ToString().Substring(_localUri.ToString().Length));
        }

        public ObjectUri ToNetwork(ObjectUri localUri)
        {
            if(localUri.Equals(_localUri) || localUri.IsAncestorOf(_localUri))
            {
                return localUri;
            }

            return _localUri.Append(localUri.ToString());
        }
    }
}
