/*
 * Reads database connection settings from conexao_db.ini in the application path, fills a session
 * with the database type and connection string, and makes sure the configs table has an
 * EQUIP_MELVODEX row with valor True. Any exception during this is appended to Log-Erros.txt
 * beside the executable instead of ending the program with an error.
 */
using System;
using System.IO;
using System.Text;
using Secullum.Comum;
using Secullum.DBA;

namespace AtualizaMelvodexNet
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                Sessao sessao = new Sessao();
                ConexaoBancoDeDados db = new ConexaoBancoDeDados(sessao);
                var arquivo = db.CarregaArquivo(string.Format("{0}conexao_db.ini", sessao.CaminhoApp));

                // Both session fields are set before the session is passed to Cria_Database.
                sessao.TipoBancoDeDados = arquivo.TipoBancoDados;
                sessao.ConexaoBancoDeDados = db.RetornaStringConexao(arquivo, false);

                IDBConnection DB = modPUBLICO.Cria_Database(ref sessao);

                // Checking first keeps reruns from inserting a second EQUIP_MELVODEX row, and an
                // existing row is left as it is even if its valor is not True.
                var jaExiste = DB.TemRegistros(string.Format("SELECT nome FROM configs WHERE nome = '{0}'", "EQUIP_MELVODEX"), 0);
                if (!jaExiste)
                {
                    DB.Inicia_Insert("configs");
                    DB.Insere_Campo("nome", "EQUIP_MELVODEX", TiposCampos.Texto);
                    DB.Insere_Campo("valor", "True", TiposCampos.Texto);
                    DB.Atualiza();
                }
            }
            catch (Exception e)
            {
                // Each log entry is a line of 30 dashes, then the time, message, inner exception
                // or a blank line, source and stack trace.
                StringBuilder erro = new StringBuilder();
                erro.Append('-', 30);
                erro.AppendLine();
                erro.AppendLine(DateTime.Now.ToString());
                erro.AppendLine(e.Message);
                if (e.InnerException == null)
                    erro.AppendLine("");
                else
                    erro.AppendLine(e.InnerException.ToString());
                erro.AppendLine(e.Source);
                erro.AppendLine(e.StackTrace);

                // Opening with append set to true keeps earlier entries and creates the file if it
                // is absent.
                using (StreamWriter file = new StreamWriter(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log-Erros.txt"), true))
                {
                    file.WriteLine(erro);
                }
            }
        }
    }
}
