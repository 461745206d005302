/*
 * Runs the repositories against a local CaldadexApiServer that serves a temporary JSON file. The
 * tests check how credential failures map to exception types and that an unreachable URL surfaces
 * as a ConnectFailure WebException. They also check that enterprise listing keeps only types 1 and
 * 2, and that construction units are read per enterprise. xUnit builds an instance per test and
 * disposes it afterwards, so every test gets its own server on a free port. Each test calls
 * Contexto.Configura first because the repositories read the shared RepositoryContext.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using CaldadexApi;
using Newtonsoft.Json;
using VelroNix.Model;
using VelroNix.Model.Auth;
using Xunit;

namespace VelroNix.Tests
{
    public class CaldadexApiTests : IDisposable
    {
        private readonly CaldadexApiServer _api;

        public CaldadexApiTests()
        {
            var dados = Path.GetTempFileName();
            File.WriteAllText(dados, JsonConvert.SerializeObject(new
            {
                tenants = new
                {
                    construtora = new
                    {
                        users = new[] { new { user = "ana", password = "senha123", access = true }, new { user = "bruno", password = "senha456", access = false } },
                        enterprises = Enumerable.Range(1, 250).Select(id => new
                        {
                            id, name = $"Obra {id}", type = (id % 3 + 1).ToString(), costDatabaseId = 7, costDatabaseDescription = "SINAPI",
                            buildingTypeId = 3, buildingTypeDescription = "Residencial"
                        }),
                        sheets = new Dictionary<string, object> { ["4"] = new[] { new { id = 41, description = "Bloco A" }, new { id = 42, description = "Bloco B" } } }
                    }
                }
            }));
            _api = new CaldadexApiServer(dados, Contexto.PortaLivre());
            _api.Start();
        }

        public void Dispose() => _api.Dispose();

        [Theory]
        [InlineData("construtora", "ana", "senha123", null)]
        [InlineData("construtora", "ana", "errada", typeof(CredenciaisInvalidasException))]
        [InlineData("outra", "ana", "senha123", typeof(TenantInvalidoException))]
        [InlineData("construtora", "bruno", "senha456", typeof(NaoAutorizadoException))]
        public async Task Credenciais_validadas_pela_api(string tenant, string usuario, string senha, Type excecao)
        {
            Contexto.Configura(_api.Url, tenant, usuario, senha);

            var erro = await Record.ExceptionAsync(() => RepositoryContext.AuthenticatorRepository.ValidateCredentrials());

            // With no exception, erro is null and erro?.GetType() matches the first row's null.
            // Otherwise the exact type must match, not a subclass.
            Assert.Equal(excecao, erro?.GetType());
        }

        [Fact]
        public async Task Sem_conexao_com_a_api_e_ConnectFailure()
        {
            // A port just released by PortaLivre has no listener, so the connection is refused.
            Contexto.Configura($"http://127.0.0.1:{Contexto.PortaLivre()}");

            var erro = await Assert.ThrowsAsync<WebException>(() => RepositoryContext.AuthenticatorRepository.ValidateCredentrials());

            Assert.Equal(WebExceptionStatus.ConnectFailure, erro.Status);
        }

        [Fact]
        public async Task Obras_de_todas_as_paginas_so_dos_tipos_1_e_2()
        {
            Contexto.Configura(_api.Url);

            var obras = await RepositoryContext.TodasObras.Existentes();

            Assert.Equal(167, obras.Count);
            Assert.DoesNotContain(obras, obra => obra.Tipo == "3");
            // 250 is the last id and has type 2 (250 % 3 = 1), so finding it shows the listing
            // reached the end of the data.
            var obra = obras.Single(o => o.Id == 250);
            Assert.Equal(("Obra 250", 7, "SINAPI", 3, "Residencial"), (obra.Nome, obra.TabelaId, obra.TabelaDescricao, obra.TipoObraId, obra.TipoObraDescricao));
        }

        [Fact]
        public async Task Unidades_construtivas_de_uma_obra()
        {
            Contexto.Configura(_api.Url);

            var unidades = await RepositoryContext.TodasUnidadesConstrutivas.Exitentes(4);

            Assert.Equal(new[] { (41, "Bloco A"), (42, "Bloco B") }, unidades.Select(u => (u.Id, u.Nome)));
        }
    }
}
