using System;
using System.Text;
using System.Net;
using System.Collections.Generic;

namespace BelvoVik.Tac.ClientServices.Shared
{
    /// <summary>
    /// Provides an interface around a serializable HTTP request
    /// </summary>
    public interface IHttpRequest : ICustomInvoke
    {
        /// <summary>
        /// Returns whether this HTTP Request has a request body
        /// </summary>
        bool HasRequestBody { get; }

        /// <summary>
        /// Returns the length of the content body as provided in the
        /// Content-Length header. Content-Length must be provided in the
        /// HTTP request headers in order for this value to be available.
        /// </summary>        
        long ContentLength { get; }

        /// <summary>
        /// Returns the request's HTTP body as bytes if available. Check
        /// 'HasRequestBody' to check for presence of request body first.
        /// 
        /// Note Content-Length must be provided in the HTTP request 
        /// headers and should match the length of body data returned.
        /// </summary>
        byte[] Body { get; }

        /// <summary>
        /// The Http Content Encoding as parsed. If not present the default
        /// encoding is UTF8.
        /// </summary>
        Encoding ContentEncoding { get; }

        /// <summary>
        /// Whether Secure communcation is used - HTTPS or WSS.
        /// </summary>
        bool IsSecureConnection { get;  }

        /// <summary>
        /// Indicate whether the RequestHeaders are requiring authentication
        /// usually by the existence of the Authorization header
        /// </summary>
        bool IsAuthenticated { get; }

        /// <summary>
        /// The remote endpoint of the Request
        /// </summary>
        IPEndPoint RemoteEndPoint { get; }

        /// <summary>
        /// The local endpoint of the Request
        /// </summary>
        IPEndPoint LocalEndPoint { get; }

        /// <summary>
        /// The HTTP Verb: GET, POST, PUT or DELETE etc.
        /// </summary>
        string Method { get; }

        /// <summary>
        /// The HTTP Version - usually 1.1 (but unknown)
        /// </summary>
        Version Version { get; }

        /// <summary>
        /// The URL as received from the client as a raw URL.
        /// </summary>
        string RawUrl { get; }

        /// <summary>
        /// The Url as parsed by the HTTP server
        /// </summary>
        Uri Url { get; }

        /// <summary>
        /// The HttpHeader headers for this request, by allowing
        /// multiple headers the API has a much more natural interface
        /// to request headers.
        /// </summary>
        IList<IHttpHeader> Headers { get; }

        /// <summary>
        /// Returns a unique connection id by which requests from the same browser
        /// source/IP address can be uniquely identified as long as the connection
        /// is being kept alive
        /// </summary>
        string ConnectionId { get; }

        /// <summary>
        /// A unique Id that uniquely identifies a request sent.
        /// </summary>
        string UniqueId { get; }

    }
}
