/*
 * Represents one row linking a doctor to a consulta, with Get to load it and Inserir and
 * Actualizar to write it from matching column and value lists. Get reads both codes and, when
 * ciclos is positive, loads the consulta first and then the doctor, each with the same ciclos. A
 * separate static query lists technicians and stock exit descriptions for a document.
 */
using NPSolucoes;
using NPSolucoes.Constante;
using System;
using System.Collections.Generic;
using System.Data;

namespace SyneVo.Hospitalar
{
    public class MedicoConsultaCentral
    {
        public int Codigo { get; set; }
        public Entidades.MedicoCentral medico = new Entidades.MedicoCentral();
        public ConsultaCentral consulta = new ConsultaCentral();
        public MedicoConsultaCentral()
        {

        }
        public MedicoConsultaCentral(object Codigo)
        {
            this.Codigo = Conversor.GetNumero(Codigo);
        }
        /// <summary>
        /// Returns this filled instance. It returns a new empty instance instead when Codigo is not
        /// positive, the row is missing, or reading fails.
        /// </summary>
        public MedicoConsultaCentral Get(int ciclos)
        {
            try
            {
                if (Codigo <= 0)
                {
                    return new MedicoConsultaCentral();
                }
                DataTable tabela = Motor.BuscarTabela_com_Criterio(Tabela, Constante.Campo.Codigo + " =" + Codigo);
                if (tabela.Rows.Count <= 0)
                {
                    return new MedicoConsultaCentral();
                }
                medico.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodMedico].ToString());
                consulta.Codigo = Conversor.GetNumero(tabela.Rows[0][Campos.CodConsulta].ToString());
                if (ciclos <= 0)
                {
                    return this;
                }
                consulta.Get(ciclos);
                medico.Get(ciclos);
                return this;
            }
            catch (Exception)
            {
                return new MedicoConsultaCentral();
            }
        }
        /// <summary>
        /// Keep in step with GetValores: both add the doctor code first and the consulta code
        /// second, each only when positive.
        /// </summary>
        List<string> GetCampos()
        {
            List<string> lista = new List<string>();
            try
            {
                if (medico.Codigo > 0)
                {
                    lista.Add(Campos.CodMedico);
                }
                if (consulta.Codigo > 0)
                {
                    lista.Add(Campos.CodConsulta);
                }

            }
            catch (Exception)
            {
            }
            return lista;
        }
        List<object> GetValores()
        {
            List<object> lista = new List<object>();
            try
            {
                if (medico.Codigo > 0)
                {
                    lista.Add(medico.Codigo);
                }
                if (consulta.Codigo > 0)
                {
                    lista.Add(consulta.Codigo);
                }
            }
            catch (Exception)
            {
            }
            return lista;
        }
        /// <summary>
        /// Always inserts a new row whatever Codigo holds, and does not store the new key.
        /// Actualizar is the path for an existing row.
        /// </summary>
        public bool Inserir()
        {
            bool inserido = false;
            try
            {
                inserido = Motor.Conexao.Insert(Tabela, GetCampos(), GetValores());
            }
            catch (Exception)
            {
                return false;
            }
            return inserido;
        }
        /// <summary>
        /// Updates the row with key Codigo using only the positive codes; returns false when the
        /// call throws.
        /// </summary>
        public bool Actualizar()
        {
            bool actualizado = false;
            try
            {
                actualizado = Motor.Conexao.Update(Tabela, GetCampos(), GetValores(), Codigo);
            }
            catch (Exception)
            {
                return false;
            }
            return actualizado;
        }

        /// <summary>
        /// Lists, for a stock exit document, each technician's code and name together with the exit
        /// description. The joins through produtounidade and produtos add no columns; they only
        /// keep exits whose product unit and product exist. Returns an empty table on error.
        /// </summary>
        public static DataTable BuscarTecnico(int documento)
        {
            DataTable tabela = new DataTable();
            try
            {
                string sql =
@"select tecnico.Codigo, Entidades.Nome as Tecnico,stocksaida.Descricao  from MedicoConsultaCentral  ";
                sql +=
 @"join Tecnico on tecnico.Codigo=MedicoConsultaCentral.CodTecnico  ";
                sql +=
 @"join Funcionarios on Funcionarios.Codigo=Tecnico.CodFuncionario ";
                sql +=
 @"join Entidades on Entidades.Codigo= Funcionarios.CodEntidade ";
                sql +=
 @"join stocksaida on stocksaida.Codigo=MedicoConsultaCentral.CodStockSaida ";
                sql +=
 @"join produtounidade on produtounidade.Codigo=stocksaida.CodProdutoUnidade ";
                sql +=
 @"join produtos on produtos.Codigo=produtounidade.CodProduto ";
                sql +=
 @"where stocksaida.CodDocumento=" + documento;
                tabela = Motor.Conexao.Select(sql);
            }
            catch (Exception)
            {
            }
            return tabela;
        }


        /// <summary>
        /// Table name used by Get, Inserir and Actualizar.
        /// </summary>
        public static string Tabela = Constante.Tabela.MedicoConsulta;
        public static class Campos
        {
            public static string Codigo = Constante.Campo.Codigo;
            public static string CodMedico = Constante.Campo.CodMedico;
            public static string CodConsulta = Constante.Campo.CodConsulta;
        }
    }
}
