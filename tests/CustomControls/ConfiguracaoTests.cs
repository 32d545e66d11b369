/*
 * Checks that settings written through the database layer come back as static fields of
 * Configuracao after Carregar, and that a refused licence leaves the admin user without rights.
 * The first test writes one system parameter, registers machine 7 under this PC's MAC address,
 * writes two of its parameters and then reloads. Its finally block deletes the machine and reloads
 * again, so later tests in the shared "Banco" collection see the defaults.
 */
using System;
using System.IO;
using AcessoBD;
using BLL;
using CustomControls;
using Xunit;

namespace Tests.CustomControls
{
    [Collection("Banco")]
    public class ConfiguracaoTests
    {
        [Fact]
        public void Parametros_gravados_como_em_Parametros_voltam_na_carga()
        {
            // system parameter 30: the names of the price tables
            configDAO.gravaConfigSistema(30, config.getParamToSave("VAREJO", "ATACADO", "", ""));
            // machine parameter 12 of this PC: touch screen and its number of columns
            configDAO.gravaMaquina(7, Configuracao.macAdress, "CAIXA TESTE");
            configDAO.gravaConfigMaquina(7, 12, config.getParamToSave(true, "", "5"));
            // machine parameter 6 (PDV): token 10 charges the service, token 11 its percentage
            configDAO.gravaConfigMaquina(7, 6, config.getParamToSave(true, false, "", "", 0, false, false, false, "", false, true, 10));
            try
            {
                Configuracao.Carregar();
                Assert.Equal(7, Configuracao.numero_maquina);
                Assert.Equal("VAREJO", Configuracao.tabela1);
                Assert.Equal("ATACADO", Configuracao.tabela2);
                Assert.True(Configuracao.touchScreen);
                Assert.Equal(5, Configuracao.tsNumColunas);
                Assert.Equal(10, Configuracao.porcentagem);
                // The 10 stored as the service percentage is seen by pedido as the fraction 0.10,
                // a hundredth of the loaded value.
                Assert.Equal(0.10m, pedido.ServicoPorcentagem);
            }
            finally
            {
                configDAO.deletaConfigMaquina(7);
                clsAcessoDados.executar("delete from maquinas where numero = 7");
                Configuracao.Carregar();
            }
            // This runs after the cleanup reload: with machine 7 gone this PC has no touch-screen
            // setting, so the flag is false, which shows the earlier true came from the written
            // rows.
            Assert.False(Configuracao.touchScreen);
        }

        [Fact]
        public void Licenca_recusada_nao_da_direitos()
        {
            Configuracao.atualizaLicenca();
            Assert.NotNull(Configuracao.adminUser);
            Assert.True(Configuracao.usuarioDataTermino < DateTime.Today);
            Assert.False(Configuracao.adminUser.ifood);
            string log = File.ReadAllText(Path.Combine("LOG", "licenca.txt"));
            // The licence log must record the HTTP 403 answer, so the refusal came from the
            // server's reply and not from an unreachable service.
            Assert.Contains("403", log);
        }
    }
}
