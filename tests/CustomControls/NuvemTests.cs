/*
 * Exercises nuvemAPI against the cloud service after Nuvem.NovaConta has made a fresh account. The
 * tests cover login with a right and a wrong password, a record saved through the generic post
 * coming back through SyncParceiro within a time window, and iFood events that stop being
 * delivered once acknowledged. VerificaDadosCache supplies the token and store that the later
 * calls take, so each test creates its account before calling it.
 */
using System;
using System.Linq;
using System.Net;
using API;
using BLL;
using Newtonsoft.Json;
using Xunit;

namespace Tests.CustomControls
{
    [Collection("Banco")]
    public class NuvemTests
    {
        [Fact]
        public void Login_certo_e_errado()
        {
            string email = Nuvem.Email("login");
            Nuvem.NovaConta(email, "segredo");
            var api = new nuvemAPI();

            var ex = Assert.ThrowsAny<Exception>(() => api.Login(email, "errada").GetAwaiter().GetResult());
            // The failed login surfaces as an exception; util.HTTPStatusCode pulls its HTTP status
            // out, so only a 401 passes and any other failure fails the test.
            Assert.Equal(HttpStatusCode.Unauthorized, util.HTTPStatusCode(ex));

            Token t = api.Login(email, "segredo").GetAwaiter().GetResult();
            Assert.False(string.IsNullOrEmpty(t.id));
        }

        [Fact]
        public void Registro_enviado_volta_na_sincronizacao()
        {
            Nuvem.NovaConta(Nuvem.Email("sync"), "segredo");
            var api = new nuvemAPI();
            nuvemDados dados = api.VerificaDadosCache().GetAwaiter().GetResult();
            Assert.NotNull(dados.Loja);

            // The window opens a minute early and closes a minute late, so a record stamped by a
            // server whose clock is slightly off this machine's still falls inside it.
            DateTime ini = DateTime.UtcNow.AddMinutes(-1);
            string resposta = api.post(nuvemAPI.URL_NUVEM + "Parceiros/save", JsonConvert.SerializeObject(new { nome = "JOAO DA NUVEM", lojaId = dados.Loja.id }), dados.Token).GetAwaiter().GetResult();
            // The save answer is a JSON object whose id is the new record's key, used below to
            // pick the record out of the synced table.
            int id = (int)Newtonsoft.Json.Linq.JObject.Parse(resposta)["id"];
            Assert.True(id > 0);

            var tabela = api.SyncParceiro(dados.Token, dados.Loja, ini, DateTime.UtcNow.AddMinutes(1)).GetAwaiter().GetResult();
            var linha = tabela.Rows.Cast<System.Data.DataRow>().Single(r => Convert.ToInt32(r["id"]) == id);
            Assert.Equal("JOAO DA NUVEM", linha["nome"]);

            // outside the window nothing comes
            Assert.Equal(0, api.SyncParceiro(dados.Token, dados.Loja, ini.AddDays(-2), ini.AddDays(-1)).GetAwaiter().GetResult().Rows.Count);
        }

        [Fact]
        public void Pedido_do_iFood_chega_pelos_eventos()
        {
            int lojaId = Nuvem.NovaConta(Nuvem.Email("ifood"), "segredo");
            var api = new nuvemAPI();
            nuvemDados dados = api.VerificaDadosCache().GetAwaiter().GetResult();

            // Nuvem.Admin posts the order on the service's admin side, and the id in its answer is
            // the correlationId that the PLACED event carries.
            var pedido = Nuvem.Admin("admin/ifood/pedidos", new { lojaId, customer = new { name = "ANA" }, items = new[] { new { name = "X-BURGUER", quantity = 1, price = 25.5 } } });
            var eventos = api.IFood_Eventos(dados.Token, dados.Loja).GetAwaiter().GetResult();
            var placed = eventos.Single(e => e.correlationId == (string)pedido["id"]);
            Assert.Equal(iFood.Event.PLACED, placed.code);

            // once acknowledged it is not delivered again
            api.IFood_StatusAck(dados.Token, dados.Loja, eventos).GetAwaiter().GetResult();
            // IFood_StatusAck was given the whole first poll, so every event in it is
            // acknowledged, not just PLACED.
            Assert.DoesNotContain(api.IFood_Eventos(dados.Token, dados.Loja).GetAwaiter().GetResult(), e => e.id == placed.id);
        }
    }
}
