/*
 * Abstract base for a proxy used by an HTTPRequest. It holds the proxy address and optional
 * credentials, and subclasses decide how a stream is connected through it and which request path
 * is sent.
 */
using System;

using BestHTTP.Extensions;
using BestHTTP.Authentication;

namespace BestHTTP
{
    /// <summary>
    /// Represents a proxy to use with a HTTPRequest.
    /// </summary>
    public abstract class Proxy
    {
        public Uri Address { get; set; }

        public Credentials Credentials { get; set; }

        internal Proxy(Uri address, Credentials credentials)
        {
            this.Address = address;
            this.Credentials = credentials;
        }

        internal abstract void Connect(System.IO.Stream stream, HTTPRequest request);
        internal abstract string GetRequestPath(Uri uri);
    }
}
