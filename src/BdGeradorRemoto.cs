/*
 * Fills a remote database with default reference data and a first administrator account, writing
 * only into tables that are empty. Executar creates an instance and calls DadosPadrao. For each
 * table in turn, DadosPadrao gets the remote record count from Controller.ContaRegistoRemoto and,
 * only when it is zero, inserts a fixed set of rows through Motor.conexaoRemota.Insert, either
 * directly or through InserirLista for tables filled with one description column. Running it again
 * adds nothing to tables that already hold rows, and a table that is only partly filled is not
 * topped up.
 */
using System;



namespace SyneVo
{
    public class BdGeradorRemoto
    {
        /// <summary>
        /// Static entry point that needs no instance from the caller; DadosPadrao reads no instance
        /// fields, so the new object exists only to make that call.
        /// </summary>
        public static void Executar()
        {
            BdGeradorRemoto geradorRemoto = new BdGeradorRemoto();
            geradorRemoto.DadosPadrao();
        }

        public void DadosPadrao()
        {
            // One try covers every block, so an exception from any count or insert skips all the
            // blocks after it. The empty catch gives the caller no sign of this, and rows already
            // inserted stay in place.
            try
            {

                if (Controller.ContaRegistoRemoto(VersaoCentral.Tabela) == 0)
                {
                    string[] campo = { NPSolucoes.Constante.Campo.Versao };
                    object[] valor = { NPSolucoes.App.VersaoBDRemoto };
                    Motor.conexaoRemota.Insert(Constante.Tabela.VersaoBd, campo, valor);
                }

                // Runs only when the module table is empty. Every listed module is then inserted
                // once.
                if (Controller.ContaRegistoRemoto(ModuloCentral.Tabela) == 0)
                {

                    // Each module row fills the description and status columns, in that order,
                    // matching the two values built inside the loop.
                    string[] campo = { ModuloCentral.Campos.Descricao, ModuloCentral.Campos.Status };

                    object[] numeroModulo = { Constante.Modulos.Facturacao,
                        Constante.Modulos.Restauracao, Constante.Modulos.Hoteleiro, Constante.Modulos.Contrato, Constante.Modulos.Oficinas, Constante.Modulos.Escolar,
                         Constante.Modulos.Hospitalar, Constante.Modulos.Logistica, Constante.Modulos.Portuario, Constante.Modulos.Evento, Constante.Modulos.Microcredito, Constante.Modulos.Lavandaria,
                        Constante.Modulos.Biblioteca, Constante.Modulos.FluxoCaixa, Constante.Modulos.Graficas

                    };

                    // Activo is read by the same index as numeroModulo, and both hold 15 entries.
                    // Adding a module without adding a status here makes Activo[i] throw
                    // IndexOutOfRangeException, which the outer catch swallows, so no later table
                    // is seeded.
                    object[] Activo = { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };

                    for (int i = 0; i < numeroModulo.Length; i++)
                    {
                        object[] valor = { numeroModulo[i], Activo[i] };
                        Motor.conexaoRemota.Insert(ModuloCentral.Tabela, campo, valor);
                    }
                }

                if (Controller.ContaRegistoRemoto(Constante.Tabela.Provincia) == 0)
                {
                    // The 21 province constants go through InserirLista, which upper-cases each
                    // one and writes it to the description column in list order.
                    string[] lista = {  Constante.Provincia.Bie,Constante.Provincia.IconeBengo,Constante.Provincia.Benguela,Constante.Provincia.Bengo,Constante.Provincia.Cabinda,
                Constante.Provincia.Cuando, Constante.Provincia.Cubango,Constante.Provincia.Cuanza_Norte,Constante.Provincia.Cuanza_Sul,Constante.Provincia.Cunene,
                Constante.Provincia.Huambo,Constante.Provincia.Huila,Constante.Provincia.Luanda,Constante.Provincia.Lunda_Norte,Constante.Provincia.Lunda_Sul,
                Constante.Provincia.Malanje,Constante.Provincia.Moxico,Constante.Provincia.MoxicoLeste,Constante.Provincia.Namibe, Constante.Provincia.Uige,Constante.Provincia.Zaire};

                    InserirLista(Constante.Tabela.Provincia, lista);
                }

                if (Controller.ContaRegistoRemoto(Constante.Tabela.Servicos) == 0)
                {
                    // Literal descriptions are already upper-case, so the ToUpper in InserirLista
                    // leaves them unchanged.
                    string[] lista = { "INSTALAÇÃO", "FORMAÇÃO", "ASSISTÊNCIA TÉCNICA" };
                    InserirLista(Constante.Tabela.Servicos, lista);
                }
                if (Controller.ContaRegistoRemoto(Constante.Tabela.TipoEntrega) == 0)
                {
                    string[] lista = { "GRATUÍTO", "COM CUSTO" };
                    InserirLista(Constante.Tabela.TipoEntrega, lista);
                }
                if (Controller.ContaRegistoRemoto(Constante.Tabela.TipoPost) == 0)
                {
                    string[] lista = { "PROMOÇÃO", "EVENTO", "VAGA" };
                    InserirLista(Constante.Tabela.TipoPost, lista);
                }
                if (Controller.ContaRegistoRemoto(Constante.Tabela.Estado) == 0)
                {

                    string[] lista = { "AGENDADO", "EM EXECUÇÃO", "CANCELADO", "FINALIZADO" };

                    InserirLista(Constante.Tabela.Estado, lista);
                }

                if (Controller.ContaRegistoRemoto(PerfilCentral.Tabela) == 0)
                {

                    // Profiles are seeded before the user block further down, which writes the
                    // literal profile code 1 instead of reading one back from these inserts.
                    string[] lista = { Constante.Perfil.ADMINISTRADOR, Constante.Perfil.PARCEIROS, Constante.Perfil.REPRESENTANTE };

                    InserirLista(Constante.Tabela.Perfil, lista);
                }
                if (Controller.ContaRegistoRemoto(Constante.Tabela.Pacotes) == 0)
                {
                    // Four package rows are written one by one, each with a description and the
                    // matching quantity: 10, 30, 50 and 100.
                    string[] campo = { Constante.Campo.Descricao, Constante.Campo.Quantidade };
                    object[] valor = { "10 LICENÇAS", 10 };
                    Motor.conexaoRemota.Insert(Constante.Tabela.Pacotes, campo, valor);

                    string[] campo1 = { Constante.Campo.Descricao, Constante.Campo.Quantidade };
                    object[] valor1 = { "30 LICENÇAS", 30 };
                    Motor.conexaoRemota.Insert(Constante.Tabela.Pacotes, campo1, valor1);

                    string[] campo2 = { Constante.Campo.Descricao, Constante.Campo.Quantidade };
                    object[] valor2 = { "50 LICENÇAS", 50 };
                    Motor.conexaoRemota.Insert(Constante.Tabela.Pacotes, campo2, valor2);

                    string[] campo4 = { Constante.Campo.Descricao, Constante.Campo.Quantidade };
                    object[] valor4 = { "100 LICENÇAS", 100 };
                    Motor.conexaoRemota.Insert(Constante.Tabela.Pacotes, campo4, valor4);
                }

                if (Controller.ContaRegistoRemoto(Constante.Tabela.Licencas) == 0)
                {
                    // All ten licence rows share this one column array. The six period rows use
                    // Numero 1 and Qtdade values from 7 to 365. The four PACOTE rows keep Qtdade
                    // at 365 and set Numero to 10, 30, 50 and 100, matching their names. Preco is
                    // 0 and status is 1 in every row.
                    string[] campo = { Constante.Campo.Descricao, Constante.Campo.Qtdade, Constante.Campo.Preco, Constante.Campo.Numero, Constante.Campo.status };
                    object[] valor = { "SEMANAL", 7, 0, 1, 1 };
                    object[] valor1 = { "QUINZINAL", 15, 0, 1, 1 };
                    object[] valor2 = { "MENSAL", 30, 0, 1, 1 };
                    object[] valor3 = { "TRIMESTRAL", 90, 0, 1, 1 };
                    object[] valor4 = { "SEMESTRAL", 180, 0, 1, 1 };
                    object[] valor5 = { "ANUAL", 365, 0, 1, 1 };
                    object[] valor6 = { "PACOTE 10", 365, 0, 10, 1 };
                    object[] valor7 = { "PACOTE 30", 365, 0, 30, 1 };
                    object[] valor8 = { "PACOTE 50", 365, 0, 50, 1 };
                    object[] valor9 = { "PACOTE 100", 365, 0, 100, 1 };

                    Motor.conexaoRemota.Insert(Constante.Tabela.Licencas, campo, valor);
                    Motor.conexaoRemota.Insert(Constante.Tabela.Licencas, campo, valor1);
                    Motor.conexaoRemota.Insert(Constante.Tabela.Licencas, campo, valor2);
                    Motor.conexaoRemota.Insert(Constante.Tabela.Licencas, campo, valor3);
                    Motor.conexaoRemota.Insert(Constante.Tabela.Licencas, campo, valor4);
                    Motor.conexaoRemota.Insert(Constante.Tabela.Licencas, campo, valor5);
                    Motor.conexaoRemota.Insert(Constante.Tabela.Licencas, campo, valor6);
                    Motor.conexaoRemota.Insert(Constante.Tabela.Licencas, campo, valor7);
                    Motor.conexaoRemota.Insert(Constante.Tabela.Licencas, campo, valor8);
                    Motor.conexaoRemota.Insert(Constante.Tabela.Licencas, campo, valor9);

                }

                if (Controller.ContaRegistoRemoto(Constante.Tabela.FormaPagamento) == 0)
                {
                    // Payment forms have different shapes. Some rows carry only a description and
                    // others also carry Entidade and Referencia, so each insert gets its own
                    // column array whose length equals its value array.
                    string[] campo = { Constante.Campo.Descricao };
                    object[] valor = { "SOLICITAR PAGAMENTO BAI DIRECTO" };
                    Motor.conexaoRemota.Insert(Constante.Tabela.FormaPagamento, campo, valor);

                    string[] campo1 = { Constante.Campo.Descricao, Constante.Campo.Entidade, Constante.Campo.Referencia };
                    object[] valor1 = { "PAGAMENTO POR REFERÊNCIA", "00000", "000000000" };
                    Motor.conexaoRemota.Insert(Constante.Tabela.FormaPagamento, campo1, valor1);

                    string[] campo2 = { Constante.Campo.Descricao };
                    object[] valor2 = { "BAI PAGA" };
                    Motor.conexaoRemota.Insert(Constante.Tabela.FormaPagamento, campo2, valor2);

                    string[] campo21 = { Constante.Campo.Descricao };
                    object[] valor21 = { "PAYPAY" };
                    Motor.conexaoRemota.Insert(Constante.Tabela.FormaPagamento, campo21, valor21);

                    string[] campo3 = { Constante.Campo.Descricao, Constante.Campo.Entidade, Constante.Campo.Referencia };
                    object[] valor3 = { "CRIPTOMOEDAS", "USDT TRC20", "<ENDERECO_CARTEIRA>" };
                    Motor.conexaoRemota.Insert(Constante.Tabela.FormaPagamento, campo3, valor3);

                }
                if (Controller.ContaRegistoRemoto(Constante.Tabela.Entidades) == 0)
                {
                    // A single entity row is written with the same text in the name and
                    // contributor columns. The user block below refers to it through the literal
                    // CodEntidade 1.
                    string[] campo = { Constante.Campo.Nome, Constante.Campo.Contribuinte };
                    object[] valor = { "ADMINISTRADOR", "ADMINISTRADOR" };
                    Motor.conexaoRemota.Insert(Constante.Tabela.Entidades, campo, valor);
                }

                if (Controller.ContaRegistoRemoto(UsuarioCentral.Tabela) == 0)
                {
                    string[] campo = { Constante.Campo.CodEntidade, Constante.Campo.Nome, Constante.Campo.Utilizador, Constante.Campo.Senha, Constante.Campo.CodPerfil, Constante.Campo.status };
                    // Both the user name and the password are "admin". The password goes through
                    // NPSolucoes.Criptografia.criptografar with true as its second argument before
                    // it is stored. CodEntidade and CodPerfil are the literal 1, and status is 1.
                    object[] valor = { 1, "ADMINISTRADOR", "admin", NPSolucoes.Criptografia.criptografar("admin", true), 1, 1 };
                    Motor.conexaoRemota.Insert(Constante.Tabela.Usuarios, campo, valor);
                }

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Inserts each string of Lista in order as one row of Tabela, filling only the description
        /// column. Each item has its own try, so a failed insert or a null element is skipped and
        /// the loop goes on with the next one. A null Lista throws at Lista.Length, outside that
        /// try, and the exception reaches the caller. The caller in this file is DadosPadrao, whose
        /// outer catch then swallows it.
        /// </summary>
        public static void InserirLista(string Tabela, string[] Lista)
        {
            for (int i = 0; i < Lista.Length; i++)
            {
                try
                {
                    // The current item is published on Motor.Carrega.MensagemProcessamento in its
                    // original case before it is upper-cased and inserted.
                    Motor.Carrega.MensagemProcessamento = Lista[i].ToString();
                    string[] campo = { Constante.Campo.Descricao };
                    // ToUpper uses the current culture. For example, "formação" is stored as
                    // "FORMAÇÃO", so accented letters are upper-cased as well.
                    object[] v = { Lista[i].ToString().ToUpper() };
                    Motor.conexaoRemota.Insert(Tabela, campo, v);
                }
                catch (Exception)
                {

                }

            }
           
        }
    



    }
}
