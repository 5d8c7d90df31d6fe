namespace SyneVo
{
    /// <summary>
    /// Held by Motor.httpClient; the code calls no member of it.
    /// </summary>
    public class MyHttpClient
    {
    }
}
