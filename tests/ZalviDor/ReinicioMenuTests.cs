using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using AcessoBD;
using BLL;
using CustomControls;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests.ZalviDor
{
    /// <summary>
    /// The sync program itself (ZalviDor.exe beside its Weltalor.ini), run as the server PC runs it:
    /// its window opened from the tray icon and its button clicked with xdotool, since its
    /// restart (Application.Restart) ends the process that runs it.
    /// </summary>
    [Collection("Banco")]
    public class ReinicioMenuTests
    {
        static string Xdotool(string args)
        {
            var p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true });
            string saida = p.StandardOutput.ReadToEnd();
            p.WaitForExit(10000);
            return saida.Trim();
        }

        /// <summary>The running copies of the program (by their command line).</summary>
        static int[] Copias(string exe)
        {
            return Directory.GetDirectories("/proc").Select(Path.GetFileName).Where(n => n.All(char.IsDigit)).Where(n =>
            {
                try { return File.ReadAllText("/proc/" + n + "/cmdline").Contains(exe); }
                catch (IOException) { return false; }
            }).Select(int.Parse).ToArray();
        }

        /// <summary>The menu sync's saved progress (parameter 26), as the program reads it.</summary>
        static Evento Progresso()
        {
            var evento = new Evento();
            string salvo = configDAO.getConfigSistema(configDAO.ChaveConfig.UltimoEventoEnviadoNuvem);
            if (!string.IsNullOrEmpty(salvo))
                util.JSONpopulate(salvo, evento);
            return evento;
        }

        [Fact]
        public void Reiniciar_sincronizacao_dos_produtos_puxa_o_menu_desde_o_inicio()
        {
            string email = Nuvem.Email("menu31j"), senha = "segredo";
            string exe = Path.GetFullPath("../../ZalviDor/bin/Debug/ZalviDor.exe");
            string login = configDAO.getConfigSistema(15), progresso = configDAO.getConfigSistema(configDAO.ChaveConfig.UltimoEventoEnviadoNuvem);
            Process primeira = null;
            try
            {
                // the cloud login saved in Parâmetros before the store's account exists: the start fails
                configDAO.gravaConfigSistema(15, Configuracao.GetConfigEncrypt(config.getParamToSave(email, senha, "")));
                var inicio = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, WorkingDirectory = Path.GetDirectoryName(exe) };
                // its own single-instance lock
                inicio.EnvironmentVariables["TMPDIR"] = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "menu31j")).FullName;
                primeira = Process.Start(inicio);

                // the window, opened by a click on the tray icon, offers the restart
                string botao = null;
                Assert.True(Janela.Espera(() =>
                {
                    Xdotool("search --name ^panel$ mousemove --window %1 13 12 click 1");
                    botao = Xdotool("search --onlyvisible --name \"^Reiniciar sincroniza.* dos produtos$\"");
                    return botao.Length > 0;
                }, 90));

                // the account is made with its menu; the saved progress is past the product's change
                int lojaId = Nuvem.NovaConta(email, senha);
                int grupo = (int)Nuvem.Admin("admin/dados/Grupo", new { lojaId, nome = "REINICIO", android = true, categoria = false, remove_prod = "", cor = "", ordem = 1 })[0]["id"];
                int unidade = (int)Nuvem.Admin("admin/dados/Unidade", new { lojaId, nome = "UN" })[0]["id"];
                int imposto = (int)Nuvem.Admin("admin/dados/Imposto", new { lojaId, icms_cst = "102", icms_alq = 0, icms_st_mva = 0, icms_red_bc = 0, ipi_cst = "99", ipi_alq = 0, pis_cst = "49", pis_alq = 0, cofins_cst = "49", cofins_alq = 0, cfop_estadual = "5102", cfop_federal = "6102" })[0]["id"];
                Nuvem.Admin("admin/dados/Produto", new
                {
                    lojaId, cod_prod = 96700, desc_prod = "TORTA DO REINICIO", grupoId = grupo, unidadeId = unidade, impostoId = imposto, ncmId = 21069090,
                    preco_vnd_prod = 14.5, promocao_de = "2026-01-01T00:00:00Z", promocao_ate = "2026-01-01T00:00:00Z",
                    stt_prod = true, balanca_prod = false, paga_servico_prod = true, adicional = false, materia_prima_prod = false, combo = false, promocao_todas_condicoes = false,
                    dia_segunda = true, dia_terca = true, dia_quarta = true, dia_quinta = true, dia_sexta = true, dia_sabado = true, dia_domingo = true
                });
                var antigo = new Evento { lojaId = lojaId, id = 1, completo = true, createdAt = DateTime.UtcNow };
                configDAO.gravaConfigSistema(configDAO.ChaveConfig.UltimoEventoEnviadoNuvem, util.JSONserialize(antigo));

                Xdotool("mousemove --window " + botao + " 20 20 click 1");

                // the copy clicked ends; a new one starts, pulls the whole menu and saves its progress anew
                Assert.True(primeira.WaitForExit(30000));
                Assert.True(Janela.Espera(() => Copias(exe).Length == 1 && Progresso().createdAt.ToUniversalTime() > antigo.createdAt, 120));
                var evento = ((JArray)Nuvem.Get("admin/dados/Evento?loja=" + lojaId)).Single();
                Assert.True((bool)evento["completo"]);
                Assert.Equal((int)evento["id"], Progresso().id);
                var produto = clsAcessoDados.executar("select desc_prod, preco_vnd_prod from produto where cod_prod = 96700");
                Assert.Equal(1, produto.Rows.Count);
                Assert.Equal("TORTA DO REINICIO", produto.Rows[0][0].ToString());
                Assert.Equal(14.5m, Convert.ToDecimal(produto.Rows[0][1]));
            }
            finally
            {
                foreach (int pid in Copias(exe))
                    try { Process.GetProcessById(pid).Kill(); } catch (Exception) { }
                Janela.Espera(() => Copias(exe).Length == 0, 10);
                configDAO.gravaConfigSistema(15, login);
                configDAO.gravaConfigSistema(configDAO.ChaveConfig.UltimoEventoEnviadoNuvem, progresso);
            }
        }
    }
}
