namespace AGT.Interfaces.RegistrarFatura
{
    /// <summary>
    /// Software block of the AGT requests; the requests only carry it, no member is read.
    /// </summary>
    public class SoftwareInfo
    {
    }

    /// <summary>
    /// One entry of an AGT answer's errorList.
    /// </summary>
    public class Error
    {
    }
}
