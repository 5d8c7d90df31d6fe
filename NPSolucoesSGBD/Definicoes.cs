namespace NPSolucoesSGBD
{
    /// <summary>
    /// Definições da ligação. ConfiguracoesIniciais.LerInfoLocal escreve as cinco primeiras a
    /// partir dos ficheiros de configuração ("" quando faltam); "" vale o valor por omissão:
    /// MariaDB em localhost, utilizador trunfo, base de dados trunfo.
    /// </summary>
    public static class Definicoes
    {
        public static string SGBD = NPSolucoes.Constante.SGBD.MySQL;
        public static string SGBDREMOTO = "";
        public static string ServidorBD = "";
        public static string UsuarioBdSincronizacao = "";
        public static string BancoDadosBDSincronizacao = "";
        public static string SenhaBanco = "";
        public static string BancoDadosNome = "trunfo";
        public static string BancoDadosNomeRemotoSQL = "trunforemoto";
    }

    /// <summary>Cópia de segurança; o trabalho é feito por NPMultiSGBD.ConexaoSQLB.BACKUP/RESTAURO.</summary>
    public class CopiadeSegurancaPosGres
    {
    }

    /// <summary>
    /// O logótipo da AGT que fica sobre o código QR. O logótipo não está disponível: cada
    /// instância traz uma imagem branca nova, que o chamador liberta.
    /// </summary>
    public class NPCripto
    {
        public System.Windows.Forms.PictureBox PicAGT = new System.Windows.Forms.PictureBox { Image = new System.Drawing.Bitmap(64, 64) };

        public NPCripto()
        {
            using (var g = System.Drawing.Graphics.FromImage(PicAGT.Image)) g.Clear(System.Drawing.Color.White);
        }
    }
}
