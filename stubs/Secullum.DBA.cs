// Stand-in for the maker's Secullum.DBA library: the database, on PostgreSQL through Npgsql.
using System.Collections.Generic;
using Npgsql;
using Secullum.Comum;

namespace Secullum.DBA
{
    public enum TiposCampos { Texto }

    public interface IDBConnection
    {
        bool TemRegistros(string sql, int timeout);
        void Inicia_Insert(string tabela);
        void Insere_Campo(string campo, object valor, TiposCampos tipo);
        void Atualiza();
    }

    public static class modPUBLICO
    {
        public static IDBConnection Cria_Database(ref Sessao sessao) => new BancoPostgreSQL(sessao.ConexaoBancoDeDados);
    }

    class BancoPostgreSQL : IDBConnection
    {
        readonly NpgsqlConnection conexao;
        string tabela;
        readonly Dictionary<string, object> campos = new();

        public BancoPostgreSQL(string stringConexao)
        {
            conexao = new NpgsqlConnection(stringConexao);
            conexao.Open();
        }

        public bool TemRegistros(string sql, int timeout) =>
            new NpgsqlCommand(sql, conexao) { CommandTimeout = timeout }.ExecuteScalar() != null;

        public void Inicia_Insert(string tabela)
        {
            this.tabela = tabela;
            campos.Clear();
        }

        public void Insere_Campo(string campo, object valor, TiposCampos tipo) => campos[campo] = valor;

        public void Atualiza()
        {
            using var comando = new NpgsqlCommand($"INSERT INTO {tabela} ({string.Join(", ", campos.Keys)}) VALUES (@{string.Join(", @", campos.Keys)})", conexao);
            foreach (var campo in campos)
                comando.Parameters.AddWithValue(campo.Key, campo.Value);
            comando.ExecuteNonQuery();
        }
    }
}
