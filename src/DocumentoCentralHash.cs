using System;
using System.Collections.Generic;

namespace SyneVo
{
    public partial class DocumentoCentral
    {
        /// <summary>
        /// Writes only the Hash column of the document row, so the rest of the row stays as
        /// FecharDocumento saved it.
        /// </summary>
        public static void GravarHash(int codigo, string hash)
        {
            try
            {
                Motor.Conexao.Update(Tabela, new List<string> { Campos.Hash }, new List<object> { hash }, codigo);
            }
            catch (Exception)
            {
            }
        }
    }
}
