/// <summary>
/// The four HTTP methods a request can use; payment checks send POST.
/// </summary>
public enum HttpVerb
{
    GET,
    POST,
    PUT,
    DELETE
}
