// Stand-in for the maker's Secullum.Comum library: the session and the settings file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Secullum.Comum
{
    public class Sessao
    {
        public string CaminhoApp { get; } = AppContext.BaseDirectory;
        public string TipoBancoDeDados { get; set; }
        public string ConexaoBancoDeDados { get; set; }
    }

    public class ArquivoConexao : Dictionary<string, string>
    {
        public string TipoBancoDados => this["TipoBancoDados"];
    }

    public class ConexaoBancoDeDados
    {
        public ConexaoBancoDeDados(Sessao sessao) { }

        public ArquivoConexao CarregaArquivo(string caminho)
        {
            var arquivo = new ArquivoConexao();
            foreach (var partes in File.ReadAllLines(caminho).Select(linha => linha.Split('=', 2)))
                arquivo[partes[0]] = partes[1];
            return arquivo;
        }

        public string RetornaStringConexao(ArquivoConexao arquivo, bool pooling) =>
            $"Host={arquivo["Servidor"]};Database={arquivo["Banco"]};Username={arquivo["Usuario"]};Password={arquivo["Senha"]};Pooling={pooling}";
    }
}
