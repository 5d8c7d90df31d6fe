using System;
using System.Collections.Generic;

namespace SyneVo
{
    public partial class DocumentoCentral
    {
        /// <summary>
        /// Writes only the Hash column of the document row, so the rest of the row stays as
        /// FecharDocumento saved it. Returns false when the row is not updated.
        /// </summary>
        public static bool GravarHash(int codigo, string hash)
        {
            try
            {
                return Motor.Conexao.Update(Tabela, new List<string> { Campos.Hash }, new List<object> { hash }, codigo);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
