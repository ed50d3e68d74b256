using System;
using System.Text;
using System.Collections.Generic;


namespace BelvoVik.Tac.ClientServices.Shared
{
    /// <summary>
    /// Provides an interface around a serializable HTTP response
    /// </summary>
    public interface IHttpResponse : ICustomInvoke
    {
        bool Abort { get; }

        /// <summary>
        /// Content encoding to be sent to the client
        /// </summary>
        Encoding ContentEncoding { get; }

        /// <summary>
        /// The HTTP protocol version used for this response.
        /// </summary>
        Version Version { get; }

        /// <summary>
        /// Status code sent to the browser. Available so you can
        /// check the status sent by the server while processing.
        /// </summary>
        int StatusCode { get; }

        /// <summary>
        /// Status message or description sent with the status code        
        /// </summary>
        string StatusMessage { get; }

        /// <summary>
        /// Collection of HTTP response headers that are sent to the
        /// client. This collection contains an instance of an HttpHeader
        /// instances.
        /// 
        /// The content headers are internally modified. In addition when
        /// adding headers all headers must be added as 'individual headers'
        /// that is don't use commas to separate multiple values into a single
        /// header.
        /// </summary>
        IList<IHttpHeader> Headers { get; }

        /// <summary>
        /// Read whether HTTP session reqlinquishing is enabled or not
        /// This is useful especially when sending raw data back to client.
        /// </summary>
        bool KeepAlive { get; }

        /// <summary>
        /// Response body as bytes
        /// </summary>
        byte[] Body { get; }

        /// <summary>
        /// The content length as set by Content-Length property
        /// </summary>
        long ContentLength { get; }

        /// <summary>
        /// Set when the body uses HTTP chunked transfer signaling. HasMoreBodyData covers streamed
        /// bodies where that signaling can't be used, so the two are checked separately.
        /// </summary>
        bool IsChunkedResponse { get; }

        /// <summary>
        /// When set to true this response expects more response data
        /// and should be sent to an external source until
        /// this flag is set to false.
        /// 
        /// This is similar to IsChunkedResponse except that we can't actually
        /// use appropriate chunk signaling.
        /// </summary>
        bool HasMoreBodyData { get; }

    }
}
