/*
 * Read-write name and value of one HTTP header, implemented by HttpHeader.
 */
namespace BelvoVik.Tac.ClientServices.Shared
{
    public interface IHttpHeader
    {
        string Name { get; set; }
        string Value { get; set; }
    }
}
