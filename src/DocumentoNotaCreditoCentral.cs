namespace SyneVo
{
    /// <summary>
    /// Holds no fields or members; only a parameterless constructor exists.
    /// </summary>
    class DocumentoNotaCreditoCentral
    {
        public DocumentoNotaCreditoCentral()
        {

        }
    }
}
