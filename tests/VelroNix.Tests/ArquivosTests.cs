using System;
using System.IO;
using System.Threading.Tasks;
using VelroNix.Model;
using VelroNix.Model.Obras;
using VelroNix.Model.Projetos;
using VelroNix.Model.UnidadeConstrutivas;
using Xunit;

namespace VelroNix.Tests
{
    public class ArquivosTests
    {
        /// <summary>
        /// xUnit builds one instance per test and each gets a new GUID, so each test starts from a
        /// folder no other test has written.
        /// </summary>
        private readonly string _pasta = Path.Combine(Path.GetTempPath(), "VelroNix-" + Guid.NewGuid());

        /// <summary>
        /// The construction unit id is obraId * 10, so obra 101 yields the 1010 checked after
        /// reloading.
        /// </summary>
        private static Projeto Projeto(string titulo, int obraId) =>
            new Projeto { Titulo = titulo, Obra = new Obra { Id = obraId, Nome = "Obra " + obraId }, UnidadeConstrutiva = new UnidadeConstrutiva { Id = obraId * 10, Nome = "Bloco" } };

        [Fact]
        public async Task Projetos_vinculados_guardados_por_documento()
        {
            var todosProjetos = new TodosProjetos(_pasta);
            await todosProjetos.CarregaProjetoAtual("doc-1");
            await todosProjetos.SalvaProjetoAtual(Projeto("Casa", 101));
            await todosProjetos.CarregaProjetoAtual("doc-2");
            await todosProjetos.SalvaProjetoAtual(Projeto("Galpão", 102));

            var outraSessao = new TodosProjetos(_pasta);
            await outraSessao.CarregaProjetoAtual("doc-1");
            // The helper sets no Id, so the reloaded Id comes from the document id passed to
            // CarregaProjetoAtual.
            Assert.Equal(("doc-1", "Casa", 101, 1010), (outraSessao.ProjetoAtual.Id, outraSessao.ProjetoAtual.Titulo, outraSessao.ProjetoAtual.Obra.Id, outraSessao.ProjetoAtual.UnidadeConstrutiva.Id));

            await outraSessao.DeletaProjetoAtual();
            Assert.False(outraSessao.HasProjetoAtual);
            await outraSessao.CarregaProjetoAtual("doc-1");
            Assert.Null(outraSessao.ProjetoAtual);
            await outraSessao.CarregaProjetoAtual("doc-2");
            Assert.Equal("Galpão", outraSessao.ProjetoAtual.Titulo);
        }

        [Fact]
        public async Task Versao_lida_de_versao_txt()
        {
            Directory.CreateDirectory(_pasta);
            File.WriteAllText(Path.Combine(_pasta, "versao.txt"), "1.4.2");
            var versaoRepository = new VersaoRepository(_pasta);

            await versaoRepository.CarregaVersaoAtual();

            Assert.Equal("1.4.2", versaoRepository.VersaoAtual);
        }
    }
}
