/*
 * Maps one row of the salary table to an object and rebuilds a salary from clock-out data. Get
 * loads a row by Codigo into the amount and hour fields and the codes of the linked contract,
 * document and Folha. Inserir and Actualizar write through GetCampos and GetValores, two parallel
 * lists that must keep the same order. The static Carregar methods return joined DataTables that
 * list salaries by Folha or by employee. GravarTurno closes a shift day and calls CalcularSalario,
 * which rewrites the salary's movements and totals and ends with PreencherMapaIRT.
 */
namespace SyneVo
{
    public class SalarioCentral
    {
        /// <summary>
        /// Table name used by Get, Inserir and Actualizar. The static queries below name the
        /// salarios table directly in their SQL text.
        /// </summary>
        public static string Tabela = NPSolucoes.Constante.Tabela.Salarios;
        public int Codigo { set; get; }
        public double Irt { set; get; }
        public double SegurancaSocial { set; get; }
        public double Presenca { set; get; }
        public double TotalDesconto { set; get; }
        public double TotalHora { set; get; }
        public double HoraTrabalhada { set; get; }
        public double HoraExtra { set; get; }
        public double HoraNTrabalhada { set; get; }
        public double SalarioBase { set; get; }
        public double ValorHora { set; get; }
        public double TotalHorasTrabalhada { set; get; }
        public double Abono { set; get; }
        public double DesParticular { set; get; }
        public double Iliquido { set; get; }
        public double Desconto { set; get; }
        public double Liquido { set; get; }
        public double Pago { set; get; }
        public double SegurancaSocialEmpresa { set; get; }
        /// <summary>
        /// The list queries read this value. CarregarSalarios selects rows with status 0, and the
        /// processed, payment and per-employee queries select rows with status 1. Inserir always
        /// writes 0.
        /// </summary>
        public int status { set; get; }
        /// <summary>
        /// Get only fills the Codigo of these three linked objects, unless it is given a positive
        /// ciclos. GetCampos writes each linked code only when it is above zero.
        /// </summary>
        public FuncionarioContratoCentral funcionarioContrato = new FuncionarioContratoCentral();
        public DocumentoCentral Documento = new DocumentoCentral();
        public FolhaCentral Folha = new FolhaCentral();
        public SalarioCentral()
        {
        }

        /// <summary>
        /// The key arrives as an object and GetNumero converts it, so callers can pass a DataRow
        /// cell or an int directly.
        /// </summary>
        public SalarioCentral(object Codigo)
        {
            this.Codigo = NPSolucoes.Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Returns this object filled from the row whose Codigo matches. A new empty instance comes
        /// back instead when Codigo is 0, when no row matches, or when anything throws, so callers
        /// must check Codigo on the result. A positive ciclos also loads the linked contract and
        /// document with that same value, while Folha.Get takes no argument.
        /// </summary>
        public SalarioCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0)
                {
                    return new SalarioCentral();
                }
                // The criterion is plain text, Codigo followed by " =" and the number. Codigo is
                // an int, so only digits follow the operator.
                System.Data.DataTable dataTable = Motor.BuscarTabela_com_Criterio(Tabela, NPSolucoes.Constante.Campo.Codigo + " =" + Codigo);

                if (dataTable.Rows.Count <= 0)
                {
                    return new SalarioCentral();
                }
                // Only the first row is read. A lookup by primary key is expected to return at
                // most one row.
                funcionarioContrato.Codigo = NPSolucoes.Conversor.GetNumero(dataTable.Rows[0][Campos.CodFuncionarioContrato]);

                Documento.Codigo = NPSolucoes.Conversor.GetNumero(dataTable.Rows[0][Campos.CodDocumento]);

                // The Folha code goes through ToString before GetNumero, unlike the other two
                // codes, which pass the raw cell.
                Folha.Codigo = NPSolucoes.Conversor.GetNumero(dataTable.Rows[0][Campos.CodFolha].ToString());

                Irt = NPSolucoes.Conversor.GetDouble(dataTable.Rows[0][Campos.Irt]);

                SegurancaSocial = NPSolucoes.Conversor.GetDouble(dataTable.Rows[0][Campos.SegurancaSocial]);

                Presenca = NPSolucoes.Conversor.GetDouble(dataTable.Rows[0][Campos.Presenca]);

                TotalDesconto = NPSolucoes.Conversor.GetDouble(dataTable.Rows[0][Campos.TotalDesconto]);

                TotalHora = NPSolucoes.Conversor.GetDouble(dataTable.Rows[0][Campos.TotalHora]);

                HoraTrabalhada = NPSolucoes.Conversor.GetDouble(dataTable.Rows[0][Campos.HoraTrabalhada]);

                HoraExtra = NPSolucoes.Conversor.GetDouble(dataTable.Rows[0][Campos.HoraExtra]);

                HoraNTrabalhada = NPSolucoes.Conversor.GetDouble(dataTable.Rows[0][Campos.HoraNTrabalhada]);

                SalarioBase = NPSolucoes.Conversor.GetDouble(dataTable.Rows[0][Campos.SalarioBase]);

                ValorHora = NPSolucoes.Conversor.GetDouble(dataTable.Rows[0][Campos.ValorHora]);

                TotalHorasTrabalhada = NPSolucoes.Conversor.GetDouble(dataTable.Rows[0][Campos.TotalHorasTrabalhada]);

                Abono = NPSolucoes.Conversor.GetDouble(dataTable.Rows[0][Campos.Abono]);

                DesParticular = NPSolucoes.Conversor.GetDouble(dataTable.Rows[0][Campos.DesParticular]);

