using System;

namespace BelvoVik.Tac.ClientServices.Shared
{
    /// <summary>
    /// Simple HTTPHeader object to transmit between hosting processes via remoting
    /// </summary>
    [Serializable()]
    public class HttpHeader : IHttpHeader
    {
        /// <summary>
        /// [Serializable] makes instances copy by value across AppDomain boundaries, not pass as
        /// proxies. A change on one side is not seen on the other.
        /// </summary>
        private string _name;
        /// <summary>
        /// Value of the header
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        private string _value;
        /// <summary>
        /// Name of the header without colon
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// No validation. Null or empty values are stored as given.
        /// </summary>
        public HttpHeader(string name, string value)
        {
            _name = name;
            _value = value;
        }
    }
}
