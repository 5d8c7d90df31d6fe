/*
 * Maps one row of the biometric table to an object and writes it back through the shared Motor
 * connection. Get looks a row up by Codigo, fills the fields and can then load the linked shift
 * when its ciclos argument is positive. GetCampos and GetValores build matching lists of column
 * names and values from the fields that are set, and both Inserir and Actualizar send those lists.
 * Inserir sends an update instead when Codigo is already positive, so Codigo decides whether a
 * save inserts or updates.
 */
using System;
using System.Collections.Generic;
using System.Data;

using NPSolucoes;


namespace SyneVo
{
    public class BiometricoCentral
    {
        public int Codigo { get; set; }

        public DateTime Hora { get; set; }

        public DateTime Data { get; set; }

        public int Estado { get; set; }

        public TurnoTrabalhoDiasCentral Turno = new TurnoTrabalhoDiasCentral();

        public static string Tabela = Constante.Tabela.Biometrico;

        public class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string Codturno = Constante.Campo.CodTurnoDiaSemana;
            public static string Data = Constante.Campo.Data;
            public static string Hora = Constante.Campo.HoraPonto;
            public static string Estado = Constante.Campo.Estado;
        }

        public BiometricoCentral()
        {
        }

        public BiometricoCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }

        /// <summary>
        /// On a zero Codigo, a missing row or any exception this returns a new empty object instead
        /// of this, so callers must use the returned instance. ciclos only decides whether Turno is
        /// loaded: with 0 only Turno.Codigo is set, and with a positive value the same ciclos is
        /// passed on to Turno.Get.
        /// </summary>
        public BiometricoCentral Get(int ciclos)
        {
            try
            {
                if (Codigo == 0) { return new BiometricoCentral(); }
                DataTable _tabela = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo.ToString());
                if (_tabela.Rows.Count <= 0) { return new BiometricoCentral(); }
                Turno.Codigo = Conversor.GetNumero(_tabela.Rows[0][Campos.Codturno]);
                Data = Conversor.GetDateTime(_tabela.Rows[0][Campos.Data]);
                Hora = Conversor.GetDateTime(_tabela.Rows[0][Campos.Hora]);
                Estado = Conversor.GetNumero(_tabela.Rows[0][Campos.Estado]);

                if (ciclos <= 0) { return this; }

                Turno.Get(ciclos);

                return this;
            }
            catch (Exception)
            {
                return new BiometricoCentral();
            }
        }

        /// <summary>
        /// Must test the same conditions in the same order as GetValores, because the two lists are
        /// paired by index. A DateTime equal to new DateTime() counts as unset. Example:
        /// Turno.Codigo 0, Data set, Hora unset, Estado 1 gives [Data, Estado].
        /// </summary>
        private List<string> GetCampos()
        {
            List<string> _Campos = new List<string>();
            try
            {
                if (Turno.Codigo > 0) { _Campos.Add(Campos.Codturno); }
                if (Data != new DateTime()) { _Campos.Add(Campos.Data); }
                if (Hora != new DateTime()) { _Campos.Add(Campos.Hora); }
                // Estado is an int that starts at 0, so this column is included unless Estado was
                // set negative.
                if (Estado >= 0) { _Campos.Add(Campos.Estado); }
               

            }
            catch (Exception) { }

            return _Campos;
        }

        private List<object> GetValores()
        {
            List<object> _Valores = new List<object>();
            try
            {
                if (Turno.Codigo > 0) { _Valores.Add(Turno.Codigo); }
                if (Data != new DateTime()) { _Valores.Add(Data); }
                if (Hora != new DateTime()) { _Valores.Add(Hora); }
                if (Estado >= 0) { _Valores.Add(Estado); }
            }
            catch (Exception) { }

            return _Valores;
        }

        public bool Inserir()
        {
            bool _retorno = false;

            if (Codigo > 0) { return Actualizar(); }
            // Set before the lists are built, so every new row is stored with Estado 1.
            Estado = 1;
            try
            {
                _retorno = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());

            }
            catch (Exception)
            {
                return false;
            }
            return _retorno;
        }

        /// <summary>
        /// Codigo goes to Update together with the paired lists. Any exception becomes false.
        /// </summary>
        public bool Actualizar()
        {
            bool _retorno = false;
            try
            {
                _retorno = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(),Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return _retorno;
        }
    }
}