                Desconto = NPSolucoes.Conversor.GetDouble(dataTable.Rows[0][Campos.Desconto]);

                Iliquido = NPSolucoes.Conversor.GetDouble(dataTable.Rows[0][Campos.Iliquido]);

                Liquido = NPSolucoes.Conversor.GetDouble(dataTable.Rows[0][Campos.Liquido]);

                Pago = NPSolucoes.Conversor.GetDouble(dataTable.Rows[0][Campos.Pago]);

                SegurancaSocialEmpresa = NPSolucoes.Conversor.GetDouble(dataTable.Rows[0][Campos.SegurancaSocialEmpresa]);

                status = NPSolucoes.Conversor.GetNumero(dataTable.Rows[0][Campos.status]);

                // With ciclos 0 or below, the linked objects keep only their codes.
                // CalcularSalario and PreencherMapaIRT call Get(0) because they need just the
                // amounts.
                if (ciclos <= 0)
                {
                    return this;
                }
                funcionarioContrato.Get(ciclos);
                Documento.Get(ciclos);
                Folha.Get();
                return this;
            }
            catch (System.Exception)
            {
                return new SalarioCentral();
            }
        }

        /// <summary>
        /// Builds the column list for Insert and Update. Linked codes are included only when above
        /// zero, and numeric fields only when zero or more. A negative field therefore drops out of
        /// the write. For example, Irt = -1 leaves the Irt column out of the list. GetValores
        /// applies the same tests in the same order, so both lists skip the same entries and stay
        /// aligned. Any new field must be added to both methods at the same position.
        /// </summary>
        private System.Collections.Generic.List<string> GetCampos()
        {
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
            try
            {


                // A code of 0 means no link, so the column is left out and not written as zero.
                if (funcionarioContrato.Codigo > 0)
                {
                    list.Add(Campos.CodFuncionarioContrato);

                }
                if (Documento.Codigo > 0)
                {
                    list.Add(Campos.CodDocumento);

                }
                if (Folha.Codigo > 0)
                {
                    list.Add(Campos.CodFolha);

                }
                // The test is >= 0, so zero amounts are still written. This is what lets Inserir
                // store its reset zeros.
                if (Irt >= 0)
                {

                    list.Add(Campos.Irt);



                }
                if (SegurancaSocial >= 0)
                {

                    list.Add(Campos.SegurancaSocial);



                }
                if (Presenca >= 0)
                {

                    list.Add(Campos.Presenca);



                }
                if (TotalDesconto >= 0)
                {

                    list.Add(Campos.TotalDesconto);



                }
                if (TotalHora >= 0)
                {

                    list.Add(Campos.TotalHora);



                }
                if (HoraTrabalhada >= 0)
                {

                    list.Add(Campos.HoraTrabalhada);



                }
                if (HoraExtra >= 0)
                {

                    list.Add(Campos.HoraExtra);



                }
                if (HoraNTrabalhada >= 0)
                {

                    list.Add(Campos.HoraNTrabalhada);



                }
                if (SalarioBase >= 0)
                {

                    list.Add(Campos.SalarioBase);



                }
                if (ValorHora >= 0)
                {

                    list.Add(Campos.ValorHora);



                }
                if (TotalHorasTrabalhada >= 0)
                {

                    list.Add(Campos.TotalHorasTrabalhada);



                }
                if (Abono >= 0)
                {

                    list.Add(Campos.Abono);



                }
                if (DesParticular >= 0)
                {

                    list.Add(Campos.DesParticular);



                }
                if (Desconto >= 0)
                {

                    list.Add(Campos.Desconto);



                }
                if (Iliquido >= 0)
                {

                    list.Add(Campos.Iliquido);



                }
                if (Liquido >= 0)
                {

                    list.Add(Campos.Liquido);



                }
                if (Pago >= 0)
                {

                    list.Add(Campos.Pago);



                }
                if (SegurancaSocialEmpresa >= 0)
                {

                    list.Add(Campos.SegurancaSocialEmpresa);



                }
                if (status >= 0)
                {

                    list.Add(Campos.status);



                }
            }
            catch (System.Exception)
            {
            }

            // If an exception were raised partway through, the entries added so far are returned,
            // and they would no longer match GetValores.
            return list;
        }

        /// <summary>
        /// Mirror of GetCampos. Each value is boxed in the same order and under the same condition
        /// as its column name, so index i of both lists refers to one column.
        /// </summary>
        private System.Collections.Generic.List<object> GetValores()
        {
            System.Collections.Generic.List<object> list = new System.Collections.Generic.List<object>();
            try
            {
                if (funcionarioContrato.Codigo > 0)
                {
                    // The ints are added as ints and the amounts as doubles, and the insert and
                    // update calls receive them with those types.
                    list.Add(funcionarioContrato.Codigo);
                }
                if (Documento.Codigo > 0)
                {

                    list.Add(Documento.Codigo);

                }
                if (Folha.Codigo > 0)
                {

                    list.Add(Folha.Codigo);

                }
                if (Irt >= 0)
                {

                    list.Add(Irt);



                }
                if (SegurancaSocial >= 0)
                {

                    list.Add(SegurancaSocial);



                }
                if (Presenca >= 0)
                {

                    list.Add(Presenca);



                }
                if (TotalDesconto >= 0)
                {

                    list.Add(TotalDesconto);



                }
                if (TotalHora >= 0)
                {

                    list.Add(TotalHora);



                }
                if (HoraTrabalhada >= 0)
                {

                    list.Add(HoraTrabalhada);



                }
                if (HoraExtra >= 0)
                {

                    list.Add(HoraExtra);



                }
                if (HoraNTrabalhada >= 0)
                {

                    list.Add(HoraNTrabalhada);



                }
                if (SalarioBase >= 0)
                {

                    list.Add(SalarioBase);



                }
                if (ValorHora >= 0)
                {

                    list.Add(ValorHora);



                }
                if (TotalHorasTrabalhada >= 0)
                {

                    list.Add(TotalHorasTrabalhada);



                }
                if (Abono >= 0)
                {

                    list.Add(Abono);



                }
                if (DesParticular >= 0)
                {

                    list.Add(DesParticular);



                }
                if (Desconto >= 0)
                {

                    list.Add(Desconto);



                }
                if (Iliquido >= 0)
                {

                    list.Add(Iliquido);



                }
                if (Liquido >= 0)
                {

                    list.Add(Liquido);



                }
                if (Pago >= 0)
                {

                    list.Add(Pago);



                }
                if (SegurancaSocialEmpresa >= 0)
                {

                    list.Add(SegurancaSocialEmpresa);



                }
                if (status >= 0)
                {

                    list.Add(status);



                }
            }
            catch (System.Exception)
            {
            }
            return list;
        }
        /// <summary>
        /// A positive Codigo turns the call into an update. Otherwise every computed amount and
        /// hour field is reset to 0 before the insert, so a new salary row starts empty.
        /// SalarioBase, TotalHora and the linked codes keep the values the caller set, and those
        /// inputs are what CalcularSalario later works from.
        /// </summary>
        public bool Inserir()
        {
            bool result = false;
            if (Codigo > 0)
            {
                return Actualizar();
            }
            Irt = 0;

            SegurancaSocial = 0;

            Presenca = 0;

            TotalDesconto = 0;

            HoraTrabalhada = 0;

            HoraExtra = 0;

            HoraNTrabalhada = 0;

            ValorHora = 0;

            TotalHorasTrabalhada = 0;

            Abono = 0;

            DesParticular = 0;

            Iliquido = 0;

            Liquido = 0;

            Pago = 0;
            // A status of 0 puts the new row in the CarregarSalarios list. Rows with status 1
            // appear in the processed lists instead.
            status = 0;

            Desconto = 0;

            SegurancaSocialEmpresa = 0;

            try
            {
                // Any exception from the insert is turned into a false return. The new key is not
                // read back into Codigo here, but GetCodSalario can find it by Folha and contract.
                result = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (System.Exception)
            {
                return false;
            }
            return result;
        }
        /// <summary>
        /// Lists every salary of one Folha whatever its status, with employee name, role and the
        /// main amounts, sorted by name. The inner joins drop any salary whose contract, role,
        /// employee or entity row is absent. An error yields an empty table.
        /// </summary>
        public static System.Data.DataTable CarregarSalariosGeral(int CodFolha)
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();
            try
            {
                string query = "select salarios.codigo, Entidades.Nome, Cargos.Descricao, Salarios.SalarioBase,Salarios.Abono, Salarios.TotalDesconto, Salarios.Liquido from salarios";

                query += " join FuncionarioContrato on FuncionarioContrato.Codigo=salarios.codfuncionariocontrato join Cargos on Cargos.Codigo=FuncionarioContrato.CodCargo";

                query += " join Funcionarios on Funcionarios.Codigo=FuncionarioContrato.CodFuncionario join Entidades on Entidades.Codigo=Funcionarios.CodEntidade where CodFolha=" + CodFolha + " order by Entidades.Nome";

                dataTable = Motor.Conexao.Select(query);
            }
            catch (System.Exception)
            {
            }
            return dataTable;
        }
        /// <summary>
        /// Same columns and joins as CarregarSalariosGeral, but only rows with status 0.
        /// </summary>
        public static System.Data.DataTable CarregarSalarios(int CodFolha)
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();
            try
            {
                string query = "select salarios.codigo, Entidades.Nome, Cargos.Descricao, Salarios.SalarioBase,Salarios.Abono, Salarios.TotalDesconto, Salarios.Liquido from salarios";

                query += " join FuncionarioContrato on FuncionarioContrato.Codigo=salarios.codfuncionariocontrato join Cargos on Cargos.Codigo=FuncionarioContrato.CodCargo";

                query += " join Funcionarios on Funcionarios.Codigo=FuncionarioContrato.CodFuncionario join Entidades on Entidades.Codigo=Funcionarios.CodEntidade where CodFolha=" + CodFolha + " and Salarios.status=0 order by Entidades.Nome";

                dataTable = Motor.Conexao.Select(query);
            }
            catch (System.Exception)
            {
            }
            return dataTable;
        }

        /// <summary>
        /// Salaries with status 1 in one Folha. It adds the document number and date and the user
        /// name taken from the document, so the inner join drops a salary that has no document or
        /// whose document has no user.
        /// </summary>
        public static System.Data.DataTable CarregarSalariosProcessados(int CodFolha)
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();
            try
            {
                string query = "select salarios.codigo, Documentos.NumDocumento, Documentos.Data, Entidades.Nome, Cargos.Descricao, Salarios.SalarioBase,Salarios.Abono, Salarios.TotalDesconto, Salarios.Liquido, Usuarios.Nome as Usuario from salarios";

                query += " join Documentos on Documentos.Codigo=Salarios.CodDocumento join Usuarios on Usuarios.Codigo=Documentos.CodUsuario";
                query += " join FuncionarioContrato on FuncionarioContrato.Codigo=salarios.codfuncionariocontrato join Cargos on Cargos.Codigo=FuncionarioContrato.CodCargo";

                query += " join Funcionarios on Funcionarios.Codigo=FuncionarioContrato.CodFuncionario join Entidades on Entidades.Codigo=Funcionarios.CodEntidade where CodFolha=" + CodFolha + " and Salarios.status=1 order by Entidades.Nome";

                dataTable = Motor.Conexao.Select(query);
            }
            catch (System.Exception)
            {
            }
            return dataTable;
        }


        /// <summary>
        /// Payment list for one Folha, status 1 only, with the net amount and the bank account
        /// data. A contract with several FuncionarioConta rows appears once per account, because of
        /// the inner join.
        /// </summary>
        public static System.Data.DataTable CarregarFolhaPagamento(int CodFolha)
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();
            try
            {
                string query = string.Format(@" select salarios.codigo, Entidades.Nome, Salarios.Liquido, FuncionarioConta.Iban, FuncionarioConta.Descricao as NConta, Bancos.Descricao as Banco from salarios
                                 join FuncionarioContrato on FuncionarioContrato.Codigo=salarios.codfuncionariocontrato 
								 join FuncionarioConta on FuncionarioContrato.Codigo=FuncionarioConta.CodFuncionarioContrato 
								 join Bancos on Bancos.Codigo = FuncionarioConta.CodBanco
                                 join Funcionarios on Funcionarios.Codigo=FuncionarioContrato.CodFuncionario 
								 join Entidades on Entidades.Codigo=Funcionarios.CodEntidade
                                 where CodFolha={0} and Salarios.status=1 order by Entidades.Nome", CodFolha);

                dataTable = Motor.Conexao.Select(query);
            }
            catch (System.Exception)
            {
            }
            return dataTable;
        }

        /// <summary>
        /// Status 1 salaries of one employee across every Folha, with the Folha description and the
        /// document data. This is the employee's payslip history.
        /// </summary>
        public static System.Data.DataTable CarregarSalariosProcessadosFuncionario(int CodFuncionario)
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();
            try
            {
                string query = "select salarios.codigo, Folha.Descricao as Folha, Documentos.NumDocumento, Documentos.Data, Entidades.Nome, Cargos.Descricao, Salarios.SalarioBase,Salarios.Abono, Salarios.TotalDesconto, Salarios.Liquido from salarios";

                query += " join Documentos on Documentos.Codigo=Salarios.CodDocumento join Usuarios on Usuarios.Codigo=Documentos.CodUsuario join Folha on Folha.Codigo=Salarios.CodFolha";
                query += " join FuncionarioContrato on FuncionarioContrato.Codigo=salarios.codfuncionariocontrato join Cargos on Cargos.Codigo=FuncionarioContrato.CodCargo";

                query += " join Funcionarios on Funcionarios.Codigo=FuncionarioContrato.CodFuncionario join Entidades on Entidades.Codigo=Funcionarios.CodEntidade where Funcionarios.Codigo=" + CodFuncionario + " and Salarios.status=1 order by Entidades.Nome";

                dataTable = Motor.Conexao.Select(query);
            }
            catch (System.Exception)
            {
            }
            return dataTable;
        }
        /// <summary>
        /// Updates the row keyed by Codigo with the same column and value lists as Inserir. A field
        /// that is negative here keeps its stored value, because both lists skip it. An exception
        /// gives false.
        /// </summary>
        public bool Actualizar()
        {
            bool result = false;
            try
            {
                result = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (System.Exception)
            {
                return false;
            }
            return result;
        }

        /// <summary>
        /// One salary row joined with its Folha. The Folha end date is returned as Data and
        /// ValorHora as Valor. The table is empty when nothing matches or an error occurs.
        /// </summary>
        public static System.Data.DataTable GetDetalhesSalario(int codSalario)
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();
            try
            {
                string query = "SELECT Folha.Descricao, Folha.DataTermino as Data, SalarioBase, ValorHora as Valor, Liquido from Salarios join Folha on Folha.Codigo=Salarios.CodFolha where Salarios.Codigo=" + codSalario;
                dataTable = Motor.Conexao.Select(query);
            }
            catch (System.Exception)
            {
            }
            return dataTable;
        }

        /// <summary>
        /// Finds the salary of a given Folha and contract. It reads the first column of the first
        /// matching row as the key and returns 0 when no row matches or an error occurs.
        /// </summary>
        public static int GetCodSalario(int codFolha, int CodFuncionarioContrato)
        {
            int num = 0;
            try
            {
                string query = "select*from Salarios where CodFolha=" + codFolha + " and CodFuncionarioContrato=" + CodFuncionarioContrato.ToString();
                System.Data.DataTable dataTable = Motor.Conexao.Select(query);
                if (dataTable.Rows.Count > 0)
                {
                    num = NPSolucoes.Conversor.GetNumero(dataTable.Rows[0][0]);
                }
            }
            catch (System.Exception)
            {
            }
            return num;
        }

        /// <summary>
        /// Moves Ponto by the span between Turno.Entrada and Data's date as parsed back by GetDate.
        /// If GetDate yields midnight, an Entrada of 08:00 that day moves Ponto forward 8 hours.
        /// Ponto comes back unchanged when Entrada is unset, and an exception returns the default
        /// DateTime.
        /// </summary>
        public static System.DateTime GetEntrada(System.DateTime Ponto, System.DateTime Data, TurnoTrabalhoDiasCentral Turno)
        {
            try
            {
                if (Turno.Entrada != default(System.DateTime))
                {
                    return Ponto.AddHours((NPSolucoes.Conversor.GetDateTime(Turno.Entrada) - NPSolucoes.Conversor.GetDate(Data.ToShortDateString())).TotalHours);
                }
                return Ponto;
            }
            catch (System.Exception)
            {
                return default(System.DateTime);
            }

        }

        /// <summary>
        /// Closes a shift day at the clock-out time Ponto. It splits the time worked into hours
        /// inside the contract's schedule and hours past its end, stores both on the shift-day row,
        /// and then recomputes the salary. Exceptions are swallowed here, including the one
        /// CalcularSalario rethrows.
        /// </summary>
        public static void GravarTurno(System.DateTime Ponto, TurnoTrabalhoDiasCentral Turno)
        {
            try
            {
                System.DateTime now = Motor.getDataActual();
                System.DateTime dateTime = GetEntrada(Ponto, now, Turno);
                // The shift day is reloaded from storage. A stored Entrada, when present, replaces
                // the value estimated by GetEntrada, so the recorded clock-in time wins.
                TurnoTrabalhoDiasCentral turnoTrabalhoDiasCentral = new TurnoTrabalhoDiasCentral(Turno.Codigo).Get(0);
                if (turnoTrabalhoDiasCentral.Entrada != default(System.DateTime))
                {
                    dateTime = turnoTrabalhoDiasCentral.Entrada;
                }
                double num = 0.0;
                double num2 = 0.0;
                // Scheduled start and end come from the contract's Turno, not from the shift-day
                // row.
                System.DateTime dateTime2 = NPSolucoes.Conversor.GetDateTime(Turno.funcionarioContrato.Turno.Entrada);
                System.DateTime dateTime3 = NPSolucoes.Conversor.GetDateTime(Turno.funcionarioContrato.Turno.Saida);
                // When the contract's Turno has SegundaSabado above 0 and the day's DiaSemana code
                // is 7, the end time comes from Turno.Sabado instead of Saida.
                if (Turno.funcionarioContrato.Turno.SegundaSabado > 0 && Turno.DiaSemana.Codigo == 7)
                {
                    dateTime3 = NPSolucoes.Conversor.GetDateTime(Turno.funcionarioContrato.Turno.Sabado);
                }
                // The schedule times are turned into offsets from a date, moved onto Ponto's date
                // and then onto Turno.Data. This gives dateTime6 and dateTime7, the scheduled
                // start and end on the shift's own day. For example, a 08:00 to 17:00 schedule
                // becomes 08:00 and 17:00 of Turno.Data when that date is at midnight.
                System.TimeSpan timeSpan = dateTime2 - NPSolucoes.Conversor.GetDate(now.ToShortDateString());
                System.TimeSpan timeSpan2 = dateTime3 - NPSolucoes.Conversor.GetDate(now.ToShortDateString());
                System.DateTime dateTime4 = NPSolucoes.Conversor.GetDate(Ponto).AddHours(timeSpan.TotalHours);
                System.DateTime dateTime5 = NPSolucoes.Conversor.GetDate(Ponto).AddHours(timeSpan2.TotalHours);
                System.TimeSpan timeSpan3 = dateTime4 - NPSolucoes.Conversor.GetDate(Ponto.ToShortDateString());
                System.TimeSpan timeSpan4 = dateTime5 - NPSolucoes.Conversor.GetDate(Ponto.ToShortDateString());
                System.DateTime date = Turno.Data;
                System.DateTime dateTime6 = date.AddHours(timeSpan3.TotalHours);
                date = Turno.Data;
                System.DateTime dateTime7 = date.AddHours(timeSpan4.TotalHours);
                System.TimeSpan timeSpan5;
                // The span runs from the later of the actual entry and the scheduled start up to
                // clock-out, so time before the scheduled start is not counted.
                if (dateTime <= dateTime6)
                {
                    timeSpan5 = Ponto - dateTime6;
                }
                else
                {
                    timeSpan5 = Ponto - dateTime;
                }

                // Together the four branches cover every combination of the two tests. The valid
                // hours are the overlap from the later of entry and scheduled start to the earlier
                // of Ponto and scheduled end. For example, entry 07:30, schedule 08:00 to 17:00
                // and Ponto 18:00 take the second branch, giving 9 valid hours. Entry 09:00 with
                // Ponto 16:00 takes the third branch, giving 7.
                if (dateTime <= dateTime6 && Ponto <= dateTime7)
                {
                    num = (Ponto - dateTime6).TotalHours;
                }
                else
                {
                    if (dateTime <= dateTime6 && Ponto > dateTime7)
                    {
                        num = (dateTime7 - dateTime6).TotalHours;
                    }
                    else
                    {
                        if (dateTime > dateTime6 && Ponto <= dateTime7)
                        {
                            num = (Ponto - dateTime).TotalHours;
                        }
                        else
                        {
                            if (dateTime > dateTime6 && Ponto > dateTime7)
                            {
                                num = (dateTime7 - dateTime).TotalHours;
                            }
                        }
                    }
                }
                // Extra hours are the counted span minus the valid hours, which is the time past
                // the scheduled end. In the first example the span is 10 hours and the valid time
                // 9, so the extra is 1. A clock-out before the end gives 0.
                num2 = timeSpan5.TotalHours - num;
                turnoTrabalhoDiasCentral.Entrada = dateTime;
                turnoTrabalhoDiasCentral.Saida = Ponto;
                // Total equals the counted span, because it is valid plus extra.
                turnoTrabalhoDiasCentral.Total = num + num2;
                turnoTrabalhoDiasCentral.HoraExtra = num2;
                turnoTrabalhoDiasCentral.HoraValida = num;
                // The shift day is saved before CalcularSalario runs, and that method reads the
                // hour totals for the Folha and contract through TurnoTrabalhoDiasCentral.
                turnoTrabalhoDiasCentral.Actualizar();
                CalcularSalario(Turno);
            }
            catch (System.Exception)
            {
            }

        }

        /// <summary>
        /// Rebuilds one salary from the hours recorded for the shift's Folha and contract. It
        /// deletes all of the salary's movement rows and inserts them again: base pay, each
        /// contract subsidy, the other credit or debit movements, social security and IRT. It then
        /// totals the movements, writes the amounts back to the salary row and rebuilds its IRT
        /// map. Exceptions are rethrown to the caller.
        /// </summary>
        public static void CalcularSalario(TurnoTrabalhoDiasCentral Turno)
        {
            try
            {
                // num is the worked hours and num2 the extra hours for this Folha and contract.
                double num = TurnoTrabalhoDiasCentral.getTotalHoraTrabalhada(NPSolucoes.Conversor.GetNumero(Turno.Folha.Codigo), Turno.funcionarioContrato.Codigo);
                double num2 = TurnoTrabalhoDiasCentral.getTotalHoraExtraTrabalhada(NPSolucoes.Conversor.GetNumero(Turno.Folha.Codigo), Turno.funcionarioContrato.Codigo);
                double num3 = 0.0;
                double num4 = 0.0;
                double num5 = 0.0;
                double num6 = 0.0;
                double num7 = 0.0;
                double num8 = 0.0;
                double num9 = 0.0;
                double num10 = 0.0;
                double num11 = 0.0;
                double num12 = 0.0;
                double num13 = 0.0;
                double num14 = 0.0;
                double num15 = 0.0;
                double num16 = 0.0;
                double num17 = 0.0;
                // The salary is found by Folha and contract and loaded without its linked objects.
                // SalarioBase and TotalHora come from this stored row.
                SalarioCentral salarioCentral = new SalarioCentral(GetCodSalario(Turno.Folha.Codigo, Turno.funcionarioContrato.Codigo)).Get(0);
                // Existing movements are deleted first, so repeated calls for the same salary do
                // not pile up duplicate movement rows.
                Motor.Conexao.Delete(MovimentoSalarioCentral.Tabela, "codSalario=" + salarioCentral.Codigo);
                // num12 is the hourly rate from base pay and weekly hours. num9 charges that rate
                // for each scheduled hour not worked. With a rate of 500, TotalHora 176 and 170
                // hours worked, num9 = 500 × 6 = 3000. num3 is the overtime pay, which is rate
                // times extra hours.
                num12 = Motor.GetValorHora(salarioCentral.SalarioBase, Turno.funcionarioContrato.Turno.HoraSemanal);
                num9 = num12 * (salarioCentral.TotalHora - num);
                num3 = num12 * num2;
                MovimentoSalarioCentral movimentoSalarioCentral = new MovimentoSalarioCentral();
                movimentoSalarioCentral.Salario.Codigo = salarioCentral.Codigo;
                movimentoSalarioCentral.Descricao = "VENCIMENTO";
                movimentoSalarioCentral.Remuneracoes = salarioCentral.SalarioBase;
                movimentoSalarioCentral.Desconto = 0.0;
                movimentoSalarioCentral.Falta = num9;
                movimentoSalarioCentral.Inserir();
                // One movement is written per subsidy on the contract. Its absence charge uses the
                // subsidy's own hourly rate, applied to the scheduled hours minus worked hours net
                // of the hours that subsidy does not pay. Those hours are looked up with the row's
                // first column.
                System.Data.DataTable dataTable = ContratoSubsidioCentral.BuscarSubsidio(Turno.funcionarioContrato.Codigo);
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    double num18 = NPSolucoes.Conversor.GetDouble(dataTable.Rows[i]["Valor"]);
                    double valorHora2 = Motor.GetValorHora(num18, Turno.funcionarioContrato.Turno.HoraSemanal);
                    movimentoSalarioCentral = new MovimentoSalarioCentral();
                    movimentoSalarioCentral.Salario.Codigo = salarioCentral.Codigo;
                    movimentoSalarioCentral.Descricao = dataTable.Rows[i]["Descricao"].ToString();
                    movimentoSalarioCentral.Remuneracoes = num18;
                    // The description must equal "HORAS EXTRAS" exactly. When the company setting
                    // HoraExtra is above 0, that subsidy pays the computed overtime num3 instead
                    // of its fixed value.
                    if (dataTable.Rows[i]["Descricao"].Equals("HORAS EXTRAS") && Motor.ConfiguracoesEmpresa.HoraExtra > 0)
                    {
                        movimentoSalarioCentral.Remuneracoes = num3;
                    }
                    movimentoSalarioCentral.Desconto = 0.0;
                    movimentoSalarioCentral.Falta = valorHora2 * (salarioCentral.TotalHora - (num - TurnoDiaSemanaSubsidioCentral.GetTotalHoraNaoRemonerada(Turno, NPSolucoes.Conversor.GetNumero(dataTable.Rows[i][0]))));
                    movimentoSalarioCentral.Inserir();
                }
                // Other movements of this salary are copied in. A Tipo of exactly "CREDITO" counts
                // as pay, and any other Tipo counts as a deduction and is added to num10.
                System.Data.DataTable dataTable2 = CategoriaMovimentoSalarioCentral.BuscarOutroMovimentos(salarioCentral.Codigo);
                for (int j = 0; j < dataTable2.Rows.Count; j++)
                {
                    double num19 = NPSolucoes.Conversor.GetDouble(dataTable2.Rows[j]["Valor"]);
                    movimentoSalarioCentral = new MovimentoSalarioCentral();
                    movimentoSalarioCentral.Salario.Codigo = salarioCentral.Codigo;
                    movimentoSalarioCentral.Descricao = dataTable2.Rows[j]["Descricao"].ToString();
                    double double2 = NPSolucoes.Conversor.GetDouble(dataTable2.Rows[j]["Valor"]);
                    if (dataTable2.Rows[j]["Tipo"].ToString().Equals("CREDITO"))
                    {
                        movimentoSalarioCentral.Remuneracoes = num19;
                        movimentoSalarioCentral.Desconto = 0.0;
                    }
                    else
                    {
                        movimentoSalarioCentral.Remuneracoes = 0.0;
                        movimentoSalarioCentral.Desconto = double2;
                        num10 += double2;
                    }
                    movimentoSalarioCentral.Falta = 0.0;
                    movimentoSalarioCentral.Inserir();
                }
                // Totals are read back from the movement rows just inserted, so they reflect this
                // rebuild: num14 is total pay, num16 the abono total and num13 the absence
                // deductions.
                num14 = MovimentoSalarioCentral.getTotalRemuneracaoMovimento(salarioCentral.Codigo);
                double mCSubsidios = MovimentoSalarioCentral.GetMCSubsidios(salarioCentral.Codigo);
                num16 = MovimentoSalarioCentral.getTotalAbono(salarioCentral.Codigo);
                num13 = MovimentoSalarioCentral.getTotalDescontoFalta(salarioCentral.Codigo);
                num15 = num + num2;
                // Employee social security is 3% and the employer's share is 8% of num16. The IRT
                // base is the GetMCSubsidios total minus the employee share. For example, num16 =
                // 200000 gives 6000 and 16000, and a GetMCSubsidios total of 180000 gives an IRT
                // base of 174000.
                num5 = num16 * 0.03;
                num6 = num16 * 0.08;
                num4 = mCSubsidios - num5;
                num7 = Motor.GetIRT(num4);
                movimentoSalarioCentral = new MovimentoSalarioCentral();
                movimentoSalarioCentral.Salario.Codigo = salarioCentral.Codigo;
                movimentoSalarioCentral.Descricao = "SEGURANÇA SOCIAL";
                movimentoSalarioCentral.Remuneracoes = 0.0;
                movimentoSalarioCentral.Desconto = num5;
                movimentoSalarioCentral.Falta = 0.0;
                movimentoSalarioCentral.Inserir();
                movimentoSalarioCentral = new MovimentoSalarioCentral();
                movimentoSalarioCentral.Salario.Codigo = salarioCentral.Codigo;
                movimentoSalarioCentral.Descricao = "IRT";
                movimentoSalarioCentral.Remuneracoes = 0.0;
                movimentoSalarioCentral.Desconto = num7;
                movimentoSalarioCentral.Falta = 0.0;
                movimentoSalarioCentral.Inserir();
                // num10 holds the deductions of the other movements (such as advances). Total
                // deductions are the absence deductions plus social security plus IRT plus those.
                num8 = num13 + num5 + num7 + num10;
                // Net pay is total pay minus total deductions.
                num11 = num14 - num8;
                // The salary row gets the hour figures and the amounts. Desconto holds only the
                // base-pay absence charge num9. HoraExtra receives the overtime pay num3, and
                // TotalHorasTrabalhada the hour sum num15.
                salarioCentral.HoraTrabalhada = num;
                salarioCentral.HoraNTrabalhada = salarioCentral.TotalHora - num;
                salarioCentral.ValorHora = num12;
                salarioCentral.TotalHorasTrabalhada = num15;
                salarioCentral.Irt = num7;
                salarioCentral.Desconto = num9;
                salarioCentral.SegurancaSocial = num5;
                salarioCentral.Abono = num16;
                salarioCentral.HoraExtra = num3;
                salarioCentral.SegurancaSocialEmpresa = num6;
                salarioCentral.Iliquido = num14;
                salarioCentral.Liquido = num11;
                salarioCentral.TotalDesconto = num8;
                // The salary row must be saved before PreencherMapaIRT, which reloads it to read
                // Iliquido, SegurancaSocial and Irt.
                salarioCentral.Actualizar();
                bool nacional = true;
                // A country code above 1 on the employee's municipality chain sets nacional to
                // false.
                if (Turno.funcionarioContrato.Funcionario.Municipio.Provincia.Pais.Codigo > 1)
                {
                    nacional = false;
                }
                PreencherMapaIRT(salarioCentral.Codigo, nacional, num4);
            }
            catch (System.Exception)
            {
                // This is rethrown rather than swallowed, unlike most methods here, so a direct
                // caller sees the failure.
                throw;
            }

        }

        /// <summary>
        /// Rebuilds the one IRT map row of a salary. It deletes the existing rows for CodSalario,
        /// then fills each subsidy column from the movement whose subsidy constant matches. Several
        /// columns are fixed at 0 and both legends at "N". The pay and tax figures come from the
        /// stored salary, and the IRT base is taken from the caller. Errors are swallowed, so a
        /// failed rebuild leaves no map row for the salary.
        /// </summary>
        public static void PreencherMapaIRT(int CodSalario, bool Nacional, double BaseIRT)
        {
            try
            {
                string legenda_S = "N";
                string legenda_T = "N";
                SalarioCentral salarioCentral = new SalarioCentral(CodSalario).Get(0);
                Motor.Conexao.Delete(MapaIrtCentral.Tabela, MapaIrtCentral.Campos.CodSalario + "=" + CodSalario);
                MapaIrtCentral mapaIrtCentral = new MapaIrtCentral();
                mapaIrtCentral.Salario.Codigo = CodSalario;
                mapaIrtCentral.SubAlimentacao = MovimentoSalarioCentral.getValorMovimento(CodSalario, NPSolucoes.Constante.Subsidio.Alimentacao);
                mapaIrtCentral.SubTransporte = MovimentoSalarioCentral.getValorMovimento(CodSalario, NPSolucoes.Constante.Subsidio.Transporte);
                mapaIrtCentral.AbonoFamilia = MovimentoSalarioCentral.getValorMovimento(CodSalario, NPSolucoes.Constante.Subsidio.AbonoFamilia);
                mapaIrtCentral.Reembolso_Despesas = MovimentoSalarioCentral.getValorMovimento(CodSalario, NPSolucoes.Constante.Subsidio.Reemboso_Despesas);
                mapaIrtCentral.Outros = 0.0;
                mapaIrtCentral.Excesso_Subsídios_Nao_Sujeitos = 0.0;
                mapaIrtCentral.Abono_Falhas = MovimentoSalarioCentral.getValorMovimento(CodSalario, NPSolucoes.Constante.Subsidio.Abono__Falhas);
                mapaIrtCentral.Subsidio_Renda_Casa = MovimentoSalarioCentral.getValorMovimento(CodSalario, NPSolucoes.Constante.Subsidio.Subsídio_Renda);
                mapaIrtCentral.Compensacao_Rescisao = MovimentoSalarioCentral.getValorMovimento(CodSalario, NPSolucoes.Constante.Subsidio.Compensacaoo_Rescisao);
                mapaIrtCentral.Ferias = MovimentoSalarioCentral.getValorMovimento(CodSalario, NPSolucoes.Constante.Subsidio.Ferias);
                mapaIrtCentral.HoraExtra = MovimentoSalarioCentral.getValorMovimento(CodSalario, NPSolucoes.Constante.Subsidio.Horas_Extras);
                mapaIrtCentral.Subsidio_Atavio = MovimentoSalarioCentral.getValorMovimento(CodSalario, NPSolucoes.Constante.Subsidio.Atavio);
                mapaIrtCentral.Subsidio_Representacao = MovimentoSalarioCentral.getValorMovimento(CodSalario, NPSolucoes.Constante.Subsidio.Representacao);
                mapaIrtCentral.Premios = MovimentoSalarioCentral.getValorMovimento(CodSalario, NPSolucoes.Constante.Subsidio.Premios);
                mapaIrtCentral.Subsidio_Natal = MovimentoSalarioCentral.getValorMovimento(CodSalario, NPSolucoes.Constante.Subsidio.Natal);
                mapaIrtCentral.Outros_Subsídios_Sujeitos = 0.0;
                mapaIrtCentral.Iliquido = salarioCentral.Iliquido;
                // The gross amount Iliquido is used both as gross pay and as the social security
                // taxable base.
                mapaIrtCentral.Base_Tributável_SegurancaSocial = salarioCentral.Iliquido;
                mapaIrtCentral.Nao_Sujeito_Seguranca_Social = legenda_S;
                mapaIrtCentral.Contribuicao_Seguranca_Social = salarioCentral.SegurancaSocial;
                mapaIrtCentral.Base_Tributavel_IRT = BaseIRT;
                mapaIrtCentral.Isento_IRT = legenda_T;
                mapaIrtCentral.IRT_Apurado = salarioCentral.Irt;
                mapaIrtCentral.Inserir();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Column names for the salary table, taken from shared constants. Get reads cells by these
        /// names and GetCampos writes with them, so a change here affects both reading and writing.
        /// </summary>
        public class Campos
        {
            public static string Codigo = NPSolucoes.Constante.Campo.Codigo;
            public static string CodFuncionarioContrato = NPSolucoes.Constante.Campo.CodFuncionarioContrato;
            public static string CodDocumento = NPSolucoes.Constante.Campo.CodDocumento;
            public static string CodFolha = NPSolucoes.Constante.Campo.CodFolha;
            public static string Irt = NPSolucoes.Constante.Campo.Irt;
            public static string SegurancaSocial = NPSolucoes.Constante.Campo.SegurancaSocial;
            public static string Presenca = NPSolucoes.Constante.Campo.Presenca;
            public static string TotalDesconto = NPSolucoes.Constante.Campo.TotalDesconto;
            public static string TotalHora = NPSolucoes.Constante.Campo.TotalHora;
            public static string HoraTrabalhada = NPSolucoes.Constante.Campo.HoraTrabalhada;
            public static string HoraExtra = NPSolucoes.Constante.Campo.HoraExtra;
            public static string HoraNTrabalhada = NPSolucoes.Constante.Campo.HoraNTrabalhada;
            public static string SalarioBase = NPSolucoes.Constante.Campo.SalarioBase;
            public static string ValorHora = NPSolucoes.Constante.Campo.ValorHora;
            public static string TotalHorasTrabalhada = NPSolucoes.Constante.Campo.TotalHorasTrabalhada;
            public static string Abono = NPSolucoes.Constante.Campo.Abono;
            public static string DesParticular = NPSolucoes.Constante.Campo.DesParticular;
            public static string Desconto = NPSolucoes.Constante.Campo.Desconto;
            public static string Iliquido = NPSolucoes.Constante.Campo.Iliquido;
            public static string Liquido = NPSolucoes.Constante.Campo.Liquido;
            public static string Pago = NPSolucoes.Constante.Campo.Pago;
            public static string SegurancaSocialEmpresa = NPSolucoes.Constante.Campo.SegurancaSocialEmpresa;
            public static string status = NPSolucoes.Constante.Campo.status;
        }
    }
}
