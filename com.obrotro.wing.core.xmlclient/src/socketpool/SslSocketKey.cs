/*
 * Identifies pooled SSL sockets by host, port and connection model, so sockets for the same
 * endpoint but a different model fall under separate keys.
 */
using System;

namespace com.obrotro.wing.core.xmlclient.socketpool
{
    public class SslSocketKey : SocketKey
    {
        public sdk.security.ssl.ConnectionModel model;

        private bool doneHash;
        private int hash;

        public SslSocketKey(String host, int port, sdk.security.ssl.ConnectionModel model)
            : base(host, port)
        {
            doneHash = false;
            this.model = model;
        }

        public override bool Equals(Object key)
        {
            if (key is SslSocketKey)
            {
                SslSocketKey other = (SslSocketKey)key;
                // All three fields must match, and model is compared with its own Equals.
                if (com.ms.vjsharp.lang.StringImpl.equals(host, other.host)
                        && port == other.port && model.Equals(other.model))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The hash is computed once from host and port only and then cached, so host and port must
        /// not change after first use; keys that differ only in model share a hash and are told
        /// apart by Equals.
        /// </summary>
        public override int GetHashCode()
        {
            if (doneHash == false)
            {
                doneHash = true;
                hash = com.ms.vjsharp.lang.StringImpl.hashCode(host) ^ port;
            }
            return hash;
        }

        public override String ToString()
        {
            return "Key(" + host + ":" + port + ", model=" + model + ")";
        }
    }
}
