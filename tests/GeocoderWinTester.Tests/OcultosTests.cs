/*
 * Drives the form's button handlers through a test window helper and checks what they produce: the
 * geocoder replies shown in Geo, the messages, the output files and the log of the test process.
 * Every test opens its own window, either connected or with conecta: false, sets controls by name,
 * invokes a handler and disposes the window at the end. Handlers that answer asynchronously are
 * checked by polling with Espera until their output file reaches the expected number of lines, and
 * only then is its content asserted.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace GeocoderWinTester.Tests
{
    /// <summary>Os botoes que Form1_Load esconde, chamados pelo handler, e revGeocodeThread.</summary>
    public class OcultosTests
    {
        const string Exemplo100 = Geocoder.Exemplo100;
        /// <summary>
        /// The log is looked up under a name built from the current process id, so test runs in
        /// different processes read different logs.
        /// </summary>
        static readonly string Log = "GeocoderWinTester_" + Process.GetCurrentProcess().Id + ".log";

        /// <summary>
        /// Each row pairs a repeat handler with the name it writes to the log and the reply
        /// expected after the counter header; the NMatch row expects a second line starting with
        /// Rua Exemplo;201;.
        /// </summary>
        [Theory]
        [InlineData("button2_Click_1", "NMatch", Exemplo100 + ";-46.710000;-23.550000\r\nRua Exemplo;201;")]
        [InlineData("button4_Click", "Match", Exemplo100 + ";-46.710000;-23.550000\r\n")]
        [InlineData("button6_Click", "RevGeocoder", Exemplo100 + "\r\n")]
        [InlineData("button7_Click", "RevGeocoderDist", Exemplo100 + "\r\n")]
        public void Repetir_ConectaAutenticaPedeEDesconectaACadaPasso(string handler, string nome, string resposta)
        {
            // The window starts unconnected because these handlers are expected to connect,
            // authenticate, request and disconnect on their own at each step.
            using (Janela j = new Janela(conecta: false))
            {
                j.C<NumericUpDown>("nreqs").Value = 2;
                j.C<CheckBox>("checkBoxAutenticar").Checked = true;
                j.Invoca(handler);
                Assert.Empty(j.Mensagens);
                // With nreqs at 2 the output begins with the #2# header and then the reply;
                // StartsWith ignores whatever follows it.
                Assert.StartsWith("#2#\r\n" + resposta, j.Geo);
                string log = File.ReadAllText(Log);
                Assert.Contains("Inicio de Repetir " + nome + Environment.NewLine, log);
                Assert.Contains(" --- Total de iteracoes: 2", log);
                // Exactly three newline characters: the start line, the total line and one more,
                // so any extra error line fails this check.
                Assert.Equal(3, log.Split('\n').Length - 1); // sem linhas de erro
            }
        }

        [Fact]
        public void Parar_EncerraARepeticaoSemFim()
        {
            using (Janela j = new Janela(conecta: false))
            {
                // With -1 the repetition has no end of its own, so it stops only through the stop
                // handler.
                j.C<NumericUpDown>("nreqs").Value = -1;
                System.Windows.Forms.Timer parar = new System.Windows.Forms.Timer { Interval = 300 };
                // The timer stops itself on its first tick, so button3_Click is invoked once,
                // about 300 ms after start.
                parar.Tick += (s, e) => { parar.Stop(); j.Invoca("button3_Click"); };
                parar.Start();
                j.Invoca("button6_Click");
                // Any count above zero passes, because how many iterations fit in 300 ms depends
                // on timing.
                Match total = Regex.Match(File.ReadAllText(Log), "Total de iteracoes: (\\d+)");
                Assert.True(int.Parse(total.Groups[1].Value) > 0);
                Assert.Contains("Fim de Repetir RevGeocoder", File.ReadAllText(Log));
            }
        }

        [Fact]
        public void RepetirHTTP_MostraARespostaCrua()
        {
            using (Janela j = new Janela(conecta: false))
            {
                j.Invoca("button5_Click");
                // The raw reply is the server rejecting a HEAD command, under the #1# counter
                // header.
                Assert.Equal("#1#\r\nERRO Comando desconhecido: HEAD\r\n", j.Geo);
            }
        }

        [Fact]
        public void GeoCodeNewAsync_GravaARespostaNoArquivo()
        {
            using (Janela j = new Janela())
            {
                // The file is deleted first so that Espera waits for a new write and not for a
                // file left by an earlier run.
                File.Delete("GeoCodeNewAsync.txt");
                j.Invoca("button12_Click");
                j.Espera(() => File.Exists("GeoCodeNewAsync.txt"));
                // The whole file must be one time stamp with milliseconds, a space, the reply and
                // CRLF, and nothing else.
                Assert.Matches("^\\d\\d:\\d\\d:\\d\\d\\.\\d{3} " + Exemplo100 + "\r\n$", File.ReadAllText("GeoCodeNewAsync.txt"));
            }
        }

        [Fact]
        public void NRevGeocoderXY_EnviaORaioDeCadaPedido()
        {
            using (Janela j = new Janela())
            {
                j.C<NumericUpDown>("nreqs").Value = 2;
                // The first point lies 22 m from the street, inside the 50 m radius; one step of
                // -0.001 later it lies 133 m away, outside.
                j.C<NumericUpDown>("numY").Value = -23.5502m;     // a 22 m da rua
                j.C<NumericUpDown>("numPassoY").Value = -0.001m;  // depois a 133 m
                j.C<TextBox>("txtRaio").Text = "50";
                j.Invoca("button1_Click_3");
                // Two CRLF-ended replies split on newline into three pieces.
                j.Espera(() => File.ReadAllText("RevGeocodeXY_Async.txt").Split('\n').Length == 3);
                string arquivo = File.ReadAllText("RevGeocodeXY_Async.txt");
                Assert.Contains(" " + Exemplo100 + ";-46.710000;-23.550000\r\n", arquivo);
                // The second request is outside the radius and comes back as NAO ENCONTRADO.
                Assert.Contains(" NAO ENCONTRADO\r\n", arquivo);
                // -23.5502 + 2 × -0.001 = -23.5522, so the handler advances numY after each
                // request, including the last one.
                Assert.Equal(-23.5522m, j.C<NumericUpDown>("numY").Value);
            }
        }

        [Fact]
        public void NRevGeocoderKM_PoolDeUmAtendeTodosOsPedidos()
        {
            using (Janela j = new Janela())
            {
                j.C<NumericUpDown>("nreqs").Value = 3;
                j.C<NumericUpDown>("numPassoX").Value = 0.004m;
                j.Invoca("button13_Click");
                // Three requests stepping X by 0.004 give three lines, which is four pieces after
                // the split.
                j.Espera(() => File.ReadAllText("RevGeocodeKM_Async.txt").Split('\n').Length == 4);
                string arquivo = File.ReadAllText("RevGeocodeKM_Async.txt");
                // The distances 0.000, 0.000 and 0.204 show three different points answered in
                // turn over the single pooled connection.
                Assert.Contains(" " + Exemplo100 + ";0.000\r\n", arquivo);
                Assert.Contains(" Rua Exemplo;300;Centro;São Paulo;SP;01234000;0.000\r\n", arquivo);
                Assert.Contains(" Rua Exemplo;399;Centro;São Paulo;SP;01234000;0.204\r\n", arquivo);
            }
        }

        [Fact]
        public void ConectarComIpClient_AbreASessaoComOIpDoCliente()
        {
            using (Janela j = new Janela(conecta: false))
            {
                j.Invoca("button14_Click");
                Assert.Empty(j.Mensagens);
                // After this handler the session carries the client IP, Desconectar is enabled and
                // a request is answered.
                Assert.Equal("123.123.123.123", j.Form.ObjGeocode.ClientIP);
                Assert.True(j.C<Button>("cmdDesconectar").Enabled);
                Assert.Equal(Exemplo100 + "\r\n", j.Form.ObjGeocode.GeoCodeNew(-46.71, -23.55));
            }
        }

        [Fact]
        public void Registry_OKExatoESucesso()
        {
            using (Janela j = new Janela())
            {
                j.Invoca("button10_Click");
                // Exactly one message is shown, the success text.
                Assert.Equal(new[] { "REGISTRY executado com sucesso!" }, j.Mensagens);
            }
        }

        [Fact]
        public void RevGeocodeThread_PedeEmLaco()
        {
            using (Janela j = new Janela(conecta: false))
            {
                // revGeocodeThread takes its address from ip and porta on the form, so they are
                // set before the thread starts.
                j.Form.ip = "127.0.0.1";
                j.Form.porta = Geocoder.Porta;
                // The answered count is sampled before the thread starts, so only requests from
                // this loop count toward the three.
                int antes = Geocoder.Servidor.Respondidos;
                Thread carga = new Thread(j.Form.revGeocodeThread) { IsBackground = true };
                carga.Start();
                j.Espera(() => Geocoder.Servidor.Respondidos >= antes + 3);
                // The thread is aborted and then joined so it has stopped before the window is
                // disposed.
                carga.Abort();
                carga.Join();
            }
        }
    }
}
