/*
 * Authentication schemes a request can use: unknown, Basic or Digest.
 */
namespace BestHTTP.Authentication
{
    public enum AuthenticationTypes
    {
        Unknown,
        Basic,
        Digest
    }
}
